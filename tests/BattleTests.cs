using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests : World
{
	/// <summary>
	/// The stage is set before the battle is enabled, so the first wave is built for it; one frame
	/// lets it start.
	/// </summary>
	static BattleManager Start(int stage)
	{
		GM.stage = stage;
		var battle = Scene.Battle();
		battle.gameObject.SetActive(true);
		EngineStandIn.Frames(1);
		return battle;
	}

	/// <summary>An x where a bolt flies up past every monster.</summary>
	static float Empty(BattleManager battle) =>
		Enumerable.Range(-53, 107).Select(i => i * 0.1f).First(x => battle.enemy.All(e => Mathf.Abs(e.position.x - x) > 1f));

	[Fact]
	public void FiredCardsKillClearTheWaveAndUsingThemAllEndsTheGame()
	{
		var battle = Start(1);
		Assert.Equal(2, battle.enemy.Count);
		Assert.Equal(5, battle.Cards.Count(c => c.activeSelf));
		Assert.True(ThirdpartyManager.Instance.bannerShown);
		Scene.Fire(battle, 0, battle.enemy[0].position.x);
		Assert.True(battle.isUsed[0]);
		EngineStandIn.Seconds(0.5f);
		Assert.InRange(battle.kill, 1, 2);
		// Kills count at once, but the soul reaches GM only later, by 1.5 s.
		Assert.Equal(0, GM.Soul);
		EngineStandIn.Seconds(1);
		Assert.Equal(battle.kill, GM.Soul);
		Assert.Equal(GM.Soul.ToString(), battle.soulLabel.text);
		Scene.ClearWave(battle, 1);
		EngineStandIn.Seconds(5);
		// Five seconds bring the next stage: one more monster, and fired cards free again.
		Assert.Equal(2, GM.stage);
		Assert.Equal(3, battle.enemy.Count);
		Assert.False(battle.isUsed[0]);

		for (int card = 0; card < 5; card++) Scene.Fire(battle, card, Empty(battle));
		Assert.NotEmpty(battle.OnBolts);
		Assert.False(battle.overPanel.activeSelf);
		EngineStandIn.Seconds(2);
		Assert.True(battle.overPanel.activeSelf);
		Assert.Equal("2", battle.overStage.text);
		Assert.Equal("2 杀", battle.overKill.text);
		Assert.Equal("2", battle.overSoul.text);
		// 6 is three times the battle soul of 2.
		Assert.Equal("6", battle.overbonusSoul.text);
		Assert.Equal(2, GM.TopStage);
		Assert.Equal(2, ThirdpartyManager.Instance.bestScore);
	}

	[Theory]
	[InlineData(7, 6, 1, false)]
	[InlineData(107, 23, 3, false)]
	[InlineData(111, 6, 5, true)]
	public void TheWaveFollowsTheStage(int stage, int count, int big, bool boss)
	{
		var battle = Start(stage);
		var monsters = battle.enemy.Select(t => t.GetComponent<Monster>()).ToList();
		Assert.Equal(count, monsters.Count);
		Assert.Equal(big, monsters.Count(m => m.Size == MonSize.Big || m.LastBoss));
		Assert.Equal(boss, battle.lastboss.activeSelf && monsters.Any(m => m.LastBoss));
		foreach (var m in monsters.Where(m => !m.LastBoss))
			Assert.Equal(m.Size == MonSize.Big ? 1.5f : m.Size == MonSize.Middle ? 1.2f : 0.7f, m.transform.localScale.x);
		if (!boss) return;

		// Killing every monster, boss included, shows the end panel; 3.1 s let its fade reach full
		// alpha.
		foreach (var m in monsters) m.Hit(int.MaxValue, 0);
		EngineStandIn.Seconds(3.1f);
		Assert.True(battle.EndPanel.activeSelf);
		Assert.Equal(1f, battle.endcg.alpha);
		Assert.Equal(111, GM.TopStage);
		Assert.Equal(111, ThirdpartyManager.Instance.bestScore);
	}

	[Fact]
	public void GrabbingAgainDropsReleasingBelowCancelsAndAFiredCardIsGrabbedInTheNextWave()
	{
		var battle = Start(1);
		battle.SpellGrap(0);
		Assert.True(battle.CatchMagic);
		Assert.Single(battle.OnBolts);
		// Grabbing again drops the bolt; releasing card 2 below leaves it unused.
		battle.SpellGrap(0);
		battle.SpellGrap(2);
		EngineStandIn.ReleasePointer();
		EngineStandIn.Frames(1);
		Assert.False(battle.CatchMagic);
		Assert.False(battle.isUsed[2]);
		battle.SpellGrap(2);
		Assert.True(battle.CatchMagic);

		EngineStandIn.ReleasePointer();
		EngineStandIn.Frames(1);
		int fired = Scene.ClearWave(battle, 3) - 1;
		EngineStandIn.Seconds(5);
		Assert.Equal(2, GM.stage);
		battle.SpellGrap(fired);
		Assert.True(battle.CatchMagic);
	}

	[Fact]
	public void TheRewardAdGivesThreeTimesTheBattleSoulOnce()
	{
		var battle = Start(1);
		Scene.Fire(battle, 0, battle.enemy[0].position.x);
		EngineStandIn.Seconds(2);
		GM.Soul = 100;
		battle.ShowAds();
		EngineStandIn.Seconds(0.4f);
		Assert.Equal(100, GM.Soul);
		// The ad's soul lands between 0.4 and 0.6 s.
		EngineStandIn.Seconds(0.2f);
		Assert.Equal(100 + 3 * battle.soul, GM.Soul);
		Assert.False(battle.AdsBtn.activeSelf);
		// A second ad pays nothing; its button is hidden.
		battle.ShowAds();
		EngineStandIn.Seconds(1);
		Assert.Equal(100 + 3 * battle.soul, GM.Soul);
	}

	[Fact]
	public void GoFirstFadesAndLoadsTheFirstScene()
	{
		var battle = Start(1);
		battle.goFirst();
		EngineStandIn.Seconds(0.9f);
		Assert.True(battle.fadeobj.activeSelf);
		EngineStandIn.Seconds(0.2f);
		Assert.Equal("first", SceneManager.GetActiveScene().name);
		Assert.Null(Object.FindObjectOfType<BattleManager>());
		Assert.NotNull(Object.FindObjectOfType<GameManager>());
	}
}
