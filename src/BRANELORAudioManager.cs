using DorroRix;

/// <summary>
/// Starts the background music of the home screens and of a round.
/// </summary>
public class BRANELORAudioManager : MonoSingletonBase<BRANELORAudioManager>
{
	public string bgm_home = "bgm_home";
	public string bgm_game = "bgm_game";

	/// <summary>
	/// restart false keeps the home music running if it already plays.
	/// </summary>
	public void playHome(bool restart)
	{
		if (restart || !AudioController.IsPlaying(bgm_home)) AudioController.PlayMusic(bgm_home);
	}

	public void playGame(bool restart)
	{
		if (restart || !AudioController.IsPlaying(bgm_game)) AudioController.PlayMusic(bgm_game);
	}
}
