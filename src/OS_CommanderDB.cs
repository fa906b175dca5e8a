using System.Collections.Generic;

/// <summary>
/// The commander table of the level data ("commanders").
/// </summary>
public class OS_CommanderDB
{
	static OS_CommanderDB _instance;
	public static OS_CommanderDB instance { get { return _instance ?? (_instance = new OS_CommanderDB()); } }

	public List<OS_DB_Commander> commanders = new List<OS_DB_Commander>();

	public void syncData(object level)
	{
		List<object> rows = level.getObject("commanders") as List<object>;
		if (rows == null) return;
		commanders.Clear();
		foreach (object row in rows)
			commanders.Add(new OS_DB_Commander
			{
				commander_id = row.getString("commander_id"),
				commander_name = row.getString("commander_name"),
				faceSprite = row.getString("face_sprite"),
				special_skill = row.getString("special_skill"),
				star_level = row.getInt("star_level"),
			});
	}

	public OS_DB_Commander getDB(string commander_id)
	{
		return commanders.Find(c => c.commander_id == commander_id);
	}
}
