using System.Collections;
using UnityEngine;

/// <summary>
/// The opponent of a VS battle: one of the other players the server lists as app friends (a
/// revenge names its target); shows their name and best score.
/// </summary>
public class OS_VSOpponentPanel : MonoBehaviour
{
	public UILabel lblName;
	public UILabel lblScore;
	public bool isOpponentReady;
	public string opponentUid;
	string targetUid;

	public void retrieve_targeted_opponent(string uid)
	{
		targetUid = uid;
		StartCoroutine(coOnClickRetrieveVSInfo(true));
	}

	public IEnumerator coOnClickRetrieveVSInfo(bool showLoading)
	{
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_app_friends());
		if (showLoading) KKHomeTools.setLoading(true);
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if (showLoading) KKHomeTools.setLoading(false);
		if (www.wwwStatus != MCSWWW.WWW_STATUS.ok) yield break;
		ArrayList others = new ArrayList();
		foreach (Hashtable f in (ArrayList)((Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text))["app_friends"])
			if (f.getString("uid") != BRANELORServerUtil.instance.uid && (targetUid == null || f.getString("uid") == targetUid)) others.Add(f);
		if (others.Count == 0) yield break;
		Hashtable opponent = (Hashtable)others[Random.Range(0, others.Count)];
		opponentUid = opponent.getString("uid");
		lblName.text = BRANELORCryptography.Decrypt(opponent.getString("nick_name"));
		lblScore.text = opponent.getString("best_score");
		isOpponentReady = true;
	}
}
