/*
 * Drives the magic-circle minigame with Scene taps and EngineStandIn time, then checks the
 * circle's score and experience, its end screen, and what GameManager (GM) keeps afterwards. Each
 * test activates a fresh circle from the World base, taps it and lets the clock run. It then reads
 * the circle's labels and the saved card fields.
 */
using UnityEngine;
using Xunit;

public class CircleTests : World
{
	[Theory]
	[InlineData(0, 12, 14)]
	[InlineData(1, 9, 10)]
	public void HitsScoreAndRaiseExpAtTheLevelBoundaryAndAMissStoresIt(int spell, int taps, int exp)
	{
		GM.SeletedSpell = spell;
		var circle = Scene.Circle();
		circle.gameObject.SetActive(true);
		Assert.True(circle.SpellBG[spell].activeSelf);
		// Every tap here is a hit, so Score equals the tap count. The expected EXP comes from the
		// data row: 14 for 12 hits of spell 0, and 10 for 9 hits of spell 1.
		for (int i = 0; i < taps; i++) Scene.Tap(circle);
		Assert.Equal(taps, circle.Score);
		Assert.Equal(exp, circle.EXP);
		Assert.True(circle.magicOrigin[spell].particleList[1].isPlaying);

		// Passing false makes this tap a miss. Three seconds later the end screen is up, and the
		// run's EXP has been stored on the spell's card, which stays at Lv 1 with a 50-point
		// label.
		Scene.Tap(circle, false);
		EngineStandIn.Seconds(3);
		Assert.True(circle.End.activeSelf);
		Assert.True(circle.homebtn.activeSelf);
		Assert.Equal(exp, GM.TopExp);
		Assert.Equal(1, GM.MySpell_Lv[spell]);
		Assert.Equal(exp, GM.MySpell_Exp[spell]);
		Assert.Equal(exp + "/50", circle.explabel.text);
	}

	[Fact]
	public void AMissCarriesExpThroughLevelsAndTheAdMultipliesItOnce()
	{
		GM.TopExp = 1000;
		var circle = Scene.Circle();
		circle.gameObject.SetActive(true);
		for (int i = 0; i < 60; i++) Scene.Tap(circle);
		// 170 EXP from Lv 1 ends as Lv 3 with 20 left, so the first two levels take 150 together.
		// TopExp stays 1000 because 170 is lower.
		Assert.Equal(170, circle.EXP);
		EngineStandIn.Seconds(6);
		Assert.True(circle.End.activeSelf);
		Assert.Equal(3, GM.MySpell_Lv[0]);
		Assert.Equal(20, GM.MySpell_Exp[0]);
		Assert.Equal(1000, GM.TopExp);
		Assert.True(circle.adsbtn.activeSelf);

		// The label's first character is dropped and the rest is parsed as the multiplier. The two
		// ShowAds calls must add bonus × 170 only once.
		int bonus = int.Parse(circle.adsbonus.text.Substring(1));
		Assert.InRange(bonus, 3, 5);
		circle.ShowAds();
		EngineStandIn.Seconds(6);
		Assert.Equal(170 + bonus * 170, TotalExp(0));
		Assert.False(circle.adsbtn.activeSelf);
		circle.ShowAds();
		EngineStandIn.Seconds(6);
		Assert.Equal(170 + bonus * 170, TotalExp(0));
	}

	[Fact]
	public void ATapInTheFrameANewSetOfMarkersAppearsFailsTheRun()
	{
		var circle = Scene.Circle();
		circle.gameObject.SetActive(true);
		Scene.Tap(circle);
		Assert.Single(circle.Pointers);
		// A second touch straight after the tap, before time moves, adds no score. isWait is set,
		// and the run ends three seconds later.
		circle.TouchDown();
		Assert.Equal(1, circle.Score);
		Assert.True(circle.isWait);
		EngineStandIn.Seconds(3);
		Assert.True(circle.End.activeSelf);
	}

	[Fact]
	public void ASpellLevelChangeRedrawsTheGauge()
	{
		var circle = Scene.Circle();
		circle.gameObject.SetActive(true);
		GM.MySpell_Lv[0] = 7;
		GM.MySpell_Exp[0] = 35;
		EventManager.TriggerEvent(MyEvent.SpellLvChange);
		EngineStandIn.Seconds(2);
		Assert.Equal("Lv.7", circle.lvLabel.text);
		Assert.Equal("35/350", circle.explabel.text);
		// 35 of the 350 needed at Lv 7 gives the 0.1 fill.
		Assert.Equal(0.1f, circle.expgage.fillAmount, 3);
	}
}
