/*
 * Shows one unit in a team-change list. load looks up the unit's static record by id, fetches the
 * player's copy of that unit, and draws lock state, name, thumbnail, stats, upgrade indicators,
 * rank icon and category labels. While enabled, the cell listens to player-data, unit-upgrade and
 * commander-upgrade events, and on each one it re-fetches the player copy and then redraws.
 * Tapping the cell deselects its siblings under the same parent, selects itself and raises
 * OnUnitCellSelected with the unit id.
 */
using UnityEngine;

public class OSUI_TeamMemberChangeUnitsCell : MonoBehaviour {
    public OS_PD_UnitLevel pd_unit;
    public OS_UA_Unit db;
    public UIMCS_TogglablePanel uiSelected;
    public UISprite imgPropThumb; 
    public UILabel propName;
    public UILabel lblunitCnt; 
    public UILabel lblAttackPower;
    public UILabel lblMovingSpeed;
    public UILabel lblDefense;
    public UILabel lblAttackRange;
    public UILabel lblFireSpeed;
	public GameObject upgradingIndicator_unitCount;
    public GameObject upgradingIndicator_attackpower;
    public GameObject upgradingIndicator_movingspeed;
    public GameObject upgradingIndicator_defense;
    public GameObject upgradingIndicator_attack_range;
    public GameObject upgradingIndicator_firespeed;
	public GameObject uiLocked;
	public GameObject uiUnlocked;

	public UILabel lblCatUnitCnt;
	public UILabel lblCatAttackPower;
	public UILabel lblCatMovingSpeed;
	public UILabel lblCatDefense;
	public UILabel lblCatAttackRange;
	public UILabel lblCatFireSpeed;
	public UISprite spriteRank;
    /// <summary>
    /// This event is static, so one subscriber hears selections from every cell; it receives the
    /// tapped cell's db.unit_id.
    /// </summary>
    public static event System.Action<string> OnUnitCellSelected;
    
    // Use this for initialization
    void Start () { 
         
    }

    /// <summary>
    /// Each subscription is paired with a removal in OnDisable, so a disabled cell stops reacting
    /// to these static events. The handlers rely on load having set db, because fetchPlayerData
    /// reads db.unit_id.
    /// </summary>
    void OnEnable(){
        OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
        OS_UnitLevelCounter.OnUnitUpgradeFinished += HandleOnUnitUpgradeFinished;
        OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished; 
    }

    void OnDisable(){
        OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
        OS_UnitLevelCounter.OnUnitUpgradeFinished -= HandleOnUnitUpgradeFinished; 
        OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
    }

    void HandleOnPlayerDataUpdated(){ 
        fetchPlayerData();
        doDrawCell(); 
    }

    /// <summary>
    /// The commander id and new level are ignored, and any commander upgrade causes a full redraw
    /// of this cell.
    /// </summary>
    void HandleOnCommanderSLUpgradeFinished (string commander_id, float new_level)
    { 
       fetchPlayerData();
        doDrawCell();
    }

    void HandleOnUnitUpgradeFinished (string unit_id){
		fetchPlayerData();
		doDrawCell();
    }

    /// <summary>
    /// pd_unit may come back null, and doDrawCell branches on that case.
    /// </summary>
    void fetchPlayerData(){ 
        pd_unit = OS_PlayerData.instance.getUnit(db.unit_id);
    }

    /// <summary>
    /// The order matters: db must be set before fetchPlayerData reads db.unit_id, and both must run
    /// before doDrawCell uses them.
    /// </summary>
    public void load(string unit_id){
        db = OS_UnitAbilityManager.instance.getUnit(unit_id); 
        fetchPlayerData();
        doDrawCell();
    }

    public void doDefault(){
    
    }
     
