/*
 * Sets the coin label on each GameController coin event to coins already owned plus the passed
 * value, formatted with AppConfig.kScoreFormat.
 */
using UnityEngine;
using DorroRix;

namespace Lanlara.AnimalGaga{
	public class GameHud : MonoBehaviour {
	

		public UILabel lblCoin;
		void  OnEnable() {
			GameController.OnAcquireCoin += GameController_OnAcquireCoin;
		}


		void GameController_OnAcquireCoin (int delta)
		{
			lblCoin.text = (KKHomeManager.instance._coins_in_possesion + delta).ToString(AppConfig.kScoreFormat);
		}


		void OnDisable(){
			GameController.OnAcquireCoin -= GameController_OnAcquireCoin;
		}

	}
}
