/*
 * Builds a grid of pet cells in Start, one for each index from 0 to AppConfig.MAX_PET_INDEX
 * inclusive, each loaded with weapon level 1, and then broadcasts onActivePetChanged. On enable,
 * it selects the stored tab and asks planeFrame's hierarchy to refresh through updateState.
 */
using UnityEngine;
using System.Collections;

using KKWidget;

public class PetChangePanelController : MonoBehaviour
{
    public GameObject planeCell;
    public UIGrid grid;
    public UIDraggablePageAddtion draggable;
	public UISprite uiLock;
	public UILabel uilblWeaponLevel;
	public UILabel uilblWeaponLevelTitle;

	public GameObject planeFrame;

	// tab
	public ShopTabControl shopTab;
	public int activeTab;


	public int lastPage;

	// Use this for initialization
	void Start ()
	{
		// The <= gives MAX_PET_INDEX + 1 cells, so a value of 5 makes 6. The grid is repositioned
		// after each addition.
		for (int a = 0; a <= AppConfig.MAX_PET_INDEX; a++) {
			MonoBehaviour.print(" *********************   addPet: "+a);
			addCell(a, 1);
			grid.Reposition();
		}

		// Sent without DontRequireReceiver, so Unity logs an error if nothing in the hierarchy
		// handles it.
		gameObject.BroadcastMessage("onActivePetChanged");

	}

	IEnumerator coStart() {
		yield return null;
	}

	/// <summary>
	/// On first activation, OnEnable runs before Start, so this updateState can run before any
	/// cells exist.
	/// </summary>
	public void OnEnable() {
		BRANELORFacebookManager.OnLogout += this.onLogout;
		if (shopTab != null) {
			shopTab.selectTab(activeTab);
		}
		updateState();
	}
	
	public void OnDisable() {
		BRANELORFacebookManager.OnLogout -= this.onLogout;
	}

	public void onLogout() {
	}

	public void onBack() {
	}

	public void addCell(int planeIndex, int weaponLevel) {
		// The transform is reset after parenting, so each cell starts at the grid origin with unit
		// scale before the grid lays it out.
		GameObject go = (GameObject)Instantiate(planeCell);
		CellPetChangeControl control = go.GetComponent<CellPetChangeControl>();
		BRANELORSysUtil.makeChild(control.gameObject, grid.gameObject);
		control.transform.localPosition = Vector3.zero;
		control.transform.localRotation = Quaternion.identity;
		control.transform.localScale = new Vector3(1f, 1f, 1f);
		control.load(planeIndex, weaponLevel);

	}
	
	private void onGridPageChanged(int page) {
		MonoBehaviour.print("onGridPageChanged:" + page);
	}

	private void updateState() {
		planeFrame.BroadcastMessage("updateState", SendMessageOptions.DontRequireReceiver);
	}

}
