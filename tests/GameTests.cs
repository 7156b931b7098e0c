/*
 * Covers saving across a restart, the Deleter component, URL building in Parameter, and the locale
 * text. The save test changes GM fields and options, quits through EngineStandIn, and checks that
 * Restart reads everything back.
 */
using System.Globalization;
using System.IO;
using Percent;
using Percent.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : World
{
	[Fact]
	public void TheGameIsSavedWhenThePlayerQuitsAndComesBackOnTheNextStart()
	{
		Assert.Equal("0,1,2,3,4", string.Join(",", GM.MySpell_Type));
		Assert.Equal("1,1,1,1,1", string.Join(",", GM.MySpell_Lv));
		GM.NewSpell(12, 4, 30);
		GM.TopStage = 9;
		GM.TopExp = 77;
		GM.fussionN = 2;
		// A free port means the options popup finds no server to load from.
		var option = Scene.Option("http://127.0.0.1:" + FreePort());
		option.gameObject.SetActive(true);
		// Ten presses go past the fifth press, which is the one that grants 1000 souls.
		for (int i = 0; i < 10; i++) option.HiddenSoul();
		// True toggles background music, so after reloading BgmOn is false and the music source's
		// volume is 0.
		option.SoundOnOff(true);
		EngineStandIn.Quit();

		Restart();
		Assert.Equal("0,1,2,3,4,12", string.Join(",", GM.MySpell_Type));
		Assert.Equal("1,1,1,1,1,4", string.Join(",", GM.MySpell_Lv));
		Assert.Equal("0,0,0,0,0,30", string.Join(",", GM.MySpell_Exp));
		Assert.Equal((1000, 9, 77, 2, false, true), (GM.Soul, GM.TopStage, GM.TopExp, GM.fussionN, GM.BgmOn, GM.FxOn));
		Assert.Equal(0f, GM.bgmSource.volume);
	}

	[Fact]
	public void DeleterDeletesPrefsAndImageCacheAsItsFlagsSay()
	{
		PlayerPrefs.SetInt("kept", 1);
		Directory.CreateDirectory(ImageTool.CachePath);
		File.WriteAllText(Path.Combine(ImageTool.CachePath, "a.png"), "");
		var deleter = Scene.Make<Deleter>("Deleter");
		// With only playerPref set, prefs are cleared but the image cache folder stays. The second
		// Deleter sets only imageCache and removes that folder.
		deleter.playerPref = true;
		deleter.gameObject.SetActive(true);
		Assert.Equal(0, PlayerPrefs.GetInt("kept", 0));
		Assert.True(Directory.Exists(ImageTool.CachePath));

		deleter = Scene.Make<Deleter>("Deleter");
		deleter.imageCache = true;
		deleter.gameObject.SetActive(true);
		Assert.False(Directory.Exists(ImageTool.CachePath));
	}

	[Fact]
	public void ParameterJoinsKeysAndArrayValues()
	{
		var parameter = new Parameter("https://host/v3");
		parameter.addParamater("i", "app");
		parameter.addParamater("t", new[] { "x", "y", "z" });
		parameter.addParamater("n", 3);
		// The keys follow a question mark and are joined by ampersands. Array values are joined
		// with commas, and numbers are written as text.
		Assert.Equal("https://host/v3?i=app&t=x,y,z&n=3", parameter.getUrl());
	}

	[Fact]
	public void LocaleTextShowsTheMachinesLocale()
	{
		var culture = CultureInfo.CurrentCulture;
		// The culture is pinned so the expected text is fixed. It is restored in finally so later
		// tests keep the machine's culture.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		try
		{
			Text text = Scene.LocaleText();
			text.gameObject.SetActive(true);
			EngineStandIn.Frames(1);
			Assert.Equal("LANGUAGE ID: en_US \nLANGUAGE: en \n REGION: US \n CURRENCY CODE: USD \n CURRENCY SYMBOL: $", text.text);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
