using UnityEngine;

public class RestoreAndRemove : MonoBehaviour {

    public static bool activated;
	// Use this for initialization
	void Start () {

        activated = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
        // In GetReady, activated raises the panel toward y 7, else lowers it toward -10.
        if(Ball.instance.Phase == Ball.Phases.GetReady && activated)
        {
            if(transform.position.y < 7.0f)
            {
                transform.position += new Vector3(0, 20.0f * Time.deltaTime, 0);
            }
        }

        if (Ball.instance.Phase == Ball.Phases.GetReady && !activated)
        {
            if (transform.position.y > -10.0f)
            {
                transform.position -= new Vector3(0, 20.0f * Time.deltaTime, 0);
            }
        }

        // Phases declared after Ready also match; the descent has no lower limit.
        if(Ball.instance.Phase >= Ball.Phases.Ready)
        {
            transform.position -= new Vector3(0, 40.0f * Time.deltaTime, 0);
        }

	}
}
