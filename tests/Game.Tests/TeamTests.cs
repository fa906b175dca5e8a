/*
 * Exercises the home screen's team UI against a local GameServer.Server, after Round.Home, and
 * checks both client state and the server's record for guest-0042. Cells are found by GameObject
 * name, and changes are made by direct calls, SendMessage or Host.Parse presses. Cell and Selected
 * read the scene, and TeamGrid flattens the VS team table into strings. Several tests first
 * replace the guest record to set coins or slot counts.
 */
using System.Collections.Generic;
using System.Linq;
using DorroRix;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TeamTests
{
	/// <summary>
	/// GameObject.Find returns null for an unknown name, so a missing cell fails here with a null
	/// reference rather than an assertion.
	/// </summary>
	static T Cell<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool Selected(UIMCS_TogglablePanel panel)
	{
		// Only the first widget's alpha is read; a value above 0 counts as selected.
		return panel.widgets[0].alpha > 0;
	}

	[Fact]
	public void ChoosingACommanderOrATeamSendsItAndTheListsRedraw()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Home();
			var runner = Cell<OSUI_TeamMemberListCommanderCell>("commander 1");
			var guardian = Cell<OSUI_TeamMemberListCommanderCell>("commander 2");
			Assert.Equal(("Runner", "Guardian"), (runner.propName.text, guardian.propName.text));
			Assert.True(Selected(runner.uiSelected));
			// SendMessage calls the handler by name, as a tap would. The test then waits for the
			// selection to swap and for the server to record commander "2".
			guardian.SendMessage("onSelectTeamMemberCommander");
			GameRun.Until(() => Selected(guardian.uiSelected) && !Selected(runner.uiSelected));
			Assert.Equal("2", server.players["guest-0042"].primaryCommander);

			var team2 = Cell<OSUI_TeamMemberListTeamCell>("team t2");
			team2.SendMessage("onSelectTeamMemberNewActiveTeam");
			GameRun.Until(() => OS_PlayerData.instance.mission_team.active_team_id == "t2");
			Assert.Equal("t2", server.players["guest-0042"].activeTeam);
			Assert.False(Selected(Cell<OSUI_TeamMemberListTeamCell>("team t1").uiSelected));
		}
	}

	[Fact]
	public void SelectingACellDeselectsItsSiblingsOfTheSameKind()
	{
		using (GameRun.Server())
		{
			Round.Home();
			// This is called directly with no wait, so deselecting siblings must happen within the
			// same call.
			Cell<OSUI_TeamMemberListTeamCell>("team t2").OnCellSelected();
			Assert.False(Selected(Cell<OSUI_TeamMemberListTeamCell>("team t1").uiSelected));
			Cell<OSUI_TeamMemberChangeUnitsCell>("unit u01").OnCellSelected();
			Cell<OSUI_TeamMemberChangeUnitsCell>("unit u02").OnCellSelected();
			Assert.False(Selected(Cell<OSUI_TeamMemberChangeUnitsCell>("unit u01").uiSelected));
		}
	}

	[Fact]
	public void ALockedUnitIsUnlockedForItsPrice()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", isGuest = true, coins = 200 };
			Round.Home();
			Cell<OSUI_TeamMemberChangeUnitsCell>("unit u02").OnCellSelected();
			var detail = Object.FindObjectOfType<OS_UI_UnitSelectedInfoPanel>();
			// One frame lets the detail panel show the selected unit before pnlLocked is read.
			EngineHost.Step();
			Assert.True(detail.pnlLocked.activeSelf);
			Assert.Equal("Commander level 3", detail.GetComponentInChildren<BRANELORUnitUpgradeCellUnlock>().lblUnlockCondition.text);
			detail.GetComponentInChildren<BRANELORUnitUpgradeCellUnlock>().OnClickUnlock();
			GameRun.Until(() => GameRun.Box() != null && GameRun.Box().lblTitle.text == "Not enough");
			Assert.True(detail.pnlLocked.activeSelf);
			// The price is 300: 200 coins is refused, and once both the server and client copies
			// are raised to 300, the unlock leaves 0.
			server.players["guest-0042"].coins = 300;
			GameProgressManager.GetInstance().User["coins"] = "300";
			detail.GetComponentInChildren<BRANELORUnitUpgradeCellUnlock>().OnClickUnlock();
			GameRun.Until(() => !detail.pnlLocked.activeSelf);
			Assert.Equal(0, server.players["guest-0042"].coins);
			Assert.True(Cell<OSUI_TeamMemberChangeUnitsCell>("unit u02").uiUnlocked.activeSelf);
		}
	}

	static string[] TeamGrid()
	{
		// Each cell becomes "+" for the add-slot cell, otherwise its memberId, or "-" when that is
		// null.
		return Object.FindObjectOfType<UIMCS_VSTeamTable>().GetComponentsInChildren<UIMCS_CellTemVS>()
			.Select(c => c.pnlAddSlot.activeSelf ? "+" : c.memberId ?? "-").ToArray();
	}

	[Fact]
	public void ATeamSlotTheServerRefusesTellsThePlayerWhy()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			// With 50 coins and a 100-coin slot, the refusal message shows and teamSlots stays 4.
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", isGuest = true, coins = 50 };
			Round.Home();
			Host.Parse("--press", "onClickAddTeamSlot");
			Host.Parse("--press", "onClickBtnPositive");
			GameRun.Until(() => Object.FindObjectsOfType<UIMCSMessageBox>().Any(b => b.lblBody != null && b.lblBody.text == "A team slot costs 100 coins."));
			Assert.Equal(4, server.players["guest-0042"].teamSlots);
		}
	}

	[Fact]
	public void TheVSTeamGridIsPaddedToTheSlotsWithAnAddSlotCellUntilFull()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", isGuest = true, teamSlots = 5 };
			Round.Home();
			// teamSlots 5 gives 6 cells: one "+", then five slots, with "1" and "u01" filled and
			// three empty.
			GameRun.Until(() => TeamGrid().Length == 6);
			Assert.Equal(new[] { "+", "1", "u01", "-", "-", "-" }, TeamGrid());
			// A player data update and a team change in one frame draw the grid once.
			var panel = Object.FindObjectOfType<MCSVSBattlePanelController>();
			panel.SendMessage("HandleOnPlayerDataUpdated");
			panel.SendMessage("HandleOnTeamChanged");
			EngineHost.Run(1f);
			Assert.Equal(new[] { "+", "1", "u01", "-", "-", "-" }, TeamGrid());
			// The saved team lists the five slots comma-separated, with empty ones as empty
			// strings.
			GameRun.Until(() => SecuredPlayerPrefs.GetString("DF_VS_TEAM") == "1,u01,,,");
			// At 8 slots the grid is full, so no "+" cell is added and team t2's commander "2"
			// leads.
			server.players["guest-0042"].teamSlots = 8;
			Cell<OSUI_TeamMemberListTeamCell>("team t2").SendMessage("onSelectTeamMemberNewActiveTeam");
			GameRun.Until(() => TeamGrid().Length == 8 && TeamGrid()[0] == "2");
			Assert.Equal(new[] { "2", "u01", "-", "-", "-", "-", "-", "-" }, TeamGrid());
		}
	}

	[Fact]
	public void TheVSSetUpListsTheStockAndStartsAVSRoundAgainstAnotherPlayer()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["g-bob"] = new GameServer.Player { uid = "g-bob", nickname = "Bob", bestScore = 50 };
			Round.Home();
			var stock = Object.FindObjectOfType<UIMCS_VSTeamSockTable>();
			GameRun.Until(() => stock.cells.Count == 4);
			Assert.Equal(new[] { "Runner", "Guardian", "Scout", "Archer" }, stock.cells.Select(c => c.lblName.text));
			// Index 3 is Archer, the one locked entry.
			Assert.True(stock.cells[3].uiLocked.activeSelf);
			var opponent = Object.FindObjectOfType<OS_VSOpponentPanel>();
			Host.Parse("--press", "onGameStart");
			GameRun.Until(() => Application.loadedLevelName == "game_scene");
			Assert.True(OS_TeamManager.instance.isVSMode);
			Assert.Equal(("g-bob", "Bob"), (opponent.opponentUid, opponent.lblName.text));
			Assert.NotNull(OS_LevelResourceManager.instance.activeLevelInfo);
			// The VS flag lives on a shared manager instance, so it is turned off before the
			// server is disposed.
			OS_TeamManager.instance.isVSMode = false;
		}
	}

	[Fact]
	public void EquippingNoneTakesOffTheLongRushAndTheLongRushTheShortOne()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Home();
			var vs = Object.FindObjectOfType<MCSVSBattlePanelController>();
			GameProgressManager progress = GameProgressManager.GetInstance();
			// Each coSelectItem runs as a coroutine on the panel, so the test waits on
			// isItemEquipped rather than on the call.
			vs.StartCoroutine(vs.coSelectItem(EquipTag.ITEM_TAG.sonicrush_1km, true, true));
			GameRun.Until(() => progress.isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km));
			vs.StartCoroutine(vs.coSelectItem(EquipTag.ITEM_TAG.sonicrush_2km, true, true));
			GameRun.Until(() => progress.isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km) && !progress.isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km));
			vs.StartCoroutine(vs.coSelectItem(EquipTag.ITEM_TAG.none, true, true));
			GameRun.Until(() => progress.isItemEquipped(EquipTag.ITEM_TAG.none) && !progress.isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km));
			// The server's equipped values, read in the order none, 2km, 1km, must be 1, 0 and 0.
			Assert.Equal("1 0 0", string.Join(" ", new[] { "none", "sonicrush_2km", "sonicrush_1km" }.Select(t => server.players["guest-0042"].equipped["equip_" + t])));
		}
	}

	[Fact]
	public void AnAreaTabUnlocksOnceTheAreaBeforeItHasAScore()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Home();
			Assert.True(Cell<UI_BattelAreaTab>("area 1").lockIcon.gameObject.activeSelf);
			Assert.Equal("Desert", Cell<UI_BattelAreaTab>("area 1").GetComponentInChildren<UILabel>().text);
			server.players["guest-0042"].bestScore = 10;
			// After bestScore is raised to 10, a click with reward_value 0 is sent. The test then
			// waits for area 1 to unlock, with area 0 staying unlocked.
			BRANELORServerUtil.instance.sendClick(null, null, "click_code", "test", "click_id", "1", "reward_type", "coins", "reward_value", 0);
			GameRun.Until(() => !Cell<UI_BattelAreaTab>("area 1").lockIcon.gameObject.activeSelf);
			Assert.False(Cell<UI_BattelAreaTab>("area 0").lockIcon.gameObject.activeSelf);
		}
	}
}
