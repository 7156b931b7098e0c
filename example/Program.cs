// The start: plays each screen of the game once on the engine stand-in, as a player would, and prints
// what the game shows. The saved game lives in a new folder each run; the Percent server stand-in is
// looked for on 127.0.0.1:8765 (see README), and with it down the option popup's fixed links are used.
using System;
using System.IO;
using System.Linq;
using Percent;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	/// <summary>
	/// Scene.Option gives this to CrossPromotion.host, which puts its request path after it.
	/// </summary>
	const string PercentServer = "http://127.0.0.1:8765";

	static void Main()
	{
		// Set before Scene.Game, whose GameManager reads the save in Awake; ImageTool.CachePath
		// also builds on this path, so the cache folder made below lies inside this run's folder.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "spell-example-" + Guid.NewGuid().ToString("N"));
		Scene.Game();
		var gm = Scene.GM;
		Console.WriteLine($"New game: cards {Cards(gm)}, soul {gm.Soul}");

		var circle = Scene.Circle();
		circle.gameObject.SetActive(true);
		// Each tap comes once the first marker's PointerZ is within 5 of zero, or after 3000
		// frames of waiting.
		for (int i = 0; i < 30; i++) Scene.Tap(circle);
		// This tap instead waits until PointerZ is more than 20 from zero.
		Scene.Tap(circle, false);
		EngineStandIn.Seconds(6);
		Console.WriteLine($"Circle: {circle.Score} hits, EXP {circle.EXP}, top EXP {gm.TopExp}, ad bonus {circle.adsbonus.text}; spell {circle.lvLabel.text} exp {circle.explabel.text}");
		circle.ShowAds();
		EngineStandIn.Seconds(6);
		Console.WriteLine($"Circle reward ad: spell {circle.lvLabel.text} exp {circle.explabel.text}");
		circle.gameObject.SetActive(false);

		// Indices 0 and 1, which a new game holds as spell types 0 and 1.
		var fusion = Scene.Fusion(0, 1);
		fusion.gameObject.SetActive(true);
		EngineStandIn.Seconds(13);
		Console.WriteLine(fusion.pop_success.activeSelf
			? $"Fusion: success, {fusion.successlv.text}, exp {fusion.expLabel.text}; cards {Cards(gm)}"
			: $"Fusion: failed, kept {fusion.faillv1.text}, broke {fusion.faillv2.text}; cards {Cards(gm)}");
		fusion.home();

		var option = Scene.Option(PercentServer);
		option.gameObject.SetActive(true);
		EngineStandIn.Seconds(2);
		option.SoundOnOff(true);
		option.SoundOnOff(false);
		EngineStandIn.Frames(1);
		for (int i = 0; i < 10; i++) option.HiddenSoul();
		option.openFB();
		option.openyt();
		option.ShowRank();
		Console.WriteLine($"Options: music {gm.BgmOn} (volume {gm.bgmSource.volume}), effects {gm.FxOn} (volume {gm.fxSource.volume}), soul after ten hidden taps {gm.Soul}");
		// The last two URLs opened, read as the links from openFB and openyt, in that order.
		Console.WriteLine($"Options: Facebook {Application.openedURLs[^2]}, YouTube {Application.openedURLs[^1]}");
		option.gameObject.SetActive(false);

		var passive = Scene.Passive();
		passive.gameObject.SetActive(true);
		// Index 4 with the five cards of a new game, unless the fusion above changed the count.
		int picked = gm.MySpell_Type.Count - 1;
		passive.SpellSelect(picked);
		var lit = Enumerable.Range(0, passive.ele.Length).Where(i => passive.ele[i].upFx.activeSelf);
		// Only the slots of owned cards are checked; a CanvasGroup alpha below 1 counts as dimmed.
		var dim = Enumerable.Range(0, gm.MySpell_Type.Count).Where(i => passive.Cards[i].GetComponent<Spell>().cg.alpha < 1);
		Console.WriteLine($"Passive: card {picked} (type {gm.MySpell_Type[picked]}) lights elements {string.Join(",", lit)}; dimmed cards {string.Join(",", dim)}");
		passive.gameObject.SetActive(false);

		var locale = Scene.LocaleText();
		locale.gameObject.SetActive(true);
		EngineStandIn.Frames(1);
		Console.WriteLine("Locale: " + locale.text.Replace("\n", " |"));

		// The folder is made first, so the Exists check after the Deleter wakes shows whether the
		// Deleter removed it.
		Directory.CreateDirectory(ImageTool.CachePath);
		var deleter = Scene.Make<Deleter>("Deleter");
		deleter.imageCache = true;
		deleter.gameObject.SetActive(true);
		Console.WriteLine($"Deleter: image cache left {Directory.Exists(ImageTool.CachePath)}");

		Battle(gm);
		EngineStandIn.Quit();

		// A second Scene.Game in the same persistentDataPath gives a GameManager whose Awake loads
		// the saved values instead of the new-game defaults.
		EngineStandIn.Clear();
		Scene.Game();
		gm = Scene.GM;
		Console.WriteLine($"Next start: cards {Cards(gm)}, soul {gm.Soul}, top stage {gm.TopStage}, top EXP {gm.TopExp}, fusions {gm.fussionN}, music {gm.BgmOn}, effects {gm.FxOn}");
	}

	static void Battle(GameManager gm)
	{
		var battle = Scene.Battle();
		battle.gameObject.SetActive(true);
		EngineStandIn.Frames(1);
		// Fires cards from index 0 until the first wave is empty; the index it returns goes unused
		// here.
		Scene.ClearWave(battle, 0);
		Console.WriteLine($"Battle: kills {battle.kill}, battle soul {battle.soul}, soul {gm.Soul}");
		EngineStandIn.Seconds(5);
		Console.WriteLine($"Battle: stage {gm.stage}, {battle.enemy.Count} monsters");
		// Every owned card is then aimed at where the first monster now listed stands.
		float x = battle.enemy[0].position.x;
		for (int card = 0; card < gm.MySpell_Type.Count; card++) Scene.Fire(battle, card, x);
		EngineStandIn.Seconds(3);
		Console.WriteLine(battle.overPanel.activeSelf
			? $"Game over: stage {battle.overStage.text}, {battle.overKill.text}, soul {battle.overSoul.text}, bonus {battle.overbonusSoul.text}, best stage {battle.BestStage.text}, leaderboard {ThirdpartyManager.Instance.bestScore}"
			: $"Battle goes on at stage {gm.stage}");
		battle.ShowAds();
		EngineStandIn.Seconds(1);
		Console.WriteLine($"Battle reward ad: soul {gm.Soul}, shown {battle.soulLabel.text}");
		battle.goFirst();
		EngineStandIn.Seconds(1.5f);
		Console.WriteLine($"Back: scene \"{SceneManager.GetActiveScene().name}\"");
	}

	/// <summary>
	/// Pairs each type with the level and exp at the same index, so the three lists must match in
	/// length; a new game starts with [type 0 Lv1 0exp].
	/// </summary>
	static string Cards(GameManager gm) =>
		string.Join(" ", gm.MySpell_Type.Select((type, i) => $"[type {type} Lv{gm.MySpell_Lv[i]} {gm.MySpell_Exp[i]}exp]"));
}
