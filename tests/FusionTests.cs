/*
 * Checks card fusion. Fuse sets two cards' levels and experience, opens the fusion popup and runs
 * its 12.3-second sequence. The tests then read GM's card lists, the success or fail panel, and
 * what a Restart reloads. A first fusion, with fussionN at its starting value, is expected to
 * succeed; with fussionN 1 and a seeded draw it fails, and the Retry path is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FusionTests : World
{
	static Popup_fusionEffect Fuse(int first, int second)
	{
		GM.MySpell_Lv[first] = 3;
		GM.MySpell_Exp[first] = 20;
		GM.MySpell_Lv[second] = 2;
		GM.MySpell_Exp[second] = 10;
		var fusion = Scene.Fusion(first, second);
		fusion.gameObject.SetActive(true);
		EngineStandIn.Seconds(12.3f);
		return fusion;
	}

	[Theory]
	[InlineData(0, 1, false, 6, "2,3,4,6")]
	[InlineData(4, 2, false, 14, "0,1,3,14")]
	[InlineData(2, 3, true, 2, "0,1,4,2")]
	public void TheFirstFusionMergesBothCardsIntoOneAndSaves(int first, int second, bool sameType, int merged, string types)
	{
		// For the same-type row the second card copies the first card's type, and the merged card
		// takes that shared type (2).
		if (sameType) GM.MySpell_Type[second] = GM.MySpell_Type[first];
		var fusion = Fuse(first, second);
		Assert.True(fusion.pop_success.activeSelf);
		Assert.False(fusion.retryBtn.activeInHierarchy);
		Assert.False(fusion.FM.gameObject.activeSelf);
		Assert.Equal(types, string.Join(",", GM.MySpell_Type));
		// The merged card lands last, at index 3 of the four that remain. Counted from Lv 1, the
		// inputs hold 170 (Lv 3 with 20) and 60 (Lv 2 with 10), 230 in all. Taking away the 150
		// that Lv 1 and Lv 2 need leaves Lv 3 with 80.
		Assert.Equal(3, GM.MySpell_Lv[3]);
		Assert.Equal(80, GM.MySpell_Exp[3]);
		Assert.Equal("LV.3", fusion.successlv.text);
		Assert.Same(fusion.successicon.iconSprites[merged], fusion.successicon.icon.sprite);
		Assert.Equal("80/150", fusion.expLabel.text);
		Assert.False(fusion.Ask.activeSelf);
		EngineStandIn.Seconds(1);
		Assert.True(fusion.Ask.activeSelf);

		// Restart reloads the save, so the merged list, its experience and a fusion count of 1
		// must all have been written.
		Restart();
		Assert.Equal(types, string.Join(",", GM.MySpell_Type));
		Assert.Equal(80, GM.MySpell_Exp[3]);
		Assert.Equal(1, GM.fussionN);
	}

	[Fact]
	public void AFailureBreaksOneCardAndTheRetryAdPutsItBackOnce()
	{
		GM.fussionN = 1;
		// Finds the first seed whose first Random.value is at least 0.6 and reseeds with it. This
		// fixes the fusion's draw, and with that draw this run fails.
		int seed = Enumerable.Range(0, 1000).First(s => { Random.InitState(s); return Random.value >= 0.6f; });
		Random.InitState(seed);
		var fusion = Fuse(0, 1);
		Assert.True(fusion.pop_fail.activeSelf);
		Assert.True(fusion.retryBtn.activeInHierarchy);
		Assert.Equal(4, GM.MySpell_Type.Count);
		// Which card survives isn't fixed. The remaining card sits at index 0 with its own level
		// and experience. faillv1 shows its level and faillv2 shows the lost card's level.
		bool keptFirst = GM.MySpell_Type[0] == 0;
		Assert.Equal(keptFirst ? "0,2,3,4" : "1,2,3,4", string.Join(",", GM.MySpell_Type));
		Assert.Equal(keptFirst ? 3 : 2, GM.MySpell_Lv[0]);
		Assert.Equal(keptFirst ? 20 : 10, GM.MySpell_Exp[0]);
		Assert.Equal(keptFirst ? "LV.3" : "LV.2", fusion.faillv1.text);
		Assert.Equal(keptFirst ? "LV.2" : "LV.3", fusion.faillv2.text);

		// Retry puts the lost card back and restores the original order, levels and experience. A
		// second Retry, made after the sequence has run again, must not add another card.
		fusion.Retry();
		Assert.Equal("0,1,2,3,4", string.Join(",", GM.MySpell_Type));
		Assert.Equal("3,2,1,1,1", string.Join(",", GM.MySpell_Lv));
		Assert.Equal("20,10,0,0,0", string.Join(",", GM.MySpell_Exp));
		Assert.False(fusion.retryBtn.activeSelf);
		Assert.False(fusion.pop_fail.activeSelf);
		EngineStandIn.Seconds(12.3f);
		int cards = GM.MySpell_Type.Count;
		fusion.Retry();
		Assert.Equal(cards, GM.MySpell_Type.Count);

		// home closes the popup and FM, and UM then shows one active card for each card held.
		fusion.home();
		Assert.False(fusion.gameObject.activeSelf);
		Assert.False(fusion.FM.gameObject.activeSelf);
		Assert.Equal(cards, Scene.UM.Cards.Count(c => c.activeSelf));
	}
}
