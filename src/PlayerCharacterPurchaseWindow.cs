/*
 * Caches its Animator in Awake so that Start can fire the "ready" trigger. onClickBuy only yields
 * one frame.
 */
using UnityEngine;
using System.Collections;
using Lanlara.AnimalGaga;

public class PlayerCharacterPurchaseWindow : MonoBehaviour {
    Animator animator;
    public UIPanel btnBuy;
    public UIPanel btnClose;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }
	void Start () {
        animator.SetTrigger("ready");
	}
	
	void Update () {
        
    }

    IEnumerator onClickBuy()
    {
        yield return null;
    }

}
