/// <summary>
/// One user of the leaderboard, built from a server row by BRANELORLeaderboard.getSocialUser.
/// </summary>
public class BRANELORSocialUser
{
	/// <summary>
	/// Cell_FriendHelp stores this id as the selected helper uid, and KKProfileImgLoader names the
	/// cached picture file after it (id + ".png").
	/// </summary>
	public string id;
	public int ranking;
	public string nickname;
	/// <summary>
	/// The profile picture address; when it is null or empty, KKProfileImgLoader.load loads no
	/// picture.
	/// </summary>
	public string thumb;
	public int score;
	public int highscore;
	public int infinitescore;
	public int reputation_score;
	public string planeId;
	public float exp;
	public float level;
	public int clearRank;
	public int killCnt;
	public int distance;
	public int totalBattleCnt;
	public int winCnt;
	public int battlePoint;
	public bool allowSendHeart;

	/// <summary>
	/// Copies each of the eighteen arguments into the field of the same name, in declaration order,
	/// with no checks, so null strings and any numbers are kept as given.
	/// </summary>
	public BRANELORSocialUser(string id, int ranking, string nickname, string thumb, int score, int highscore, int infinitescore,
		int reputation_score, string planeId, float exp, float level, int clearRank, int killCnt, int distance, int totalBattleCnt,
		int winCnt, int battlePoint, bool allowSendHeart)
	{
		this.id = id;
		this.ranking = ranking;
		this.nickname = nickname;
		this.thumb = thumb;
		this.score = score;
		this.highscore = highscore;
		this.infinitescore = infinitescore;
		this.reputation_score = reputation_score;
		this.planeId = planeId;
		this.exp = exp;
		this.level = level;
		this.clearRank = clearRank;
		this.killCnt = killCnt;
		this.distance = distance;
		this.totalBattleCnt = totalBattleCnt;
		this.winCnt = winCnt;
		this.battlePoint = battlePoint;
		this.allowSendHeart = allowSendHeart;
	}
}
