/*
 * Holds the current leaderboard as an ordered id list plus an id-to-user dictionary, filled in
 * rank order by AddEntry and reached through a static instance set in Awake. getSocialUser turns
 * one server row, given as a Hashtable, into a BRANELORSocialUser. It decrypts the nickname and
 * thumbnail and combines the row's ticket flag with the Facebook manager's message-block state.
 * getEstimationRankingPosition predicts where a score would land by scanning the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BRANELORLeaderboard : MonoBehaviour
{
    public static BRANELORLeaderboard instance;

	/// <summary>
	/// rankings[i] is the id of the user at zero-based position i, and each id added through
	/// AddEntry is also a key of users.
	/// </summary>
	public List<string> rankings = null;
	public Dictionary<string, BRANELORSocialUser> users = null;

	public void Awake()
	{
        instance = this;
        rankings = new List<string>();
        users = new Dictionary<string, BRANELORSocialUser>();
	}

	public void clear()
	{
		rankings.Clear();
		users.Clear();
	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for an id that was never added.
	/// </summary>
	public BRANELORSocialUser getUser(string id)
	{
		return users[id];
    }

    /// <summary>
    /// rankings is appended before users, so for a duplicate id the ArgumentException from
    /// users.Add comes after the id is already in rankings again.
    /// </summary>
    public void AddEntry(BRANELORSocialUser user)
    {
        rankings.Add(user.id);
        users.Add(user.id, user);
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException when rankingIndex is outside 0..rankings.Count-1.
    /// </summary>
    public BRANELORSocialUser getUser(int rankingIndex)
    {
		return users[rankings[rankingIndex]];
	}

	/// <summary>
	/// Throws if BRANELORFacebookManager.instance or its app_friends is null.
	/// </summary>
	public bool isAppFriend(string id)
	{
		return BRANELORFacebookManager.instance.app_friends.ContainsKey(id);
	}

	/// <summary>
	/// Treats rankings as ordered from the highest score down and returns a one-based position.
	/// With scores 900, 500 and 300, newScore 500 ties at n=1 and gives 2, newScore 100 gives 4,
	/// and an empty list gives 1.
	/// </summary>
	public int getEstimationRankingPosition(int newScore)
	{
		for (int n = 0; n < rankings.Count; n++) {
			if (newScore >= getUser(n).score) {
				return n + 1;
			}
		}

		return rankings.Count + 1;
	}


	/// <summary>
	/// score, highscore and infinitescore are all read from best_score. The keys uid,
	/// reputation_score, allow_send_ticket, best_score, commander_id, exp, special_level, nick_name
	/// and thumb_url must be present, while the later count fields are optional.
	/// </summary>
	public BRANELORSocialUser getSocialUser(Hashtable leaderboard, int ranking)
	{
		string id = leaderboard["uid"] as string;
		int reputation_score = int.Parse(leaderboard["reputation_score"].ToString());

		bool allow_send_ticket = int.Parse(leaderboard["allow_send_ticket"].ToString()) > 0 ? true : false;

		bool msg_block = BRANELORFacebookManager.instance.getMessageBlocked(id);

		int score = int.Parse(leaderboard["best_score"].ToString());
		int highscore = int.Parse(leaderboard["best_score"].ToString());
		int infinitescore = int.Parse(leaderboard["best_score"].ToString());
		string planeId = leaderboard["commander_id"].ToString();

		// The as-cast yields null for a non-string value, and float.Parse then throws
		// ArgumentNullException.
		float exp = float.Parse(leaderboard["exp"] as string);
		float level = float.Parse(leaderboard["special_level"] as string);
		// A missing clear_rank defaults to -1, while the missing counts below default to 0.
		int clearRank = leaderboard["clear_rank"] != null ? int.Parse (leaderboard["clear_rank"] as string) : -1;
		int killCnt = leaderboard["kill_cnt"] != null ? int.Parse (leaderboard["kill_cnt"] as string) : 0;
		int distance = leaderboard["distance"] != null ? int.Parse (leaderboard["distance"] as string) : 0;
		int total = leaderboard["total_battle_cnt"] != null ? int.Parse (leaderboard["total_battle_cnt"] as string) : 0;
		int win = leaderboard["win_cnt"] != null ? int.Parse (leaderboard["win_cnt"] as string) : 0;

		int battle_point = leaderboard["battle_point"] != null ? int.Parse (leaderboard["battle_point"] as string) : 0;

		string nickname = BRANELORCryptography.Decrypt(leaderboard["nick_name"] as string);
		string thumb = BRANELORCryptography.Decrypt(leaderboard["thumb_url"] as string);
		// Hearts and balloons can be sent only when the server allows tickets and the user isn't
		// message-blocked locally.
		bool allow_send_heart_nBalloon = allow_send_ticket && !msg_block;

		return new BRANELORSocialUser(id, ranking, nickname, thumb, score, highscore, infinitescore, reputation_score, planeId, exp, level, clearRank, killCnt, distance, total, win, battle_point, allow_send_heart_nBalloon);
	}
}
