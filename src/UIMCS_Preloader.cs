/*
 * Loads each prefab under Resources/UI, instantiates it and destroys the copy at once; paths that
 * load nothing are skipped.
 */
using UnityEngine;

public class UIMCS_Preloader : MonoBehaviour {

	public string[] uiPath;

	void Awake()
	{
		foreach(var path in uiPath){
			var prefab = Resources.Load("UI/"+path);
			if(null == prefab)continue;
			Destroy( Instantiate(prefab as GameObject) );
		}
	}
}
