// The host's part, in place of the game's Unity scenes: builds each screen's objects with the game's own
// components and wires their public fields as a scene would. Every reference that a scene would hold and
// this file does not set gets a blank object of its type (a placeholder sprite, text, image, child object).
// Each builder returns its screen inactive; the caller activates it and drives frames with EngineStandIn.
using System;
using System.Collections.Generic;
using System.Reflection;
using EZObjectPools;
using Percent;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	public static GameManager GM;
	public static UIManager UM;

	public static T Make<T>(string name, Transform parent = null) where T : Component, new()
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	static GameObject Child(Component parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Fills each unset public reference of c with a blank one. Child objects start hidden, as the popups and
	/// effects that the scripts turn on; sprite arrays hold one sprite per spell type.
	/// </summary>
	public static T Fill<T>(T c) where T : Component
	{
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null) continue;
			var type = f.FieldType;
			if (type == typeof(GameObject)) f.SetValue(c, Hidden(Child(c, f.Name)));
			else if (type == typeof(Transform)) f.SetValue(c, Child(c, f.Name).transform);
			else if (type == typeof(Sprite) || type == typeof(AudioClip)) f.SetValue(c, Activator.CreateInstance(type));
			else if (type == typeof(Sprite[])) f.SetValue(c, Array.ConvertAll(new int[16], _ => new Sprite()));
			else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(c, Fill(Child(c, f.Name).AddComponent(type)));
		}
		return c;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static List<GameObject> Slots(Component parent, int n)
	{
		var list = new List<GameObject>();
		for (int i = 0; i < n; i++) list.Add(Fill(Child(parent, "card" + i).AddComponent<Spell>()).gameObject);
		return list;
	}

	static EZObjectPool Pool(string name, int n, Func<GameObject> make)
	{
		var pool = Make<EZObjectPool>(name);
		for (int i = 0; i < n; i++)
		{
			var go = make();
			go.SetActive(false);
			pool.ObjectList.Add(go);
		}
		pool.gameObject.SetActive(true);
		return pool;
	}

	/// <summary>The objects every screen needs: camera, GameManager, ad and leaderboard service, main screen.</summary>
	public static void Game()
	{
		var camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		GM = Make<GameManager>("GameManager");
		GM.SpellColor = new Color[16];
		for (int i = 0; i < 16; i++) GM.SpellColor[i] = new Color(i / 15f, 1 - i / 15f, 0.5f);
		Fill(GM).gameObject.SetActive(true);
		Make<ThirdpartyManager>("ThirdpartyManager").gameObject.SetActive(true);
		UM = Make<UIManager>("UIManager");
		UM.Cards = Slots(UM, 10);
		Fill(UM).gameObject.SetActive(true);
	}

	public static CircleManager Circle()
	{
		var cm = Make<CircleManager>("CircleManager");
		cm.UM = UM;
		cm.speed = 2.5f;
		cm.limit = 15;
		cm.color1 = Color.white;
		cm.color2 = new Color(1, 1, 0);
		cm.color3 = Color.red;
		cm.Circle = Child(cm, "Circle").transform;
		cm.pointerOrigin = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			cm.pointerOrigin[i] = Child(cm.Circle, "pointer" + i).transform;
			Child(cm.pointerOrigin[i], "ball0").transform.localPosition = new Vector3(3, 0, 0);
		}
		cm.SpellBG = new GameObject[6];
		for (int i = 0; i < 6; i++) cm.SpellBG[i] = Child(cm, "SpellBG" + i);
		cm.magicOrigin = new Magic[5];
		for (int i = 0; i < 5; i++) cm.magicOrigin[i] = Wind(cm.transform);
		return Fill(cm);
	}

	/// <summary>A Wind with six support systems, each growing its rate and size with the score.</summary>
	public static Wind Wind(Transform parent)
	{
		var wind = Make<Wind>("Wind", parent);
		wind.particleList = new ParticleSystem[6];
		for (int i = 0; i < 6; i++)
		{
			var rule = Child(wind, "support" + i).AddComponent<ParticleIncrease>();
			rule.ownParticleSystem = rule.gameObject.AddComponent<ParticleSystem>();
			rule.ownParticleIncreaseType = new[] { ParticleIncreaseType.eRateOverTime, ParticleIncreaseType.eStartSize, ParticleIncreaseType.eNone };
			rule.startValue = 2;
			rule.floatValue = new[] { 0.5f };
			rule.intValue = new int[0];
			wind.particleList[i] = rule.ownParticleSystem;
		}
		return wind;
	}

	public static BattleManager Battle()
	{
		var bm = Make<BattleManager>("BattleManager");
		bm.StageMon = new MonType[10];
		for (int i = 0; i < 10; i++) bm.StageMon[i] = new MonType { Big = i / 4, Middle = i / 2, Small = 2 };
		bm.dmgcolor = new[] { Color.red, new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 0), Color.white };
		bm.Cards = Slots(bm, 10);
		bm.isUsed = new bool[10];
		bm.MonPool = Pool("MonPool", 40, () => Monster(false).gameObject);
		bm.soulPool = Pool("soulPool", 40, () => new GameObject("soul"));
		bm.hudpool = Pool("hudpool", 40, () => { var go = new GameObject("hud"); go.AddComponent<Text>(); return go; });
		bm.magicPools = new EZObjectPool[5];
		for (int e = 0; e < 5; e++)
		{
			int element = e;
			bm.magicPools[e] = Pool("magicPool" + e, 5, () =>
			{
				var bolt = Make<Bolt>("bolt" + element);
				bolt.element = element;
				bolt.gameObject.AddComponent<Rigidbody2D>();
				bolt.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
				return bolt.gameObject;
			});
		}
		bm.lastboss = Monster(true).gameObject;
		return Fill(bm);
	}

	/// <summary>A monster as the pool's prefab makes it: woken once, as Unity's Instantiate does, then put away.</summary>
	static Monster Monster(bool lastBoss)
	{
		var mon = Fill(Make<Monster>(lastBoss ? "lastboss" : "monster"));
		mon.LastBoss = lastBoss;
		mon.gameObject.AddComponent<CircleCollider2D>();
		mon.gameObject.SetActive(true);
		mon.gameObject.SetActive(false);
		return mon;
	}

	/// <summary>The fusion menu with its two picks and the fusion effect popup.</summary>
	public static Popup_fusionEffect Fusion(int first, int second)
	{
		var fe = Make<Popup_fusionEffect>("Popup_fusionEffect");
		fe.FM = Make<Popup_fusinoMenu>("Popup_fusinoMenu");
		fe.FM.FirstCard = first.ToString();
		fe.FM.SecondCard = second.ToString();
		fe.FM.gameObject.SetActive(true);
		fe.UM = UM;
		Fill(fe);
		// The retry button sits inside the fail popup, so it shows only with it.
		fe.retryBtn.transform.SetParent(fe.pop_fail.transform, false);
		return fe;
	}

	/// <summary>The option popup and the cross-promotion loader, which the scene starts together.</summary>
	public static Popup_option Option(string percentHost)
	{
		var cp = Make<CrossPromotion>("CrossPromotion");
		cp.host = percentHost;
		cp.gameObject.SetActive(true);
		var po = Make<Popup_option>("Popup_option");
		po.UM = UM;
		return Fill(po);
	}

	public static Popup_passive Passive()
	{
		var pp = Make<Popup_passive>("Popup_passive");
		pp.UM = UM;
		pp.Cards = Slots(pp, 10);
		pp.ele = new passive_ele[5];
		for (int i = 0; i < 5; i++) pp.ele[i] = Fill(Child(pp, "ele" + i).AddComponent<passive_ele>());
		return Fill(pp);
	}

	/// <summary>The player's tap: waits for the first marker to stand in the zone, or with inZone false well out of it, and taps.</summary>
	public static void Tap(CircleManager circle, bool inZone = true)
	{
		int frames = 0;
		do EngineStandIn.Frames(1);
		while ((circle.isWait || circle.Pointers.Count == 0 || (inZone ? Mathf.Abs(circle.PointerZ) >= 5 : Mathf.Abs(circle.PointerZ) <= 20)) && ++frames < 3000);
		circle.TouchDown();
	}

	/// <summary>The player's drag: grabs a card low on the screen at x and drags it straight up until it fires.</summary>
	public static void Fire(BattleManager battle, int card, float x)
	{
		var screen = Camera.main.WorldToScreenPoint(new Vector3(x, -8, 0));
		EngineStandIn.MovePointer(screen);
		battle.SpellGrap(card);
		for (int i = 0; i < 10; i++)
		{
			screen.y += 50;
			EngineStandIn.MovePointer(screen);
			EngineStandIn.Frames(1);
		}
	}

	/// <summary>Fires the cards from card on, one at a time, at the first monster left; gives the card after the last one fired.</summary>
	public static int ClearWave(BattleManager battle, int card)
	{
		for (; battle.enemy.Count > 0; card++)
		{
			Fire(battle, card, battle.enemy[0].position.x);
			EngineStandIn.Seconds(1.5f);
		}
		return card;
	}

	public static Text LocaleText()
	{
		var text = Make<Text>("LocaleText");
		text.gameObject.AddComponent<PreciseLocaleText>();
		return text;
	}
}
