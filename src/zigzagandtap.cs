using UnityEngine;

public class zigzagandtap : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        // Slides down to y 15 while waiting (phase 1), then rises without limit once playing or over.
        if(Ball.instance.Phase == 1)
        {
            if( transform.position.y > 15.0f)
            {
                transform.position -= new Vector3(0, 20.0f * Time.deltaTime, 0);
            }
        }

        if (Ball.instance.Phase >= 2)
        {
            transform.position += new Vector3(0, 40.0f * Time.deltaTime, 0);
        }

    }
}
