/*
 * Removes a prop after a set time: Update adds up frame time, and once that passes lifeTime a
 * coroutine blinks the assigned MeshRenderer off and on and then destroys the whole GameObject.
 * The blinkTriggered flag is set before the coroutine starts, so later frames cannot start a
 * second blink.
 */
using System.Collections;
using UnityEngine;


public class PropLifeTimeControl : MonoBehaviour {
    /// <summary>
    /// Seconds before blinking begins; the test is strictly greater than, so a value of 0 starts
    /// the blink on the first frame with a positive deltaTime.
    /// </summary>
    public float lifeTime;

    private float elapsed;
    private bool blinkTriggered;

    public MeshRenderer rendererObj;
    // Use this for initialization
    void Start () {
        elapsed = 0;
        blinkTriggered = false;

        rendererObj.enabled = true;

    }
    
    // Update is called once per frame
    void Update ()
    {
	    elapsed += Time.deltaTime;

        if (!blinkTriggered && elapsed > lifeTime)
        {
            blinkTriggered = true;
            StartCoroutine(coBeginDissapear());
        }
    }

    /// <summary>
    /// Each cycle hides the renderer for 0.05 s and shows it for 0.1 s; seven cycles give about
    /// 1.05 s of scaled time, then a final hide and Destroy happen in the same step.
    /// </summary>
    private IEnumerator coBeginDissapear()
    {
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;
        yield return new WaitForSeconds(0.05f);
        rendererObj.enabled = true;
        yield return new WaitForSeconds(0.1f);
        rendererObj.enabled = false;

        Destroy(gameObject);
    }
}
