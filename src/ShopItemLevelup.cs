/*
 * Start calls onNeedUpdateContents, which is empty, so nextLevelToBuy is left as set.
 */
using UnityEngine;

public class ShopItemLevelup : MonoBehaviour {

    public UILabel nextLevelToBuy;

    // Use this for initialization
    void Start()
    {

        onNeedUpdateContents();
    }

    void onNeedUpdateContents()
    {


    }
}
