// Stand-ins for small outside helpers: KGFUtility (layers), InfiniteListPopulator (the scrolling list
// add-on: one cell per item from its prefab), and the namespaces the game names in using lines.
using System.Collections;
using UnityEngine;

public static class KGFUtility
{
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayerRecursively(child.gameObject, layer);
	}
}

/// <summary>Fills its table with one cell per item: the cell's label shows the item.</summary>
public class InfiniteListPopulator : MonoBehaviour
{
	public GameObject itemPrefab;
	public UITable table;
	public ArrayList dataList = new ArrayList();

	public void InitTableView(ArrayList inDataList, ArrayList inSectionsIndices, int inStartIndex)
	{
		dataList = inDataList;
		Transform parent = table != null ? table.transform : transform;
		foreach (Transform child in parent) Destroy(child.gameObject);
		for (int i = inStartIndex; i < dataList.Count; i++)
		{
			GameObject cell = NGUITools.AddChild(parent.gameObject, itemPrefab);
			cell.name = "item " + i;
			UILabel label = cell.GetComponentInChildren<UILabel>();
			if (label != null) label.text = dataList[i].ToString();
		}
		if (table != null) table.Reposition();
	}
}

namespace JsonFx.Json
{
	/// <summary>Named by a using line in the game; the game calls none of its members.</summary>
	public class JsonReader { }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Named by a using line in the game; scenes load through Application here.</summary>
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	/// <summary>Unity UI's text, looked up by the tween label beside NGUI's.</summary>
	public class Text : MonoBehaviour { public string text; }
}
