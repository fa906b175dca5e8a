/*
 * Shows one player-owned commander in a team-member list, keyed by its inventory id. load stores
 * that id, finds the static record through the player's copy, then fetches the player copy and
 * draws level, HP, CP, level progress, special level, unit count, attack power, skill bonus and
 * rank. Cells marked as null cells hide their contents and ignore redraw events. Tapping selects
 * this cell over its siblings and raises OnCommanderCellSelected. A separate coroutine asks the
 * server to make this commander primary and passes a successful reply to syncResult.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic;

public class OSUI_TeamMemberListCommanderCell : MonoBehaviour {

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
    public static event System.Action<string> OnCommanderCellSelected;
    public string sfx_clickSound;
    public string inventory_id;
    /// <summary>
    /// This flag is set only by setNullCell. Once it is true, both event handlers and doDrawCell
    /// return early, so a placeholder cell stays blank.
    /// </summary>
    bool isNullCell;
    // Use this for initialization
    void Start () {
        print("start dodefault");
        // doDefault uses whatever pd_commander holds when Start runs, so its result reflects a
        // load call only if load ran first.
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
        // The reference is re-read from OS_PlayerData on every refresh rather than kept from load.
        pd_commander = OS_PlayerData.instance.getCommander(inventory_id);
    }

    public void load(string commander_inventory_id){
        inventory_id = commander_inventory_id;  
        // The static record is found through the player copy's commander_id, so if getCommander
        // returns null here, reading commander_id throws.
        db = OS_CommanderDB.instance.getDB( OS_PlayerData.instance.getCommander(inventory_id).commander_id );
        fetchPlayerData();
        doDrawCell();
    }

    public void doDefault(){ 
        bool selected = OS_CommanderDB.instance.isPrimaryCommander(pd_commander);
        uiSelected.SetToggle(selected);
        if (selected) {
            OnCellSelected();
        }
    }

	void doDrawCell(){

        if (isNullCell) { // do not draw cell info if it is a null cell. 
            return;
        }

        bool selected = OS_CommanderDB.instance.isPrimaryCommander(pd_commander);
        uiSelected.SetToggle(selected);
        // The code adds one to the star level and pads it to two digits, e.g. star_level 2 gives
        // star_03.
        starLevel.spriteName = string.Format("star_{0:00}", (int)db.star_level + 1); 
		propName.text = db.commander_name; 
		// [FFFF00]…[-] is NGUI colour markup, so only the level number is drawn in yellow.
		lblLVval.text = string.Format("LV[FFFF00]{0}[-]", OS_CommanderDB.instance.getCommanderLevel(pd_commander)); 
		lblHPval.text = string.Format("{0:0}", OS_CommanderDB.instance.getCommanderLife(pd_commander)); 
		imgPropThumb.spriteName = db.faceSprite;	 
		lblCPval.text = string.Format("{0:0}", OS_CommanderDB.instance.getCommanderCP(pd_commander));
		prgLevel.value = OS_CommanderDB.instance.getCommanderLevelProgressPercentVal(pd_commander);
		// The progress is a 0–1 fraction. The slider takes it directly, and the label multiplies
		// it by 100 and rounds, e.g. 0.456 shows 46%; at full level the label reads MAX instead.
		lblLevelPercentVal.text = OS_CommanderDB.instance.isFullLevelUp(pd_commander)?"MAX":string.Format("{0:0}%", OS_CommanderDB.instance.getCommanderLevelProgressPercentVal(pd_commander)*100);
        lblSpecialLevelVal.text = OS_CommanderDB.instance.getCommanderSpecialLevelReadable( (int)pd_commander.SpecialLevelEffective ); 
		unitCnt.text = string.Format("{0:0}", OS_CommanderDB.instance.getCommanderUnitCount(pd_commander));
        // {0:0.#} keeps at most one decimal, e.g. 12.34 shows 12.3 and 12.0 shows 12.
        lblAttackPower.text = string.Format("{0:0.#}", OS_CommanderDB.instance.getCommanderAttackPower(pd_commander));
        uiUpgradeInProgress.SetActive( false );
        lblSkillVal.text = string.Format ( "{0} +{1}%", OS_SkillEffectiveManager.getSkillName( db.special_skill), OS_CommanderDB.instance.getCommanderSpecialSkillVal(pd_commander));
        OS_UnitRankManager.instance.setRankIcon(spriteRank, OS_UnitRankManager.instance.getRankIcon( pd_commander.commander_id, (int)pd_commander.SpecialLevelEffective));
    }
    
	//     Start---------------- Cell Selected --------------------
    public void OnCellSelected() {
        // deselect other cells. 
        foreach (var cell in transform.parent.GetComponentsInChildren<OSUI_TeamMemberListCommanderCell>()) {
            // The default GetComponentsInChildren also returns this cell and skips inactive
            // siblings; this cell is reselected just below.
            cell.doDeselectCell();
        }

        // select myself.
        uiSelected.SetToggle(true);

        print( "OnCommanderCellSelected" + (OnCommanderCellSelected == null) );

        if (OnCommanderCellSelected != null) {
            // select a new commander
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
    
    IEnumerator onSelectTeamMemberCommander() {
        // If this commander is already primary, the coroutine stops before playing a sound or
        // sending a request.
        bool isSelected = OS_CommanderDB.instance.isPrimaryCommander( pd_commander ) ;
         
        if (isSelected) {
            print("already selected commander");
            yield break;
        }

        BRANELORSysUtil.tryPlay(sfx_clickSound);

        string url = DorroRix.OSURL.
             addInfo("new_commander_inventory_id", inventory_id).
             getURL("change_team_member_commander", false);

        MCSWWW www = new MCSWWW(url);

        // The loading overlay is turned off after the request whatever its status.
        KKHomeTools.setLoading(true);
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

        // Only a reply with ok status is decoded as JSON and handed to
        // GameProgressManager.syncResult.
        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
            var hashTable = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            GameProgressManager.GetInstance().syncResult(hashTable);
        }
        KKHomeTools.setLoading(false);
    }
}
