using UnityEngine;

public class zigzagandtap : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        // Slides down to y 15 during GetReady, then rises without limit once Ready or later.
        if(Ball.instance.Phase == Ball.Phases.GetReady)
        {
            if( transform.position.y > 15.0f)
            {
                transform.position -= new Vector3(0, 20.0f * Time.deltaTime, 0);
            }
        }

        if (Ball.instance.Phase >= Ball.Phases.Ready)
        {
            transform.position += new Vector3(0, 40.0f * Time.deltaTime, 0);
        }

    }
}
