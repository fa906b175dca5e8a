// The host's smaller scene parts: the helpers each scene file carries (effects, platform and
// language switches, the home's player props, the mail count) and the test scene of the effects.
using System.Collections.Generic;
using Lanlara;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>game_scene's effects, background and round helpers.</summary>
	static void SceneHelpers(Transform ui, Transform cam, Transform ball)
	{
		// The radar is given the main camera's transform as its camera container.
		Add<RadarController>("radar", null).cameraContainer = cam;
		Node("shield", ball, typeof(UISprite), typeof(ShieldController));
		Node("rain", null, typeof(EffectRain));
		// ShadowGen is added to the ball itself, not to a child.
		ball.gameObject.AddComponent<ShadowGen>().shadowScale = 1f;
		Node("score float", null, typeof(Cifra));
		var sky = Add<BackGroundControl>("sky", null);
		// The sky's MeshRenderer is added to its own object and then assigned to it.
		sky.sky = sky.gameObject.AddComponent<MeshRenderer>();
		Node("ground sprite", null, typeof(SpriteRenderer), typeof(RepeatSpriteBoundary));
		Node("flash", null, typeof(SpriteRenderer), typeof(Lanlara.Util.SpriteEffect));
		var background = Add<Lanlara.AnimalGaga.ScrollBackground>("background", null);
		// FindObjectOfType returns null if no ToyEngine exists yet, so this depends on Game having
		// created the toy before calling here.
		background.engine = Object.FindObjectOfType<ToyEngine>();
		background.bgInfos = new Dictionary<string, Lanlara.AnimalGaga.BGInfo>();
		var prop = Add<PropLifeTimeControl>("prop", null);
		prop.lifeTime = 3f;
		prop.rendererObj = prop.gameObject.AddComponent<MeshRenderer>();
		// The character manager and spawn manager start with empty lists; nothing is filled in
		// here.
		Add<Lanlara.AnimalGaga.PlayerCharacterManager>("characters", null).dbs = new List<Lanlara.AnimalGaga.PlayerCharacterDB>();
		Add<Lanlara.AnimalGaga.SpawnManager>("spawn", null).animalPrefabInfos = new List<Lanlara.AnimalGaga.AnimalPrefabInfo>();
		// Tutorial later finds this node by its name, "mail count", and destroys it.
		var mail = Add<MessageCountControl>("mail count", ui);
		mail.lblCount = Label("count", mail.transform);
		mail.panelShowNewMessageOnly = Panel("new mail", mail.transform);
		Add<SomeOtherValues>("values", null);
	}

	/// <summary>The home's player props, switches by platform, language and server, and popups.</summary>
	static void HomeHelpers(Transform contents, RankingPanelController ranking)
	{
		Transform props = Node("player props", contents).transform;
		Add<BRANELOR_HomePlayerProp_Ball>("ball", props).materials = new Material[0];
		Add<BRANELOR_HomePlayerProp_Char>("character", props);
		Add<BRANELOR_HomePlayerProp_Stick>("stick", props);
		var parade = Add<BRANELOR_CharactersAnimationPanel>("parade", props);
		// The parade animates two child transforms. The delay is 0.5, the destroy time 3, and the
		// amount 1 along "y".
		parade.characters = new[] { Node("runner", parade.transform).transform, Node("guardian", parade.transform).transform };
		parade.delay = 0.5f;
		parade.destroy = 3f;
		parade.direction = "y";
		parade.amount = 1f;
		parade.autoPlay = true;
		Node("props grid", props, typeof(UIGrid), typeof(BRANELOR_UIGrid_ForceRefresh));
		GameObject later = Node("shown on start", contents);
		// The object is deactivated and then put in the starter's list.
		later.SetActive(false);
		Add<ActiveGameObjectOnStartUp>("starter", contents).gameObjects = new List<GameObject> { later };
		Add<ActiveSelectiveLanguage>("korean only", contents).activeLang = TextManager.LANG.ko_KR;
		Add<ActiveSelectiveNativePlatform>("ios sign-in", contents).os = ActiveSelectiveNativePlatform.OS.ios;
		Add<IOSonlyActive>("ios only", contents);
		Add<ShowOnlyDEVmode>("dev only", contents);
		Add<ShowPlatformOnly>("android only", contents).activePlatform = "android";
		Add<MCSUIUpdatable>("updatable", contents);
		Add<DemoPlaySound_NGUI>("button sounds", contents);
		// ranking.pnlYourInfo must already be built, which is why Home calls this after Ranking.
		// The buy button is created under that panel.
		Wire(ranking.pnlYourInfo.gameObject.AddComponent<RankingYourInfo>()).btnBuyMe = Add<UIImageButton>("btn buy me", ranking.pnlYourInfo.transform);
		var popup = Add<UIMCSpopupNextPlane>("next plane popup", contents);
		popup.box = Node("box", popup.transform);
		// The popup is built with its box child and then deactivated.
		popup.gameObject.SetActive(false);
	}

	/// <summary>The effects test scene (not in the game's build order).</summary>
	static void Test()
	{
		// The particle prefab's PoolableObject is made the test scene's poolable particle.
		Add<TestScene>("test", null).particlePoolable = EngineHost.Prefab(() => Node("particle", null, typeof(PoolableObject), typeof(CFX_Demo_RandomDirectionTranslate)));
		Add<TestTransformSpeed>("transform speed", null);
		Add<ActRotatorExample>("rotator", null);
	}
}
