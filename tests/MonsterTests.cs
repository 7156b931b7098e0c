/*
 * Checks monster health for each stage, size and boss, and how BattleManager counts hits, kills,
 * souls and damage popups. Stage25 opens a battle at stage 25 and hands back its enemy monsters.
 * The tests then hit, kill or bounce them, letting EngineStandIn time pass for the animations.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MonsterTests : World
{
	[Theory]
	[InlineData(1, MonSize.Small, false, 1)]
	[InlineData(25, MonSize.Big, false, 126)]
	[InlineData(25, MonSize.Middle, false, 42)]
	[InlineData(105, MonSize.Middle, false, 12360)]
	[InlineData(105, MonSize.Small, false, 405)]
	[InlineData(111, MonSize.Big, true, 127960)]
	public void HealthFollowsStageSizeAndBoss(int stage, MonSize size, bool boss, int hp)
	{
		// Each row gives the HP expected for a stage and size. The boss row uses lastboss instead
		// of the first pooled monster.
		GM.stage = stage;
		var battle = Scene.Battle();
		var mon = (boss ? battle.lastboss : battle.MonPool.ObjectList[0]).GetComponent<Monster>();
		mon.Size = size;
		mon.gameObject.SetActive(true);
		Assert.Equal(hp, mon.HP);
	}

	/// <summary>A battle at stage 25: one Big, two Middle and two Small monsters.</summary>
	static BattleManager Stage25(out List<Monster> monsters)
	{
		GM.stage = 25;
		var battle = Scene.Battle();
		battle.gameObject.SetActive(true);
		monsters = battle.enemy.Select(t => t.GetComponent<Monster>()).ToList();
		return battle;
	}

	[Fact]
	public void HitsKillsAndSoulsAreCountedOnceAndTheBossIsNotKilled()
	{
		var battle = Stage25(out var monsters);
		var big = monsters.First(m => m.Size == MonSize.Big);
		// 126 − 26 leaves 100, so the gauge shrinks to 100/126 and a pooled popup shows "-26".
		big.Hit(26, 0);
		Assert.Equal(100, big.HP);
		Assert.Equal(100f / 126, big.gage.localScale.x, 4);
		Assert.Contains(battle.hudpool.ObjectList, h => h.activeSelf && h.GetComponent<Text>().text == "-26");

		// Killing twice, then hitting after death, must count one kill, leave four enemies and add
		// 12 souls. Killing a Small monster then adds 7 more, for 19.
		big.Kill();
		EngineStandIn.Frames(1);
		big.Kill();
		big.Hit(5, 0);
		EngineStandIn.Seconds(1.1f);
		Assert.Equal(1, battle.kill);
		Assert.Equal(4, battle.enemy.Count);
		Assert.Equal(12, battle.soul);
		monsters.First(m => m.Size == MonSize.Small).Kill();
		EngineStandIn.Seconds(1.1f);
		Assert.Equal(19, battle.soul);

		var boss = battle.lastboss.GetComponent<Monster>();
		boss.gameObject.SetActive(true);
		int hp = boss.HP;
		// Kill on the boss leaves its HP as it was.
		boss.Kill();
		Assert.Equal(hp, boss.HP);
	}

	[Fact]
	public void DamagePopupsArePutAwayAfterTheirRiseSoMoreHitsThanThePoolHoldsGoOn()
	{
		var battle = Stage25(out var monsters);
		var big = monsters.First(m => m.Size == MonSize.Big);
		for (int round = 0; round < 3; round++)
		{
			// Each round's 20 hits show 20 popups, and all are put away after 2.1 seconds. Across
			// three rounds, 60 hits of 1 take the Big monster from 126 to 66.
			for (int i = 0; i < 20; i++) big.Hit(1, 0);
			Assert.Equal(20, battle.hudpool.ObjectList.Count(h => h.activeSelf));
			EngineStandIn.Seconds(2.1f);
			Assert.DoesNotContain(battle.hudpool.ObjectList, h => h.activeSelf);
		}
		Assert.Equal(126 - 60, big.HP);
	}

	[Fact]
	public void ABounceHalvesTheDamageDownToOne()
	{
		Stage25(out var monsters);
		var a = monsters.First(m => m.Size == MonSize.Big);
		var b = monsters.First(m => m.Size == MonSize.Middle);
		var c = monsters.Last(m => m.Size == MonSize.Middle);
		// A bounce of 5 goes from a to b and c. After the move, the asserted losses are 3 for a, 1
		// for b and 2 for c.
		a.MoveToOther(new[] { b, c }, 5);
		EngineStandIn.Seconds(1.1f);
		Assert.Equal(126 - 3, a.HP);
		Assert.Equal(42 - 1, b.HP);
		Assert.Equal(42 - 2, c.HP);
	}
}
