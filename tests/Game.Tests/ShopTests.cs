using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class ShopTests
{
	static GameServer.Player Me(GameServer.Server server)
	{
		return server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", isGuest = true };
	}

	[Fact]
	public void GoldBarTilesShowTheItemTableAndOnlyAPaidPurchaseIsCredited()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Home();
			GoldBarShopControl tile = Object.FindObjectsOfType<GoldBarShopControl>().Single(t => t.product_index == 3);
			Assert.Equal(new[] { "$9.99", "+120" }, new[] { tile.lblPrice[0].text, tile.lblQty[0].text });
			// Without payment the buy shows the purchase box and credits nothing.
			tile.SendMessage("onBuyGoldbar");
			GameRun.Until(() => GameRun.Box().lblTitle.text == "Purchase");
			Assert.Equal(0, server.players["guest-0042"].goldbar);
			try
			{
				// The static paid flag is reset in finally so later tests buy without payment
				// again.
				AndroidInAppPurchaseManager.paid = true;
				tile.SendMessage("onBuyGoldbar");
				GameRun.Until(() => GameProgressManager.GetInstance().User.getString("goldbar") == "120");
				Assert.Equal(120, server.players["guest-0042"].goldbar);
			}
			finally { AndroidInAppPurchaseManager.paid = false; }
		}
	}

	[Fact]
	public void TheFreeGiftCountsDownFromTheServersTimeAndOpensWhenItEnds()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Me(server).nextFreeGift = DateTime.UtcNow.AddSeconds(3);
			Round.Home();
			var gift = Object.FindObjectOfType<Lanlara.AnimalGaga.FreeGiftPanelControl>();
			Assert.False(gift.widgetFreeGiftAvailable.gameObject.activeSelf);
			// A gift 3 seconds off shows seconds and is not yet available; the wait allows up to
			// 600 seconds.
			Assert.Matches(@"^0:0[0-3]sec remaining$", gift.timeRemaing.text);
			GameRun.Until(() => gift.widgetFreeGiftAvailable.gameObject.activeSelf, 600f);
			Assert.Equal("", gift.timeRemaing.text);
		}
	}

	[Fact]
	public void CountdownsShowHoursOnlyWhenAnHourOrMoreRemains()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Me(server).nextFreeGift = DateTime.UtcNow.AddMinutes(90);
			JsonNode level = JsonNode.Parse(server.levelText);
			string end = DateTime.UtcNow.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");
			// A shop event ending in 30 minutes; the edited level goes back through signedLevel
			// before it is served.
			level["level"]["spot_events"] = new JsonArray(new JsonObject { ["key"] = "shop_extra_bill", ["value"] = "1", ["title"] = "Extra", ["start"] = "2020-01-01 00:00:00", ["end"] = end });
			server.levelText = server.signedLevel(level.ToJsonString());
			Round.Home();
			EngineHost.Run(1.5f);
			// 90 minutes shows as hours and minutes, 1:29 or 1:30; the 30-minute event shows
			// minutes and seconds and raises tile 3 from +120 to +140.
			Assert.Matches(@"^1:(29|30)min\. remaining$", Object.FindObjectOfType<Lanlara.AnimalGaga.FreeGiftPanelControl>().timeRemaing.text);
			GoldBarShopControl tile = Object.FindObjectsOfType<GoldBarShopControl>().Single(t => t.product_index == 3);
			Assert.Equal("+140", tile.lblEventBillQty.text);
			Assert.Matches(@"^Event ends in (29:[0-5]\d|30:00)$", tile.lblRemaining.text);
			UI_DS_stamp next = Object.FindObjectsOfType<UI_DS_stamp>().Single(s => s.day == 2);
			Assert.Matches(@"^\d\d:\d\d:\d\d$", next.timeRemaining.text);
		}
	}

	[Fact]
	public void TheDailyStampMarksTheDaysTheLoginCounts()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			GameServer.Player me = Me(server);
			// Two days in a row up to yesterday, and today's login makes 3: days 1 to 3 are
			// stamped and day 4 is next.
			me.loginContinued = 2;
			me.lastLoginDay = DateTime.UtcNow.Date.AddDays(-1);
			Round.Home();
			GameRun.Until(() => Object.FindObjectsOfType<UI_DS_stamp>().Length == 15);
			EngineHost.Step();
			UI_DS_stamp[] stamps = Object.FindObjectsOfType<UI_DS_stamp>().OrderBy(s => s.day).ToArray();
			Assert.Equal(new[] { 1, 2, 3 }, stamps.Where(s => s.panelFinish.gameObject.activeSelf).Select(s => s.day));
			Assert.Equal(new[] { 4 }, stamps.Where(s => s.panelNextDay.gameObject.activeSelf).Select(s => s.day));
			// Sorted by day from 1, index 3 is day 4.
			Assert.Equal("2 tickets", stamps[3].lblPresent.text);
		}
	}

	[Fact]
	public void ThePrizeWheelStopsOnThePrizeItDrewAndNamesIt()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Home();
			var box = Object.FindObjectOfType<UIMCSSpinBox>();
			// Sum of everything the player holds, so a prize of any type shows as a rise.
			Func<int> held = () => { GameServer.Player p = server.players["guest-0042"]; return p.coins + p.tickets + p.goldbar + p.items.Values.Sum(); };
			int before = held();
			Host.Parse("--press", "onClickSpin");
			GameRun.Until(() => box.prize > 0 && box.btnSpin.activeSelf);
			// The server drew the prize and paid it.
			Assert.Equal(before + int.Parse(JsonNode.Parse(server.levelText)["level"]["spin_prizes"][box.prize - 1]["reward_value"].GetValue<string>()), held());
			Assert.Equal(TextManager.GetText("SPIN_PRIZE_NM_0" + box.prize), box.wheels[2].itemNm.text);
			// All wheels stop showing the same cell.
			Assert.Single(box.wheels.Select(w => w.cellBottom.spriteName).Distinct());
		}
	}
}
