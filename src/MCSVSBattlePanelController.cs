/*
 * Drives the VS battle setup panel. Start begins loading the stock grid with owned commanders and
 * ally units, and starts the team grid load. Any player-data or team change restarts the team
 * load. Starting the game first saves the team if needed, fetches an opponent if none is ready,
 * then picks VS mode and a random stage. coSelectItem equips or unequips items through the server,
 * and some equips also unequip another item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCSVSBattlePanelController : MonoBehaviour {
	/// <summary>
	/// When true, the game starts through doStartGame instead of KKHomeManager.onGameStart.
	/// </summary>
	public bool 					startSkipServerTicket = false;

	public UIMCS_VSTeamTable		gridTeam;
	public UIMCS_VSTeamSockTable	gridStock;
	public OS_VSOpponentPanel		opponentPanel;

	bool 			revenge = false;

	public void OnEnable() {
		OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
		OS_TeamManager.OnTeamChanged += HandleOnTeamChanged;
	}

	/// <summary>
	/// Marks the next VS match as a revenge match and has the opponent panel fetch the given user
	/// as the target.
	/// </summary>
	public void setRevengeUid(string uid)
	{
		OS_TeamManager.instance.isRevenge = true;
		opponentPanel.retrieve_targeted_opponent(uid);
	}


	public void OnDisable() {
		OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
		OS_TeamManager.OnTeamChanged -= HandleOnTeamChanged;
	}


	void restoreLastSelections()
	{
		MonoBehaviour.print("restoreLastSelections");
	}

	/// <summary>
	/// The loading overlay is shown first, and one frame passes before the cells are added. Owned
	/// commanders are added first, then ally unit ids, and the table is repositioned once at the
	/// end.
	/// </summary>
	IEnumerator loadStock()
	{	
		MonoBehaviour.print(">>>>>>>>>>>>>>  loadStock:");
		gridStock.reset();
		KKHomeTools.setLoading(true);
		yield return null;

		OS_PD_CommanderInfo[] units = OS_PlayerData.instance.inventoryCommanders;
		for (int i=0;i<units.Length;i++) {
			OS_PD_CommanderInfo unit = units[i];
			gridStock.addCell(unit);
		}
		foreach (string unit_id in OS_UnitAbilityManager.instance.ally_units) {
			gridStock.addCell(unit_id);
		}

		gridStock.GetComponent<UITable>().Reposition();
		yield return null;

		KKHomeTools.setLoading(false);
	}
	void HandleOnPlayerDataUpdated ()
	{
		// loadTeam is started by name, because StopCoroutine(string) only stops coroutines that
		// were started with a string.
		StopCoroutine("loadTeam");
		StartCoroutine("loadTeam");
	}


	void Start () {
		restoreLastSelections();
		StartCoroutine(loadStock());
		StopCoroutine("loadTeam");
		StartCoroutine("loadTeam");
	}

	void HandleOnTeamChanged ()
	{
		StopCoroutine("loadTeam");
		StartCoroutine("loadTeam");
	}

	void checkSaveMyteam()
	{
		OS_TeamManager.instance.syncMyTeamToServerIfNeeded();
	}

	public void onClickClose()
	{
		checkSaveMyteam();
		GetComponent<UIMCSMessageBox>().cancelDialog();
	}
	
	/// <summary>
	/// Each event stops the loadTeam still running and starts a new one, which begins with reset().
	/// </summary>
	IEnumerator loadTeam()
	{
		gridTeam.reset();
		bool canAddSlot = OS_TeamManager.instance.canAddTeamSlot();
		if( canAddSlot )
		{
			gridTeam.addCellAddSlot();
		}

		List<OS_TeamMemberCommander> coms = OS_TeamManager.instance.myTeam.commanders;
		foreach( OS_TeamMemberCommander com in coms )
		{
			gridTeam.addCell(com);
			yield return null;
		}
		
		List<OS_TeamMemberUnit> units = OS_TeamManager.instance.myTeam.units;
		foreach( OS_TeamMemberUnit unit in units )
		{
			gridTeam.addCell(unit);
			yield return null;
		}

		// Empty cells fill the slots left over. For example, 2 commanders and 3 units with
		// totalSlotCnt 8 add 3 empty cells. If the team already fills all slots, none are added.
		for( int i = (units.Count + coms.Count) ; i < OS_TeamManager.instance.myTeam.totalSlotCnt; i++ )
		{
			gridTeam.addCellEmpty();
			yield return null;
		}

		// Auto-fill, save, clearing the selection with -1, and the table reposition each run a
		// frame apart.
		gridTeam.checkAuto( OS_TeamManager.instance.teamFillMode );

		yield return null;
		gridTeam.Save();
		yield return null;
		gridTeam.selectOne( -1 );
		yield return null;
		gridTeam.GetComponent<UITable>().Reposition();
	}

	public void onGameStart()
	{
		checkSaveMyteam();
		StartCoroutine(coOnGameStart());
	}

	IEnumerator coOnGameStart()
	{
		if (!opponentPanel.isOpponentReady)
		{
			// The game start waits until the opponent data has been fetched.
			yield return StartCoroutine(opponentPanel.coOnClickRetrieveVSInfo(false));
		}
		OS_TeamManager.instance.setStartModeVS();
		OS_LevelResourceManager.instance.pickRandomVSStage();
		if (startSkipServerTicket) {
			KKHomeManager.instance.doStartGame();
		}
		else {
			KKHomeManager.instance.onGameStart();
		}
	}

	void OnClickItemIcon(EquipTag.ITEM_TAG itemTag, int panelItemsIndex)
	{
		onNeedUpdateState();
	}

	bool isEquipSystemNoticed()
	{
		// The flag is kept in SecuredPlayerPrefs, where 1 means the equip notice has been shown.
		return SecuredPlayerPrefs.GetInt("DF_EQUIP_ITEM_NOTICED",0) == 1;
	}
	void setEquipSystemNoticed()
	{
		SecuredPlayerPrefs.SetInt("DF_EQUIP_ITEM_NOTICED",1);
		SecuredPlayerPrefs.Save();
	}

	void doWarnNoticeOnce()
	{
		if( !isEquipSystemNoticed() )
		{
			// The flag is saved before the alert, so the notice appears only once even if the
			// alert is closed early.
			setEquipSystemNoticed();

			KakaoLBManager.instance.alert( TextManager.GetText("EQUIP_INFO_NOTICE_TITLE"),
											TextManager.GetText("EQUIP_INFO_NOTICE_BODY"));
		}
	}

	void onNeedUpdateState()
	{
		// Sends onNeedUpdateContents to this object and all its children. Objects without that
		// method are skipped without an error.
		this.gameObject.BroadcastMessage("onNeedUpdateContents", SendMessageOptions.DontRequireReceiver );
	}
	public IEnumerator coSelectItem (EquipTag.ITEM_TAG itemTag, bool selected , bool showLoading)
	{
		// For example, tag X with selected true gives the query "&X=1".
		string qry = "&"+itemTag.ToString()+"="+(selected?"1":"0");
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_item_select( qry));
		if( showLoading )
			KKHomeTools.setLoading(true);

		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW(www));

		if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
		{
			if( selected )
			{
				GameProgressManager.GetInstance().setItemEquip(itemTag);
				// Equipping none also unequips sonicrush_2km, and equipping sonicrush_2km also
				// unequips sonicrush_1km. Those nested calls run without the loading overlay.
				if( itemTag == EquipTag.ITEM_TAG.none)
				{
					yield return StartCoroutine( coSelectItem( EquipTag.ITEM_TAG.sonicrush_2km ,  false,  false));
				}
				else if( itemTag == EquipTag.ITEM_TAG.sonicrush_2km)
				{
					yield return StartCoroutine( coSelectItem( EquipTag.ITEM_TAG.sonicrush_1km ,  false,  false));
				}

				doWarnNoticeOnce();
			}
			else 
			{
				GameProgressManager.GetInstance().setItemUnequip(itemTag);
			}
		}
		// The overlay is hidden whether or not the request succeeded. On failure, the local equip
		// state is left unchanged.
		if( showLoading )
			KKHomeTools.setLoading(false);
	}
	public void onClickRanking()
	{
		StartCoroutine(coOnClickRanking());
	}

	IEnumerator coOnClickRanking()
	{
		RankingPopupPanelController box =  BRANELORSysUtil.createUI<RankingPopupPanelController>("panel ranking popup");
		yield return StartCoroutine(box.show());
		box.close();
	}

	public void onClickSpawnFriend()
	{

	}

	public void onClickAddTeamSlot()
	{
		StartCoroutine(KKHomeManager.instance.coOnClickAddTeamSlots());
	}

	void onClickPvpRanking()
	{
		StartCoroutine(KakaoLBManager.instance.onClickPvpRanking());
	}
}
