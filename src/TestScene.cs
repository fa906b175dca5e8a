using UnityEngine;

public class TestScene : MonoBehaviour {
   
    public GameObject particlePoolable;
	// Use this for initialization
	void Start () {
        // Spawns one pooled copy immediately and another every five seconds for as long as this
        // object exists.
        InvokeRepeating("test", 0, 5.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void test(){
        ObjectPoolController.Instantiate(particlePoolable);
    }

}
