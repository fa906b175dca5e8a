using UnityEngine;

public class RestoreAndRemove : MonoBehaviour {

    public static bool activated;
	// Use this for initialization
	void Start () {

        activated = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
        // While waiting (phase 1), activated raises the panel toward y 7, else lowers it toward -10.
        if(Ball.instance.Phase == 1 && activated)
        {
            if(transform.position.y < 7.0f)
            {
                transform.position += new Vector3(0, 20.0f * Time.deltaTime, 0);
            }
        }

        if (Ball.instance.Phase == 1 && !activated)
        {
            if (transform.position.y > -10.0f)
            {
                transform.position -= new Vector3(0, 20.0f * Time.deltaTime, 0);
            }
        }

        // Phase 2 (playing) and 3 (over) both match; the descent has no lower limit.
        if(Ball.instance.Phase >= 2)
        {
            transform.position -= new Vector3(0, 40.0f * Time.deltaTime, 0);
        }

	}
}
