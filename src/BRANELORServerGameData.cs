using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using DorroRix;

/// <summary>
/// A part of the player's data that the server's replies carry under dataKey; kept across scenes.
/// </summary>
public class BRANELORServerGameData<T> : MonoSingletonBase<T> where T : class
{
	public string dataKey;

	public override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Fills target's fields from the reply's dataKey table; false when the reply has none.
	/// </summary>
	protected bool loadData<TData>(Hashtable serverData, TData target)
	{
		Hashtable data = serverData[dataKey] as Hashtable;
		if (data == null) return false;
		foreach (FieldInfo f in typeof(TData).GetFields())
			if (data.ContainsKey(f.Name)) f.SetValue(target, Convert.ChangeType(data[f.Name], f.FieldType, CultureInfo.InvariantCulture));
		return true;
	}
}
