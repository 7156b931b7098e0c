/*
 * Tests ParticleIncrease, which scales parts of its ParticleSystem by a score through Increase and
 * can cut the system down through Optimize. It also tests the wind effect, which switches support
 * systems on as its score climbs. Rule builds a rule on a new GameObject with startValue 2,
 * floatValue 3 and 4, and the given intValue and type list.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using T = ParticleIncreaseType;

public class ParticleTests : World
{
	static ParticleIncrease Rule(int[] ints, params T[] types)
	{
		var rule = new GameObject("rule").AddComponent<ParticleIncrease>();
		rule.ownParticleSystem = rule.gameObject.AddComponent<ParticleSystem>();
		rule.ownParticleIncreaseType = types;
		rule.startValue = 2;
		rule.floatValue = new[] { 3f, 4f };
		rule.intValue = ints;
		return rule;
	}

	[Fact]
	public void EachRuleScalesItsPartOfTheSystem()
	{
		var rule = Rule(new[] { 5, 6 }, T.eRateOverTime, T.eMaxParticles, T.eStartLifeTime, T.eStartSize, T.eStartSizeMinMax, T.eBurstMinMax);
		// With those settings, an Increase of 10 gives a rate of 33, max particles of 51, a
		// lifetime of 31 to 41, a start size of 31 with a range of 31 to 41, and one burst of 51
		// to 61.
		rule.Increase(10);
		var ps = rule.ownParticleSystem;
		Assert.Equal(33f, ps.emission.rateOverTime.constant);
		Assert.Equal(51, ps.main.maxParticles);
		Assert.Equal((31f, 41f), (ps.main.startLifetime.constantMin, ps.main.startLifetime.constantMax));
		Assert.Equal((31f, 31f, 41f), (ps.main.startSize.constant, ps.main.startSize.constantMin, ps.main.startSize.constantMax));
		Assert.Equal(1, ps.emission.burstCount);
		Assert.Equal((51, 61), ((int)ps.emission.GetBurst(0).minCount, (int)ps.emission.GetBurst(0).maxCount));

		// At 100 the rate reads 200 rather than a larger value. With a start of −10, an Increase
		// of 0 gives a rate of 0 rather than a negative one.
		rule.Increase(100);
		Assert.Equal(200f, ps.emission.rateOverTime.constant);
		rule.startValue = -10;
		rule.Increase(0);
		Assert.Equal(0f, ps.emission.rateOverTime.constant);
	}

	[Fact]
	public void FloatValueServesOnlyWithoutIntValueAndENoneEndsTheList()
	{
		// With no intValue, maxParticles comes from floatValue: 31 at a score of 10.
		var rule = Rule(new int[0], T.eMaxParticles);
		rule.Increase(10);
		Assert.Equal(31, rule.ownParticleSystem.main.maxParticles);

		// eNone at the head of the list stops the later eMaxParticles, so maxParticles is
		// unchanged.
		rule = Rule(new[] { 5 }, T.eNone, T.eMaxParticles);
		int before = rule.ownParticleSystem.main.maxParticles;
		rule.Increase(10);
		Assert.Equal(before, rule.ownParticleSystem.main.maxParticles);
	}

	[Fact]
	public void OptimizeReducesASystemOnce()
	{
		var rule = Rule(new[] { 5 }, T.eRateOverTime);
		rule.Increase(10);
		// Optimize sets maxParticles and the rate to 1 and marks the rule as optimized. A second
		// call then leaves a later maxParticles of 50 alone.
		rule.Optimize();
		Assert.True(rule.isOptimized);
		Assert.Equal(1, rule.ownParticleSystem.main.maxParticles);
		Assert.Equal(1f, rule.ownParticleSystem.emission.rateOverTime.constant);
		var main = rule.ownParticleSystem.main;
		main.maxParticles = 50;
		rule.Optimize();
		Assert.Equal(50, rule.ownParticleSystem.main.maxParticles);

		var burstOnly = Rule(new[] { 5 }, T.eNone);
		var emission = burstOnly.ownParticleSystem.emission;
		// A system with a rate of 0 keeps 0 after Optimize.
		emission.rateOverTime = 0;
		burstOnly.Optimize();
		Assert.Equal(0f, burstOnly.ownParticleSystem.emission.rateOverTime.constant);
	}

	[Fact]
	public void WindTurnsOnSupportSystemsAtItsThresholdsAndOptimizesPast55()
	{
		var wind = Scene.Wind(null);
		wind.isMagicOptimize = true;
		wind.gameObject.SetActive(true);
		// Lists the indexes of the active systems among the wind's first six.
		string On() => string.Join(",", Enumerable.Range(0, 6).Where(i => wind.particleList[i].gameObject.activeSelf));
		Assert.Equal("0", On());

		// A score of 12 turns on system 1 at rate 4, and 25 and 40 add systems 2 to 4. A score of
		// 55 adds system 5 and optimizes systems 3 and 4 to one particle; system 5 is optimized
		// only at 80.
		wind.OnOwnScoreChange(12);
		Assert.Equal("0,1", On());
		Assert.True(wind.particleList[1].isPlaying);
		Assert.Equal(4f, wind.particleList[1].emission.rateOverTime.constant);
		wind.OnOwnScoreChange(25);
		wind.OnOwnScoreChange(40);
		Assert.Equal("0,1,2,3,4", On());
		wind.OnOwnScoreChange(55);
		Assert.Equal("0,1,2,3,4,5", On());
		Assert.Equal(1, wind.particleList[3].main.maxParticles);
		Assert.Equal(1, wind.particleList[4].main.maxParticles);
		Assert.NotEqual(1, wind.particleList[5].main.maxParticles);
		wind.OnOwnScoreChange(80);
		Assert.Equal(1, wind.particleList[5].main.maxParticles);

		// Turning the effect off and on returns it to system 0 alone.
		wind.gameObject.SetActive(false);
		wind.gameObject.SetActive(true);
		Assert.Equal("0", On());
	}
}
