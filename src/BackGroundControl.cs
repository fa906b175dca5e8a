using UnityEngine;

public class BackGroundControl : MonoBehaviour {

	public Renderer sky;
	public Material mat;
	private float targetOffset;
	// Use this for initialization
	void Start () {
		mat = sky.material;
	}
	
	// Update is called once per frame
	void Update () {

		//change background texture based on game score
		targetOffset = Mathf.Min ((int)DorroRix.GameController.instance.toy.score / 60f * 0.5f, 0.5f);
		// Score 30 gives offset 0.25; score 60 or more holds at 0.5.
		mat.SetTextureOffset ("_MainTex", new Vector2 (targetOffset, 0f));
	}
}