    void doDrawCell(){
     
		// Lock state is judged from both the static id and the player copy, which may be null, and
		// exactly one of uiLocked or uiUnlocked ends up active.
		if( OS_UnitAbilityManager.instance.isLocked( db.unit_id, pd_unit ) ){ 
			uiUnlocked.SetActive(false);
			uiLocked.SetActive(true);
		}else{
			uiUnlocked.SetActive(true);
			uiLocked.SetActive(false);
		}


		// With no player copy, every stat reads 0, all six upgrade indicators are hidden and the
		// rank sprite is turned off. The name comes from the static record, and the thumbnail uses
		// the same pattern as the owned case, e.g. id tank gives u_tank_shop.
		if (pd_unit==null) { 
            propName.text = db.unit_name;
            lblunitCnt.text = "0";
			imgPropThumb.spriteName = string.Format("u_{0}_shop", db.unit_id); 
			lblAttackPower.text = string.Format("{0}", 0);
			lblMovingSpeed.text = string.Format("{0}", 0);
			lblDefense.text = string.Format("{0}", 0);
			lblAttackRange.text = string.Format("{0}", 0);
			lblFireSpeed.text = string.Format("{0}", 0);
			upgradingIndicator_unitCount.SetActive(false);
			upgradingIndicator_attackpower.SetActive(false);
			upgradingIndicator_movingspeed.SetActive(false);
			upgradingIndicator_defense.SetActive(false);
			upgradingIndicator_attack_range.SetActive(false);
			upgradingIndicator_firespeed.SetActive(false);
			spriteRank.gameObject.SetActive(false);
        } else{ 
			 
            propName.text = pd_unit.db.unit_name;
			// The unit count is shown as a raw number, while each stat's effective value goes
			// through getUnitLevelReadable for display.
			lblunitCnt.text = pd_unit.UnitCountEffective.ToString();
            imgPropThumb.spriteName = string.Format("u_{0}_shop", db.unit_id); 
			lblAttackPower.text = pd_unit.getUnitLevelReadable( pd_unit.aAttackPowerEffective ) ;
			lblMovingSpeed.text = pd_unit.getUnitLevelReadable(pd_unit.aMovingSpeedEffective) ;
			lblDefense.text = pd_unit.getUnitLevelReadable(pd_unit.aDefenseEffective) ;
			lblAttackRange.text = pd_unit.getUnitLevelReadable(pd_unit.aAttackRangeEffective) ;
			lblFireSpeed.text = pd_unit.getUnitLevelReadable( pd_unit.aFireSpeedEffective) ;
			upgradingIndicator_unitCount.SetActive(pd_unit.counter_unit_count.isUpgradeInProgress() );
            upgradingIndicator_attackpower.SetActive(pd_unit.counter_attack_power.isUpgradeInProgress());
            upgradingIndicator_movingspeed.SetActive(pd_unit.counter_moving_speed.isUpgradeInProgress());
			upgradingIndicator_defense.SetActive(pd_unit.counter_defense.isUpgradeInProgress());
            upgradingIndicator_attack_range.SetActive(pd_unit.counter_attack_range.isUpgradeInProgress());
            upgradingIndicator_firespeed.SetActive(pd_unit.counter_fire_speed.isUpgradeInProgress());
			spriteRank.gameObject.SetActive(true);
			// The rank icon is chosen from the unit id and the overall level, which the cast
			// truncates, e.g. 3.7 becomes rank index 3.
			OS_UnitRankManager.instance.setRankIcon(spriteRank, OS_UnitRankManager.instance.getRankIcon(pd_unit.unit_id, (int)OS_GameUtil.getOverallLevel(pd_unit.unit_level)));
        }
		
		// Category labels are written on every draw, whether or not a player copy exists, using
		// the enum member names as keys.
		lblCatUnitCnt.text	 	= OS_GameUtil.getUpgradeCategoryName( db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock.ToString() );
		lblCatAttackPower.text	= OS_GameUtil.getUpgradeCategoryName( db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power.ToString() );
		lblCatMovingSpeed.text	= OS_GameUtil.getUpgradeCategoryName( db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed.ToString() );
		lblCatDefense.text 		= OS_GameUtil.getUpgradeCategoryName( db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense.ToString() );
		lblCatAttackRange.text	= OS_GameUtil.getUpgradeCategoryName( db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range.ToString() );
		lblCatFireSpeed.text	= OS_GameUtil.getUpgradeCategoryName( db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed.ToString() );
		
    }
	//     Start---------------- Cell Selected -------------------- 
    public void OnCellSelected() {
        // deselect other cells. 
        foreach (var cell in transform.parent.GetComponentsInChildren<OSUI_TeamMemberChangeUnitsCell>()) {
            // The default GetComponentsInChildren also returns this cell and skips inactive
            // siblings, so this cell is deselected here and then reselected just below.
            cell.doDeselectCell();
        }

        // select myself.
        uiSelected.SetToggle(true);
            

        if (OnUnitCellSelected != null) {
            OnUnitCellSelected(db.unit_id);
        } 
    }

    public void doDeselectCell() {
        uiSelected.SetToggle(false); 
    } 
    //     End---------------- Cell Selected --------------------
}
