/*
 * Shows one mission team in a team list through its commander. load stores the team info, resolves
 * the commander's static record via the team's commander_inventory_id, fetches the player's
 * commander copy and draws the commander's stats, the team name and one portrait per unit.
 * Selection state follows whether mission_team marks this team active. Null cells hide their
 * contents and skip redraws. A tap selects this cell over its siblings and raises
 * OnCommanderCellSelected with the commander id. A separate coroutine asks the server to switch
 * the active team and syncs a successful reply.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic;

public class OSUI_TeamMemberListTeamCell : MonoBehaviour {

    public GameProgressManager.PLAYER_PROP prop;
    public OS_DB_Commander db;
    public OS_PD_CommanderInfo pd_commander;
    public UIMCS_TogglablePanel uiSelected;
    public UISprite imgPropThumb;
    public UISprite imgActivePropFrame;
    public GameObject uiUpgradeInProgress;
    public UILabel propName;
    public UILabel lblHPval;
    public UILabel cpVal;
    public UILabel lblLVval;
    public UILabel lblSpecialLevelVal;
    public UILabel lblCPval;
    public UISlider prgLevel;
    public UILabel lblLevelPercentVal;
    public UILabel unitCnt; // amount of unit 
    public UILabel lblAttackPower;
    public GameObject activeCommanderSelectedFrame;
    public UISprite starLevel; // grade of commander
    public UILabel lblSkillVal; 
    public GameObject pnlContents;
	public UISprite spriteRank;
    
    public UILabel lblTeamName;
    /// <summary>
    /// The event carries the team commander's id rather than a team id, the same kind of value the
    /// commander list cell sends.
    /// </summary>
    public static event System.Action<string> OnCommanderCellSelected;
    public string sfx_clickSound; 
    public UISprite[] unitPortraits;
    public OS_MissionTeamInfo teamInfo;
     
    /// <summary>
    /// This flag is set only by setNullCell. Once it is true, both event handlers and doDrawCell
    /// return early.
    /// </summary>
    bool isNullCell;
    // Use this for initialization
    void Start () {
        print("start dodefault");
        // doDefault reads teamInfo as it stands when Start runs, so it reflects a load call only
        // if load ran first.
        doDefault(); 
    }

    void OnEnable(){
        OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
        OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished; 
    }

    void OnDisable(){
        OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
        OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
    }

    

    void HandleOnPlayerDataUpdated(){
        if (isNullCell){
            return;
        }
        fetchPlayerData();
        doDrawCell(); 
    }

    void HandleOnCommanderSLUpgradeFinished (string commander_id, float new_level)
    {
        if (isNullCell) {
            return;
        }
        fetchPlayerData();
        doDrawCell();
    }

    void fetchPlayerData(){ 
        // The commander is read through the team's commander_inventory_id, so each refresh follows
        // whichever commander the team currently names.
        pd_commander = OS_PlayerData.instance.getCommander(teamInfo.commander_inventory_id);
    }

    public void load(OS_MissionTeamInfo teamInfo){
        this.teamInfo = teamInfo;
        // If getCommander returns null for the team's inventory id, reading commander_id throws.
        db = OS_CommanderDB.instance.getDB( OS_PlayerData.instance.getCommander(this.teamInfo.commander_inventory_id).commander_id );
        fetchPlayerData();
        doDrawCell();
    }

    public void doDefault(){ 
        // When this team is the active one, OnCellSelected also deselects the siblings and fires
        // the selection event.
        bool selected =  OS_PlayerData.instance.mission_team.isActiveTeam( teamInfo ); 
        uiSelected.SetToggle(selected);
        if (selected) {
            OnCellSelected();
        }
    }

	void doDrawCell(){
         
        if (isNullCell) { // do not draw cell info if it is a null cell. 
            return;
        }

        bool selected = OS_PlayerData.instance.mission_team.isActiveTeam( teamInfo ); 
        uiSelected.SetToggle(selected);
        // The code adds one to the star level and pads it to two digits, e.g. star_level 2 gives
        // star_03.
        starLevel.spriteName = string.Format("star_{0:00}", (int)db.star_level + 1); 
		propName.text = db.commander_name; 
		lblLVval.text = string.Format("LV[FFFF00]{0}[-]", OS_CommanderDB.instance.getCommanderLevel(pd_commander)); 
		lblHPval.text = string.Format("{0:0}", OS_CommanderDB.instance.getCommanderLife(pd_commander)); 
		imgPropThumb.spriteName = db.faceSprite;	 
		lblCPval.text = string.Format("{0:0}", OS_CommanderDB.instance.getCommanderCP(pd_commander));
		prgLevel.value = OS_CommanderDB.instance.getCommanderLevelProgressPercentVal(pd_commander);
		// The progress is a 0–1 fraction, so the label shows it times 100, rounded, e.g. 0.456
		// shows 46%; at full level the label reads MAX.
		lblLevelPercentVal.text = OS_CommanderDB.instance.isFullLevelUp(pd_commander)?"MAX":string.Format("{0:0}%", OS_CommanderDB.instance.getCommanderLevelProgressPercentVal(pd_commander)*100);
        lblSpecialLevelVal.text = OS_CommanderDB.instance.getCommanderSpecialLevelReadable( (int)pd_commander.SpecialLevelEffective ); 
		unitCnt.text = string.Format("{0:0}", OS_CommanderDB.instance.getCommanderUnitCount(pd_commander));
        lblAttackPower.text = string.Format("{0:0.#}", OS_CommanderDB.instance.getCommanderAttackPower(pd_commander));
        uiUpgradeInProgress.SetActive( false );
        lblSkillVal.text = string.Format ( "{0} +{1}%", OS_SkillEffectiveManager.getSkillName( db.special_skill), OS_CommanderDB.instance.getCommanderSpecialSkillVal(pd_commander));
        OS_UnitRankManager.instance.setRankIcon(spriteRank, OS_UnitRankManager.instance.getRankIcon( pd_commander.commander_id, (int)pd_commander.SpecialLevelEffective));
        
		lblTeamName.text = teamInfo.mission_team_name;
		
		
		// get the team's team member's portraits.
		for (int i = 0; i < unitPortraits.Length; i++){
			if (teamInfo.units.Count>i) {
				unitPortraits[i].gameObject.SetActive(true);
				// Each unit id is looked up in OS_UnitAbilityManager to get that unit's shop
				// portrait sprite name.
				unitPortraits[i].spriteName = OS_UnitAbilityManager.instance.getUnit(teamInfo.units[i]).getShopPortraitSprite(); 
			}else{ 
				unitPortraits[i].gameObject.SetActive(false);
			} 
		}
		
		
		
    }
    
	//     Start---------------- Cell Selected --------------------
    public void OnCellSelected() {
        // deselect other cells. 
        foreach (var cell in transform.parent.GetComponentsInChildren<OSUI_TeamMemberListTeamCell>()) {
            // The default GetComponentsInChildren also returns this cell and skips inactive
            // siblings; this cell is reselected just below.
            cell.doDeselectCell();
        }

        // select myself.
        uiSelected.SetToggle(true);

        print( "OnCommanderCellSelected" + (OnCommanderCellSelected == null) );

        if (OnCommanderCellSelected != null) {
            OnCommanderCellSelected(pd_commander.commander_id);
        }
    }

    public void doDeselectCell() {
        uiSelected.SetToggle(false); 
    }

    public void setNullCell() {
        pnlContents.SetActive(false);
        isNullCell = true;
    }
    
    IEnumerator onSelectTeamMemberNewActiveTeam() {
        // If this team is already active, the coroutine stops before playing a sound or sending a
        // request.
        bool isSelected = OS_PlayerData.instance.mission_team.isActiveTeam( teamInfo ); 
        if (isSelected) {
            print("already selected team");
            yield break;
        }

        BRANELORSysUtil.tryPlay(sfx_clickSound);

        // The team's mission_team_id is sent as new_active_team to the
        // change_team_member_active_team action.
        string url = DorroRix.OSURL.
             addInfo("new_active_team", teamInfo.mission_team_id).
             getURL("change_team_member_active_team", false);

        MCSWWW www = new MCSWWW(url);

        // The loading overlay is turned off after the request whatever its status, and only a
        // reply with ok status is decoded and passed to syncResult.
        KKHomeTools.setLoading(true);
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
            var hashTable = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            GameProgressManager.GetInstance().syncResult(hashTable);
        }
        KKHomeTools.setLoading(false);
    }
}
