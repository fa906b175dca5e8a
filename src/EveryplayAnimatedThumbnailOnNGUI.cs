/*
 * Cycles Everyplay recording thumbnails on an NGUI UITexture. Start finds the thumbnail pool and
 * remembers the texture shown before any thumbnail. Update shows the first thumbnail as soon as
 * one exists and moves to the next one every 50th frame when there are several. When the pool
 * empties, it restores the default texture. Each switch puts a fresh material on the UITexture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EveryplayAnimatedThumbnailOnNGUI : MonoBehaviour {
	
	private EveryplayThumbnailPool thumbnailPool;
	
	public UITexture uiTexture;
	
	private Texture defaultTexture;
	
	/// <summary>
	/// A value of -1 means no thumbnail is shown. Update uses it to choose between the first
	/// display and cycling.
	/// </summary>
	private int currentIndex;
	
	private bool transitionInProgress;
	
	private float blend;
	
	// Use this for initialization
	void Awake ()
	{
		uiTexture = GetComponent<UITexture>();
	}

	void Start ()
	{	
		thumbnailPool = (EveryplayThumbnailPool)FindObjectOfType(typeof(EveryplayThumbnailPool));
		if(thumbnailPool)
		{
			defaultTexture = uiTexture.mainTexture;
			ResetThumbnail();
		}
		else
		{
			Debug.Log("Everyplay thumbnail pool not found or no material was defined!");
		}
	}
	
	void OnDestroy()
	{
		StopTransitions();
	}
	
	void OnDisable()
	{
		StopTransitions();
	}
	
	void ResetThumbnail()
	{
		currentIndex = -1;
		StopTransitions();
		blend = 0f;
		if(uiTexture.material != null)
		{
			uiTexture.material.SetFloat("_Blend", blend);
			if(uiTexture.material.mainTexture != defaultTexture)
			{
				uiTexture.material.mainTextureScale = Vector2.one;
				uiTexture.material.mainTexture = defaultTexture;
			}
		}
	}
	
	/// <summary>
	/// Raises _Blend by 0.1 every 0.025 seconds until it reaches 1, which takes about ten steps or
	/// a quarter second. It then swaps in a new crossfade material that carries the same second
	/// texture and scale, with the blend reset to 0.
	/// </summary>
	IEnumerator CrossfadeTransition()
	{
		while(blend < 1f && transitionInProgress)
		{
			blend += 0.1f;
			uiTexture.material.SetFloat("_Blend", blend);
			
			yield return new WaitForSeconds(0.025f);
		}
		
		Material transitionMaterial = new Material(Shader.Find("Everyplay/Crossfade"));
		transitionMaterial.SetTextureScale("_MainTex2", thumbnailPool.thumbnailScale);
		transitionMaterial.SetTexture("_MainTex2", uiTexture.material.GetTexture("_MainTex2"));
		
		
		uiTexture.material = transitionMaterial;
		uiTexture.material.mainTextureScale = uiTexture.material.GetTextureScale("_MainTex2");
		blend = 0f;
		uiTexture.material.SetFloat("_Blend", blend);
		
		transitionInProgress = false;
	}
	
	void StopTransitions()
	{
		transitionInProgress = false;
		StopAllCoroutines();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(thumbnailPool && !transitionInProgress)
		{
			if(thumbnailPool.availableThumbnailCount > 0)
			{
				if(currentIndex < 0)
				{
					currentIndex = 0;
					Material transitionMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
					uiTexture.mainTexture = thumbnailPool.thumbnailTextures[currentIndex];
					uiTexture.material = transitionMaterial;
				}
				else if(thumbnailPool.availableThumbnailCount > 1 && Time.frameCount % 50 == 0)
				{
					// With 3 thumbnails the index runs 0, 1, 2, 0. At 60 frames per second, a
					// switch comes about every 0.83 seconds.
					currentIndex++;
					
					if(currentIndex >= thumbnailPool.availableThumbnailCount)
					{
						currentIndex = 0;
					}
					
					Material transitionMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
					uiTexture.mainTexture = thumbnailPool.thumbnailTextures[currentIndex];
					Destroy(uiTexture.material); // made here for the thumbnail before
					uiTexture.material = transitionMaterial;
					
					transitionInProgress = false;
				}
			}
			else if(currentIndex >= 0)
			{
				ResetThumbnail();
			}
		}
	}
}
