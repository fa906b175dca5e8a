using UnityEngine;

public class scoretext : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Only refreshed while playing, so the last score stays shown afterwards.
        if (Ball.instance.Phase == 2)
        {
            GetComponent<TextMesh>().text = "" + Ball.Score;
        }

    }


}
