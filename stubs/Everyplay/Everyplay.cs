// Stand-in for the Everyplay recording SDK: no screen is recorded; the sharing modal reports an upload
// as done at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	public static event Action<int> UploadDidComplete;
	static int uploads;
	public static void ShowSharingModal()
	{
		EngineHost.output("[everyplay] sharing modal");
		UploadDidComplete?.Invoke(++uploads);
	}
}

public class EveryplayThumbnailPool : MonoBehaviour
{
	public List<Texture2D> thumbnailTextures = new List<Texture2D>();
	public int availableThumbnailCount { get { return thumbnailTextures.Count; } }
	public Vector2 thumbnailScale = Vector2.one;
}
