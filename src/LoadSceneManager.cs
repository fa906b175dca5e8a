/*
 * Wraps scene loads in a transition effect. A singleton, kept across scene loads, plays a cut-in
 * or a vs-loading sequence, loads the scene asynchronously, then cuts out and destroys the effect.
 * The static LoadLevel wrappers go through instance, which must already be set by Awake.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneManager : MonoBehaviour {

	public GameObject loadingSceneEffectorPrefab;
	public GameObject vsLoadingSceneEffectorPrefab;
	
	public static LoadSceneManager instance;
	
	public bool shakeCamera = false;
	
	
	public string sfx_shutsound;
	
	bool isLoading = false;
	
	void Awake()
	{
		// Each Awake overwrites instance, so it points at the most recently awoken manager.
		instance = this;
		
		DontDestroyOnLoad(this);
		
		isLoading = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void beginLoadLevel(string levelName, bool isVsLoading)
	{
		// A request made during a load is dropped, not queued.
		if(isLoading)
			return;
		
		StartCoroutine(coLoadLevel(levelName, isVsLoading));
	}
	
	
	
	IEnumerator coLoadLevel(string levelName, bool isVsLoading)
	{
		BRANELORSysUtil.playSafe("sfx_ui_loading_panel_moving");
		
		
		
		// StartCoroutine runs up to the first yield immediately, so the flag is already set when
		// beginLoadLevel returns. This blocks a second request in the same frame.
		isLoading = true;
		SceneLoadingEffector loadingSceneEffector;
		//cut in effect
		if(!isVsLoading)
		{
			// The normal path waits 0.1 + 0.4 + 0.6 = 1.1 seconds before loading starts.
			loadingSceneEffector = Instantiate(loadingSceneEffectorPrefab).GetComponent<SceneLoadingEffector>();
			yield return new WaitForSeconds(0.1f);
			loadingSceneEffector.cutin();
			yield return new WaitForSeconds(0.4f);
			BRANELORSysUtil.playSafe(sfx_shutsound);
			if(shakeCamera)
			{
				loadingSceneEffector.shakeCamera();
			}
			yield return new WaitForSeconds(0.6f);				
		}
		else
		{
			loadingSceneEffector = Instantiate(vsLoadingSceneEffectorPrefab).GetComponent<SceneLoadingEffector>();
			yield return new WaitForSeconds(0.1f);
			// The vs path waits for the child's coLoad to finish instead of using fixed delays.
			yield return StartCoroutine(loadingSceneEffector.GetComponentInChildren<OS_VSLoadingScene>().coLoad());
		}
		
		AsyncOperation async = Application.LoadLevelAsync(levelName);
		
		
		
		yield return async;
		
		// Only "level_game" gets an extra 0.8 seconds after loading before the cut-out.
		if(levelName.Equals("level_game"))
		{
			yield return new WaitForSeconds(0.8f);	
		}
		
		
		loadingSceneEffector.cutout();
		BRANELORSysUtil.playSafe(sfx_shutsound);
		
		
		yield return new WaitForSeconds(0.75f);		
		
		yield return null;
		
		
		
		// The effect is destroyed only after the cut-out has had 0.75 seconds plus one frame.
		Destroy(loadingSceneEffector.gameObject);

		
		isLoading = false;

	}
	

	
	public static void LoadLevel(string levelName, bool vsLoading)
	{
		print("Load Scene:" + levelName);
		instance.beginLoadLevel(levelName, vsLoading);	
	}

	public static void LoadLevel(string levelName)
	{
		print("Load Scene:" + levelName);
		instance.beginLoadLevel(levelName, false);	
	}

}
