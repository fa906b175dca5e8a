/*
 * Fills one ranking row: position, name, formatted score and rank go into labels, the medal sprite
 * is picked from the position, and the profile photo load is handed to photoLoader.
 */
using UnityEngine;

public class RankingPositionChangeCellControl : MonoBehaviour {
	public UILabel position;
	public UILabel name;
	public UILabel score;
	public UILabel rank;
	public UISprite medal;
	public KKProfileImgLoader photoLoader;
    public UISprite spriteRank;

	public void setInfo(int pos, string nm_, int score_, int rank_, string kkid, string profileurl){
		position.text = pos.ToString();
		name.text = nm_;
		score.text = score_.ToString(AppConfig.kScoreFormat);
		GameUtil.setMedal(medal, pos);
		photoLoader.load(kkid, profileurl);
		rank.text = rank_.ToString();

	}

}
