// The host's shop part of the home scene: gold bar tiles, instructors, shop items, pets, the free
// gift and the prize wheel, as the scene file wires them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Shared by all three parts of Scenes: a node named name holding only T, returned as that
	/// component so callers can wire it at once.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Node(name, parent, typeof(T)).GetComponent<T>();
	}

	static UISprite[] PriceIcons(Transform parent)
	{
		// Three fresh sprites in the fixed order coin, ticket, goldbar; each call makes new nodes,
		// so every price control owns its own set.
		return new[] { Add<UISprite>("coin icon", parent), Add<UISprite>("ticket icon", parent), Add<UISprite>("goldbar icon", parent) };
	}

	static void GoldBarTile(Transform parent, int product)
	{
		// Shop's loop names these "goldbar 1" to "goldbar 6"; product also becomes product_index.
		var tile = Add<GoldBarShopControl>("goldbar " + product, parent);
		tile.product_index = product;
		tile.lblQty = new[] { Label("qty", tile.transform) };
		tile.lblPrice = new[] { Label("price", tile.transform) };
		// An empty array rather than null, so the tile has no event quantity labels.
		tile.lblEventQty = new UILabel[0];
		tile.ribbon = Add<UISprite>("ribbon", tile.transform);
		tile.goldbarImg = Add<UISprite>("image", tile.transform);
		// A .NET composite format printing its argument at least two digits wide: 3 gives
		// "goldbar_03", 12 gives "goldbar_12".
		tile.goldbarImgFormatString = "goldbar_{0:00}";
		// The event bill starts inactive, and the two labels below are its children, so they stay
		// hidden with it.
		tile.pnlEventBill = Panel("event bill", tile.transform, false).gameObject;
		tile.lblRemaining = Label("remaining", tile.pnlEventBill.transform);
		tile.lblEventBillQty = Label("event qty", tile.pnlEventBill.transform);
		Button("btn buy", tile.transform, tile.gameObject, "onBuyGoldbar", "Buy");
	}

	static void Instructors(Transform parent)
	{
		var shop = Add<InstructorShopControl>("instructors", parent);
		shop.lblQty = new[] { Label("qty", shop.transform) };
		// Both panels start active; the price button and the add button go under pnlNoMaxOnly, so
		// turning that panel off hides both.
		shop.pnlNoMaxOnly = Panel("can buy", shop.transform).gameObject;
		shop.pnlMaxOnly = Panel("full", shop.transform).gameObject;
		shop.btnBuy = Add<UIMCS_TimedUpgradePriceBtn>("btn buy", shop.pnlNoMaxOnly.transform);
		shop.btnBuy.lblPrice = Label("price", shop.btnBuy.transform);
		shop.btnBuy.priceTypeIcons = PriceIcons(shop.btnBuy.transform);
		shop.slider = Add<OS_UI_UpgradeSlider>("gauge", shop.transform);
		shop.slider.barCurrent = Add<UIProgressBar>("owned", shop.slider.transform);
		shop.slider.barNext = Add<UIProgressBar>("next", shop.slider.transform);
		shop.slider.lblCount = Label("count", shop.slider.transform);
		Button("btn buy instructor", shop.pnlNoMaxOnly.transform, shop.gameObject, "onBuyInstructor", "Add instructor");
	}

	static void ShopItem(Transform parent, EquipTag.ITEM_TAG tag, int index)
	{
		GameObject item = Node(tag.ToString(), parent);
		var equipped = item.AddComponent<ShopItemPanelCheckBox>();
		equipped.itemId = tag;
		equipped.checkbox = Add<UICheckbox>("equipped", item.transform);
		var stock = item.AddComponent<ShopItemQtyInStock>();
		stock.item_id = tag;
		stock.lblQty = Label("in stock", item.transform);
		var panelPrice = Add<UIDragPanelContents>("price", item.transform);
		UILabel amount = Label("amount", panelPrice.transform);
		// Index 0 gets a plain price tag; any other index gets the stock-item price and three
		// level-up components. Shop passes 0 for sonicrush_1km and 1 for sonicrush_2km, so each
		// branch is built once.
		if (index == 0)
		{
			var price = item.AddComponent<ShopItemPriceTag>();
			price.index = index;
			price.panelPrice = panelPrice;
			price.lblPrice = amount;
			price.priceTypeIcons = PriceIcons(panelPrice.transform);
		}
		else
		{
			var price = item.AddComponent<ShopItemPanelStockItem>();
			price.item_index = index;
			price.panelPrice = panelPrice;
			price.lblPrice = amount;
			price.priceTypeIcons = PriceIcons(panelPrice.transform);
			item.AddComponent<ShopItemLevelup>().nextLevelToBuy = Label("next level", item.transform);
			item.AddComponent<ShopItemPanelLevelup>();
			item.AddComponent<StatUpgradeBuyItem>();
		}
	}

	static void Pets(Transform parent, ShopTabControl tabs)
	{
		var pets = Add<PetChangePanelController>("pets", parent);
		// The cell is built with no parent, so its tree stands alone as the prefab's root.
		pets.planeCell = EngineHost.Prefab(() =>
		{
			var cell = Add<CellPetChangeControl>("pet cell", null);
			cell.spritePet = Add<UISprite>("pet", cell.transform);
			cell.lblLevel = Label("level", cell.transform);
			cell.markActive = Node("active", cell.transform);
			return cell.gameObject;
		});
		pets.grid = Add<UIGrid>("grid", pets.transform);
		pets.draggable = pets.grid.gameObject.AddComponent<KKWidget.UIDraggablePageAddtion>();
		pets.uiLock = Add<UISprite>("lock", pets.transform);
		pets.uilblWeaponLevel = Label("weapon level", pets.transform);
		pets.uilblWeaponLevelTitle = Label("weapon level title", pets.transform, "Weapon");
		pets.planeFrame = Node("frame", pets.transform);
		// The same ShopTabControl that Shop made for the two tab checkboxes.
		pets.shopTab = tabs;
	}

	static void FreeGift(Transform parent)
	{
		var gift = Add<Lanlara.AnimalGaga.FreeGiftPanelControl>("free gift", parent);
		gift.timeRemaing = Label("time remaining", gift.transform);
		gift.lblFreeGiftBuyPrice = Label("price", gift.transform);
		gift.widgetFreeGiftAvailable = Add<UIWidget>("available", gift.transform);
		// The gift button is a child of the available widget, so it hides with it; the waiting
		// widget holds no button.
		Button("btn gift", gift.widgetFreeGiftAvailable.transform, gift.gameObject, "onClickGift", "Free gift");
		gift.widgetFreeGiftUnavailable = Add<UIWidget>("waiting", gift.transform);
	}

	static void PrizeWheel(Transform parent)
	{
		var box = Add<UIMCSSpinBox>("prize wheel", parent);
		UILabel prize = Label("prize", box.transform);
		box.wheels = new SpinWheelControl[3];
		// Built from the last reel down, so each reel's successor already exists when nextWheel is
		// set: i = 2 gets null, i = 1 gets reel 2, i = 0 gets reel 1, chaining reel 0 to 1 to 2.
		for (int i = box.wheels.Length - 1; i >= 0; i--)
		{
			var wheel = box.wheels[i] = Add<SpinWheelControl>("reel " + i, box.transform);
			wheel.cellHeight = 100;
			wheel.iconWidth = 80;
			wheel.cellTop = Add<UISprite>("top", wheel.transform);
			wheel.cellBottom = Add<UISprite>("bottom", wheel.transform);
			// Only reel 0 plays sound; all three share the box, a 0.5 stop time and one prize
			// label.
			wheel.hasSound = i == 0;
			wheel.nextWheel = i + 1 < box.wheels.Length ? box.wheels[i + 1] : null;
			wheel.spinBox = box;
			wheel.stopTime = 0.5f;
			wheel.itemNm = prize;
		}
		box.btnSpin = Button("btn spin", box.transform, box.gameObject, "onClickSpin", "Spin");
	}

	static void Shop(Transform parent)
	{
		UIPanel shop = Panel("shop", parent);
		var tabs = Add<ShopTabControl>("tabs", shop.transform);
		tabs.tabs = new[] { Add<UIMCSCheckbox>("tab goldbar", tabs.transform), Add<UIMCSCheckbox>("tab items", tabs.transform) };
		tabs.ribbons = new EventRibbon[0];
		for (int product = 1; product <= 6; product++) GoldBarTile(shop.transform, product);
		Instructors(shop.transform);
		ShopItem(shop.transform, EquipTag.ITEM_TAG.sonicrush_1km, 0);
		ShopItem(shop.transform, EquipTag.ITEM_TAG.sonicrush_2km, 1);
		Pets(shop.transform, tabs);
		// The free gift and prize wheel go under parent, beside the shop panel rather than inside
		// it, so they do not hide with it.
		FreeGift(parent);
		PrizeWheel(parent);
	}
}
