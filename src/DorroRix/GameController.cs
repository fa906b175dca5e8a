/*
 * Runs one round of play. Start spends a ticket, or shows the game-over menu when none remain. It
 * then initialises the toy, plays the intro dialog and the tutorial once each, counts down and
 * starts the toy. ToyEngine events are relayed through static events only when they come from this
 * controller's toy. On the first game-over it stops any recording, hides the banner, builds a
 * GameResultInfo from the toy's totals and play time, reports it, raises OnGameOver and then runs
 * the review prompts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lanlara;
using UnityEngine;
using Lanlara.Util;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DorroRix{
	public class GameController : MonoSingletonBase<GameController> {
		/// <summary>
		/// Raised with the toy's current coin total cast to int, not with the amount just gained.
		/// </summary>
		public static event Action<int> OnAcquireCoin;
		public static event Action<GameResultInfo> OnGameOver;
		public static event Action OnGameWillStart;
		public static event Action OnGameWillOver;
		public BRANELORPersistentInt introDialogPlayed;
		public PanelCountDown pnlCountdown;
		public ToyEngine toy;
		int toyThemeIndex;
		[HideInInspector] public Camera guiCamera;
		[HideInInspector] public Camera gameCamera;
		public bool stopMusicOnGameOver;

		public string bottom_ads_plancement_id = "game_bottom_banner";
		/// <summary>
		/// Guards HandleToyEngineGameOver so that a repeated game-over from the toy in the same
		/// round is ignored; prepareGame clears it.
		/// </summary>
		public bool isGameOver;
		public GameResultInfo gameResultInfo;
		public BRANELORDialogEpisode dialogEpisode_Intro;
		public GameObject startupEffect;
		/// <summary>
		/// Stamped shortly before the toy starts and subtracted from the time at game-over to get
		/// the play time.
		/// </summary>
		DateTime startedTime;
		public BRANELORPersistentInt isTutorialDisplayed;
		public string active_level;
		bool recordForceStopped = false;
		/// <summary>
		/// Becomes the clear rank only when the round is cleared; otherwise the rank is -1.
		/// </summary>
		public ObscuredInt starCollected = 0;

		#region implemented abstract members of MonoBehaviour
		
		/// <summary>
		/// ToyEngine's events are static, so OnDisable must remove these handlers or a disabled
		/// controller would keep receiving toy events.
		/// </summary>
		void  OnEnable() {
			ToyEngine.OnGameOver += ToyEngine_OnGameOver;
			ToyEngine.OnAcquireCoin += ToyEngine_OnAcquireCoin;
		}

		void Awake(){
			// Throws if no object has this tag or the tagged object has no Camera.
			guiCamera = GameObject.FindGameObjectWithTag("TAG_GAME_GUI_CAM").GetComponent<Camera>();
			gameCamera = Camera.main;
			base.Awake();
		}

		void ToyEngine_OnAcquireCoin (ToyEngine obj)
		{
			// Any ToyEngine raises the static event, so only this controller's toy is relayed.
			if(obj.Equals(toy)){
				if(OnAcquireCoin != null){
					OnAcquireCoin((int)this.toy.coin);
				}
			}
		}
		
		void OnDisable() {
			ToyEngine.OnGameOver -= ToyEngine_OnGameOver;
			ToyEngine.OnAcquireCoin -= ToyEngine_OnAcquireCoin;
		}



		/// <summary>
		/// Each step waits for the one before it, so the countdown begins only after preparation,
		/// the intro and the tutorial have finished.
		/// </summary>
		IEnumerator Start () {
			Application.targetFrameRate = 60;

			// With no ticket left, nothing is prepared. The one-frame wait lets
			// GameOverMenuPanel.Start hide and offset its panels before showBottomMenu reveals
			// them.
			if(GameProgressManager.GetInstance().TicketCount <= 0){
				yield return null;
				FindObjectOfType<GameOverMenuPanel>().showBottomMenu();
				yield break;
			}
				
			int prevTicket = GameProgressManager.GetInstance().TicketCount;
			GameProgressManager.GetInstance().consumeTicket();
			int calTicket = GameProgressManager.GetInstance().TicketCount;
	

			yield return StartCoroutine(prepareGame());
			yield return new WaitForSeconds(0.5f);
			// The flag is saved before the dialog runs, so the intro is started at most once.
			if(introDialogPlayed.val == 0 && dialogEpisode_Intro != null){
				introDialogPlayed.val = 1;
				yield return StartCoroutine(dialogEpisode_Intro.run());
			}
			yield return null;
			
			yield return StartCoroutine(handleTutorialIfNeeded());
			if(startupEffect != null){
				startupEffect.gameObject.SetActive(true);
			}
			pnlCountdown.countdown();
			// The banner is skipped when the placement id is empty or no ads manager exists.
			if(!bottom_ads_plancement_id.Equals(string.Empty) && BRANELORAdsPlacementManager.instance != null){
				BRANELORAdsPlacementManager.instance.show(bottom_ads_plancement_id, false);
			}
			if(OnGameWillStart != null){
				OnGameWillStart();
			}
			BRANELOREveryPlayControl.instance.handleAutoRecord();


			// Play time counts from here, so it includes the 1.4 s wait before toy.startGame.
			startedTime = OSTimeManager.instance.UTCNow;

			yield return new WaitForSeconds(1.4f);
			toy.startGame();

		}

		void ToyEngine_OnGameOver (ToyEngine obj)
		{
			StartCoroutine(HandleToyEngineGameOver(obj));
		}
		IEnumerator HandleToyEngineGameOver(ToyEngine obj){
			// Only the first game-over from this controller's toy is processed; any later one goes
			// straight to the final yield.
			if(obj.Equals(toy) && !isGameOver){

				isGameOver = true;

				if(OnGameWillOver != null){
					OnGameWillOver();
				}

				if(stopMusicOnGameOver){
					AudioController.StopMusic();
				}

				BRANELORAdsPlacementManager.instance.hide(GameController.instance.bottom_ads_plancement_id);
				ImmersiveMode.Instance.EnableImmersiveMode();


				print ("onGameOver");
				// Stores in recordForceStopped whether a running recording had to be stopped.
				handleExistingRecording();

				if(BRANELORAdsPlacementManager.instance.needToCallGameResultPlacement()){
					BRANELORAdsPlacementManager.instance.show("game_result", false);

				}


				// For example, a span of 90.7 s becomes a play time of 90 after the int cast
				// below.
				TimeSpan playTimeSpan = OSTimeManager.instance.UTCNow - startedTime;


				print ("doMissionComplete");
				float _playTime = (float)playTimeSpan.TotalSeconds;
				// All three bonus percentages are zero here.
				float _extra_finel_score_percent = 0f;
				float _extra_final_coin_percent = 0f;
				float _extra_final_exp_percent = 0f;

				bool isGameCleared = obj.isGameCleared;
				// -1 marks a round that was not cleared.
				int _clear_rank = -1;

				if(isGameCleared){
					_clear_rank =(int) starCollected;
				}
					

				// Score, coin and exp are truncated to int from the toy; the area and level ids
				// come from the stage clear log's defaults.
				gameResultInfo = new GameResultInfo(GameProgressManager.GetInstance().GameId, (int)toy.score, (int)toy.coin, (int)toy.exp, (int)_playTime, _extra_finel_score_percent, _extra_final_coin_percent, _extra_final_exp_percent, OS_PlayerStageClearLogManager.instance.defaultAreaId, OS_PlayerStageClearLogManager.instance.defaultLevelId, _clear_rank, isGameCleared, true);
				// The result is reported before the OnGameOver listeners run.
				GameResultReporter.instance.addGameResult(gameResultInfo);


				if(OnGameOver != null){
					OnGameOver(gameResultInfo);
				}


				// The review prompts run in their own coroutine after OnGameOver, so the result
				// menu has already been asked to show.
				handleAppReview();

			}
			yield return null;
		}



		/// <summary>
		/// Wraps the persisted int: only 1 counts as displayed, and the setter stores only 0 or 1.
		/// </summary>
		public bool IsTutorialDisplayed{
			get{
				return isTutorialDisplayed.val == 1;
			}
			set{
				if(value){
					isTutorialDisplayed.val = 1;
				}
				else {
					isTutorialDisplayed.val = 0;
				}
				
			}
		}
		void handleAppReview(){
			StartCoroutine(coHandleAppReview());
		}

		/// <summary>
		/// Waits one frame, then runs the reward-for-review step and then the confirm-review step,
		/// each finishing before the next starts.
		/// </summary>
		IEnumerator coHandleAppReview(){
			yield return null;
			yield return StartCoroutine(BRANELOR_ConfirmReviewManager.instance.coRewardForReviewIfNeeded());
			yield return StartCoroutine(BRANELOR_ConfirmReviewManager.instance.coConfirmReviewIfNeeded());
		}

		IEnumerator handleTutorialIfNeeded(){
			print ("handleTutorialIfNeeded");
			// The flag is saved before the tutorial box opens, with half-second pauses before the
			// box opens and after it closes.
			if(!IsTutorialDisplayed){
				yield return new WaitForSeconds(0.5f);
				IsTutorialDisplayed = true;
				
				UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel tutorial");
				
				yield return StartCoroutine(box.show());
				
				box.close();
				
				yield return new WaitForSeconds(0.5f);
				
			}

		}
		

		/// <summary>
		/// Clears isGameOver before the toy initialises, so this round's game-over can be handled.
		/// </summary>
		IEnumerator prepareGame(){

			isGameOver = false;

			yield return StartCoroutine(toy.Init());

	
		}

		
		void Update() {


		}
	

		#endregion


		public void addScore(int delta){
			toy.addScore(delta);

		}

		void handleExistingRecording(){
			// True only when a recording was running and was stopped here.
			recordForceStopped = stopRecordingIfNeeded();
		}

		bool stopRecordingIfNeeded(){
			if(BRANELOREveryPlayControl.instance != null){
				// Recording access is shut down whether or not a recording is active; with no
				// control instance the method returns false.
				BRANELOREveryPlayControl.instance.shutdownRecordingAccess();
				if(BRANELOREveryPlayControl.instance.isRecording){
					BRANELOREveryPlayControl.instance.StopRecording();
					return true;
				}
			}
			

			return false;
				
		}
	}
}
