using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BRANELOR_LoadingNotice : MonoBehaviour {
	public static BRANELOR_LoadingNotice instance;

	public List<string> loading_notices;
	int last_picked = -1;

	public void Awake () {
		instance = this;
		last_picked = -1;
		loading_notices = new List<string>();
	}

	public void syncData( object level ) 
	{
		// The list must be present; if the value is missing or not a list, the loop below throws.
		IList notices = objectExtension.getObject(level,"loading_notice") as IList;

		loading_notices.Clear();

		foreach (object n in notices) 
		{
			loading_notices.Add(n as string);
		}
	}

	/// <summary>
	/// Returns a random tip, never the same one twice in a row when there is more than one; null
	/// when the list is empty.
	/// </summary>
	public string get_notice() 
	{
		if( loading_notices.Count == 0 )
			return null;

		int idx = Random.Range(0,loading_notices.Count); 
		while (idx == last_picked && loading_notices.Count > 1) 
		{
			idx = Random.Range(0,loading_notices.Count); 
		}
		last_picked = idx;

		return loading_notices[idx];
	}
}
