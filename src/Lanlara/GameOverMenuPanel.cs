/*
 * Game-over menu. Start hides the contents and moves the bottom and center panels off screen.
 * showBottomMenu shows the contents, plays an optional sound and slides both panels back to the
 * origin over 0.2 s. The menu opens on GameController.OnGameOver, which also fills the result
 * panel, or from GameController.Start when no ticket remains.
 */
using UnityEngine;
using Holoville.HOTween;
using DorroRix;

namespace Lanlara{
	public class GameOverMenuPanel: MonoBehaviour {
	

		public UIPanel panelContents;
		public UIPanel panelBottomMenu;
		public UIPanel panelCenterMenu;
		public UIPanel panelBlock;

		public string sfxOnShow;

		public UIPanel pnlTicketInfo;

		bool isGameOver;

		#region implemented abstract members of MonoBehaviour

		void  OnEnable() {
			GameController.OnGameOver += GameController_OnGameOver;
		}

		void GameController_OnGameOver (GameResultInfo gameResultInfo)
		{
			showBottomMenu();
			// The result panel in the menu shows with the round's result, taken before its Start.
			GameResultPanelController resultPanel = GetComponentInChildren<GameResultPanelController>(true);
			if(resultPanel != null) {
				resultPanel.gameObject.SetActive(true);
				resultPanel.setGameResultInfo(gameResultInfo);
			}
		}

		void OnDisable() {
			GameController.OnGameOver -= GameController_OnGameOver;
		}

	

		void Start () {
			// The bottom panel starts 300 units below and the center panel 800 units above; both
			// are tweened back to zero on show.
			panelBottomMenu.transform.localPosition = new Vector3(0F, -300f, 0f);
			panelCenterMenu.transform.localPosition = new Vector3(0F, 800f, 0f);
			panelContents.gameObject.SetActive(false);
		}

		public void showBottomMenu(){
			panelContents.gameObject.SetActive(true);
			if(!string.IsNullOrEmpty(sfxOnShow)){
				AudioController.Play(sfxOnShow);
			}


			// Raises the contents and the ticket info above the other panels.
			NGUITools.BringForward(panelContents.gameObject);
			NGUITools.BringForward(pnlTicketInfo.gameObject);
			HOTween.To(panelBottomMenu.transform, 0.2F, new TweenParms()
			           .Prop("localPosition", new Vector3(0F, 0F, 0F))
			           .Ease(EaseType.EaseOutBack)
			           );

			HOTween.To(panelCenterMenu.transform, 0.2F, new TweenParms()
			           .Prop("localPosition", new Vector3(0F, 0F, 0F))
			           .Ease(EaseType.EaseOutBack)
			           );

			// DontRequireReceiver avoids an error when no component on this object defines
			// updateContents.
			SendMessage("updateContents", SendMessageOptions.DontRequireReceiver);
		}

		#endregion


	}
}
