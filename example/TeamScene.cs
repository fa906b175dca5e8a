// The host's team and battle parts: in the home scene the commander, mission team and unit lists,
// the unit detail, the battle area tabs and the VS set-up; in game_scene the battle HUD (skill bar,
// control toggles, auto battle, stage name, milestone, tutorial skip), as the scene files wire them.
using System;
using System.Linq;
using System.Reflection;
using DorroRix;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The widget types Wire gives nodes to; apart from GameObject and UIMCS_TogglablePanel, fields
	/// of other types are left alone.
	/// </summary>
	static readonly Type[] widgetTypes = { typeof(UILabel), typeof(UISprite), typeof(UISlider), typeof(UIWidget), typeof(UITexture), typeof(UIPanel), typeof(UIToggle), typeof(UIDragPanelContents) };

	/// <summary>
	/// Gives each widget field of the component that the builder has not set its own node under it,
	/// named as the field, as the scene file's nodes are (arrays get three).
	/// </summary>
	static T Wire<T>(T c) where T : Component
	{
		// Reads typeof(T)'s public instance fields, so fields declared only on a more derived
		// runtime type are not seen.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Unity's overloaded != treats a destroyed object as null, so a field holding a
			// destroyed object is filled again; a live reference is kept.
			if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			Func<int, object> node;
			// Array elements are named by field name, a space and the index: a field icons gives
			// "icons 0", "icons 1", "icons 2".
			Func<int, string> name = i => f.FieldType.IsArray ? f.Name + " " + i : f.Name;
			if (type == typeof(GameObject)) node = i => Node(name(i), c.transform);
			else if (type == typeof(UIMCS_TogglablePanel)) node = i => Node("sprite", Node(f.Name, c.transform, typeof(UIMCS_TogglablePanel)).transform, typeof(UISprite)).transform.parent.GetComponent<UIMCS_TogglablePanel>();
			else if (widgetTypes.Contains(type)) node = i => Node(name(i), c.transform, type).GetComponent(type);
			else continue;
			if (!f.FieldType.IsArray) { f.SetValue(c, node(0)); continue; }
			// Array.CreateInstance makes an array of the element type itself; an object[] could
			// not be assigned to a field typed as, say, UISprite[].
			Array items = Array.CreateInstance(type, 3);
			for (int i = 0; i < 3; i++) items.SetValue(node(i), i);
			f.SetValue(c, items);
		}
		return c;
	}

	/// <summary>A list of the team set-up with its grid and the cell prefab it fills in.</summary>
	static void TeamList(Transform parent, string name, UIPanelTeamList.LIST list, Func<GameObject> cell)
	{
		var panel = Add<UIPanelTeamList>(name, parent);
		panel.list = list;
		// The UIGrid goes on the list panel's own node, not on a child.
		panel.grid = panel.gameObject.AddComponent<UIGrid>();
		panel.cellPrefab = EngineHost.Prefab(cell);
	}

	/// <summary>A list cell: the component's widgets and a select button sending handler to it.</summary>
	static GameObject Cell<T>(string handler) where T : Component
	{
		// The cell has no parent, is wired first, and its select button sends handler to the
		// cell's own node.
		T cell = Wire(Add<T>("cell", null));
		Button("btn select", cell.transform, cell.gameObject, handler, "Select");
		return cell.gameObject;
	}

	static void Team(Transform parent)
	{
		Transform team = Panel("team", parent).transform;
		// The three cell lists differ only in cell type and select handler.
		TeamList(team, "commanders", UIPanelTeamList.LIST.commanders, () => Cell<OSUI_TeamMemberListCommanderCell>("onSelectTeamMemberCommander"));
		TeamList(team, "teams", UIPanelTeamList.LIST.teams, () => Cell<OSUI_TeamMemberListTeamCell>("onSelectTeamMemberNewActiveTeam"));
		Wire(Add<UIPanelTeamMissionUnits>("active team units", team));
		TeamList(team, "units", UIPanelTeamList.LIST.units, () => Cell<OSUI_TeamMemberChangeUnitsCell>("OnCellSelected"));
		var detail = Wire(Add<OS_UI_UnitSelectedInfoPanel>("unit detail", team));
		// Reads detail.pnlLocked right after Wire, so it relies on Wire having given that field a
		// node; the unlock part then shows and hides with the locked panel.
		var unlock = Wire(Add<BRANELORUnitUpgradeCellUnlock>("unlock", detail.pnlLocked.transform));
		// Two values joined by one space: formatting 5 and "x" gives "5 x".
		unlock.fmtUnlockCondition = "{0} {1}";
		unlock.btnUnlock = Wire(Add<UIMCS_TimedUpgradePriceBtn>("btn unlock", unlock.transform));
		// Set after Wire, so the coin, ticket and goldbar sprites are what the button keeps.
		unlock.btnUnlock.priceTypeIcons = PriceIcons(unlock.btnUnlock.transform);
		Button("btn buy", unlock.btnUnlock.transform, unlock.gameObject, "OnClickUnlock", "Unlock");

		TeamList(team, "areas", UIPanelTeamList.LIST.areas, () =>
		{
			var tab = Node("area", null, typeof(UIToggle), typeof(UI_BattelAreaTab)).GetComponent<UI_BattelAreaTab>();
			// NGUI toggles sharing a nonzero group act as radio buttons, so one area tab is on at
			// a time; the control toggles use group 8, so the two sets never switch each other
			// off.
			tab.GetComponent<UIToggle>().group = 7;
			tab.lockIcon = Add<UISprite>("lock", tab.transform);
			Label("name", tab.transform);
			return tab.gameObject;
		});
		Wire(Add<ReputationLevelControl>("reputation", team));
		Versus(team);
	}

	static void Versus(Transform parent)
	{
		var vs = Node("vs battle", parent, typeof(UIMCSMessageBox), typeof(MCSVSBattlePanelController)).GetComponent<MCSVSBattlePanelController>();
		vs.gridTeam = Node("team grid", vs.transform, typeof(UITable), typeof(UIMCS_VSTeamTable)).GetComponent<UIMCS_VSTeamTable>();
		vs.gridTeam.autoToggle = Add<UIToggle>("auto", vs.transform);
		vs.gridTeam.savedTeam = new BRANELORPersistentString { DF_KEY = "DF_VS_TEAM" };
		vs.gridTeam.cellPrefab = EngineHost.Prefab(() => Wire(Add<UIMCS_CellTemVS>("team cell", null)).gameObject);
		// Relies on Wire having filled pnlAddSlot inside the cell prefab; the button sends
		// onClickAddTeamSlot to the VS controller, not to the cell.
		Button("btn add slot", vs.gridTeam.cellPrefab.GetComponent<UIMCS_CellTemVS>().pnlAddSlot.transform, vs.gameObject, "onClickAddTeamSlot", "Add slot");
		vs.gridStock = Node("stock grid", vs.transform, typeof(UITable), typeof(UIMCS_VSTeamSockTable)).GetComponent<UIMCS_VSTeamSockTable>();
		vs.gridStock.cellPrefab = EngineHost.Prefab(() => Wire(Add<UIMCS_CellTemStock>("stock cell", null)).gameObject);
		vs.opponentPanel = Wire(Add<OS_VSOpponentPanel>("opponent", vs.transform));
		Button("btn vs start", vs.transform, vs.gameObject, "onGameStart", "Start VS");
		Button("btn ranking", vs.transform, vs.gameObject, "onClickRanking", "Ranking");
	}

	/// <summary>The battle HUD of game_scene.</summary>
	static void BattleHud(Transform ui)
	{
		// The skill group, panel, manager and generator all share this one node.
		var skills = Node("skill bar", ui, typeof(UISkillGroup), typeof(UISkillPanel), typeof(OSSkillManager), typeof(SkillGenerator)).GetComponent<UISkillPanel>();
		skills.table = Node("slots", skills.transform, typeof(UITable), typeof(UI_CenterChildren)).GetComponent<UITable>();
		Node("slot", skills.table.transform);
		skills.panelBtns = Panel("buttons", skills.transform);
		skills.sPos = Node("spawn x", skills.transform).transform;
		skills.ePos = Node("spawn y", skills.transform).transform;
		skills.genTimeBase = 1f;
		skills.gentTimeRandomMax = 0.5f;
		// The same name KeptManagers registers in the SFX category.
		skills.sfxGenSkill = "fx_home_button_click";
		// Prefab returns a GameObject and GetComponent takes UISkillBtn off it, so the field holds
		// the component, not the node.
		skills.skillBtnPrefab = EngineHost.Prefab(() =>
		{
			var btn = Node("skill", null, typeof(UISkillBtn)).GetComponent<UISkillBtn>();
			btn.animChainActive = Node("chain active", btn.transform, typeof(UISprite), typeof(UISpriteAnimation)).GetComponent<UISpriteAnimation>();
			btn.animConsume = Node("consume", btn.transform, typeof(UISprite), typeof(UISpriteAnimation)).GetComponent<UISpriteAnimation>();
			btn.panelBtn = Panel("button", btn.transform);
			btn.spriteChain = Add<UISprite>("chain", btn.transform);
			btn.chainColors = new[] { Color.white, Color.yellow, Color.red };
			// UIButton is added to the node Button returns; no title is passed, so the skill
			// button has no caption.
			Button("btn skill", btn.panelBtn.transform, btn.gameObject, "OnClickSkill").AddComponent<UIButton>();
			return btn.gameObject;
		}).GetComponent<UISkillBtn>();

		Node("controls", ui, typeof(OS_ControlInput));
		// One toggle per INPUT_MODE value, named "control " plus the value's name, so a new enum
		// value adds a toggle.
		foreach (OS_ControlInput.INPUT_MODE mode in Enum.GetValues(typeof(OS_ControlInput.INPUT_MODE)))
		{
			var toggle = Node("control " + mode, ui, typeof(UIToggle), typeof(UIMCS_ControlToggle)).GetComponent<UIMCS_ControlToggle>();
			toggle.input_mode = mode;
			toggle.GetComponent<UIToggle>().group = 8;
			// Each toggle's change event calls OnToggle on its own UIMCS_ControlToggle by method
			// name, through NGUI's EventDelegate.
			toggle.GetComponent<UIToggle>().onChange.Add(new EventDelegate(toggle, "OnToggle"));
		}
		var auto = Add<UIAutoBattlePanel>("auto battle", ui);
		auto.autoBattleBtn = Node("btn auto", auto.transform, typeof(UIToggle), typeof(OS_AutoBattleBtn)).GetComponent<UIToggle>();

		var blind = Add<UIPanelBlind>("stage name", ui);
		blind.lblLevelName = Node("name", blind.transform, typeof(UILabel), typeof(TypewriterEffect)).GetComponent<UILabel>();
		var milestone = Wire(Add<MileStoneHUDControl>("milestone", ui));
		milestone.imgLoader = Node("photo", milestone.transform, typeof(UITexture), typeof(KKProfileImgLoader)).GetComponent<KKProfileImgLoader>();
		// The loader's texture is the UITexture on its own node, set by hand.
		milestone.imgLoader.texture = milestone.imgLoader.GetComponent<UITexture>();
		Node("skip tutorial", ui, typeof(Animator), typeof(UI_SkipTutorialCoach));
	}
}
