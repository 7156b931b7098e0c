/*
 * Runs the card fusion animation and then settles the result in GameManager's parallel spell
 * lists. OnEnable reads the two chosen list indices from the fusion menu and snapshots each card's
 * type, level and experience, and init restarts the timed coroutine effectCo. At its end, a random
 * roll either replaces both cards with one merged card (its type from MergeType) or removes one of
 * them, and then saves. While the popup is enabled it listens for the Ad_Fusion event. Reward puts
 * the removed card back and replays the whole sequence once more with CanReTry cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Popup_fusionEffect : MonoBehaviour {

	public Image background;

	public Transform startpos1;
	public Transform startpos2;
	public Transform endpos1;
	public Transform endpos2;

	public Transform circlein1;
	public Transform circlein2;

	public Transform circleT1;
	public Transform circleT2;

	public fusionEffectcircle circle1;
	public fusionEffectcircle circle2;

	public CanvasGroup circleAlpha;
	public CanvasGroup handAlpha1;
	public CanvasGroup handAlpha2;
	public Image handlight1;
	public Image handlight2;

	public Transform handShake1;
	public Transform handShake2;

	public Popup_fusinoMenu FM;

	/// <summary>
	/// Snapshot of both cards taken in OnEnable; the failure branch reads the surviving card's
	/// values from here rather than from the lists it has just changed.
	/// </summary>
	int exp1;
	int exp2;
	int type1;
	int type2;
	int lv1;
	int lv2;

	/// <summary>
	/// Indices into GM.MySpell_Lv, MySpell_Type and MySpell_Exp, which are kept in step and must be
	/// changed together.
	/// </summary>
	int card1;
	int card2;

	GameManager GM;

	public GameObject lightfx;

	public Animator anim;
	public AudioSource fxsound;

	public GameObject pop_success;
	public GameObject pop_fail;

	public fusionEffectcircle successcircle;
	public fusionEffectcircle failcircle1;
	public fusionEffectcircle failcircle2;

	public TypeIcon successicon;
	public TypeIcon failicon1;
	public TypeIcon failicon2;

	public Text successlv;
	public Text faillv1;
	public Text faillv2;

	public UIManager UM;

	/// <summary>
	/// True for the first attempt; Reward sets it false, which hides the retry button, blocks Retry
	/// and sets the success chance to 0.8.
	/// </summary>
	public bool CanReTry;
	public GameObject retryBtn;

	public Image expGage;
	public Text expLabel;

	public GameObject Ask;

	/// <summary>
	/// The card removed on failure, kept so Reward can hand it back to GM.ReSpell.
	/// </summary>
	int brokencard;
	int brokentype;
	int brokenlv;
	int brokenexp;
	int unbrokentype;
	int unbrokenlv;
	int unbrokenexp;

	void Awake()
	{
		GM = GameManager.Instance;
	}

	void OnEnable () {
		GM.SeletedSpell = 0;
		// int.Parse throws if the menu holds a non-numeric string, before any state is set.
		card1 = int.Parse (FM.FirstCard);
		card2 = int.Parse (FM.SecondCard);
		type1 = GM.MySpell_Type [card1];
		type2 = GM.MySpell_Type [card2];
		lv1 = GM.MySpell_Lv [card1];
		lv2 = GM.MySpell_Lv [card2];
		exp1 = GM.MySpell_Exp [card1];
		exp2 = GM.MySpell_Exp [card2];

		handlight1.color = GM.SpellColor [type1];
		handlight2.color = GM.SpellColor [type2];

		CanReTry = true;
		init ();
		// Paired with StopListening in OnDisable, so Reward only runs while this popup is shown.
		EventManager.StartListening (MyEvent.Ad_Fusion, Reward);
	}

	void OnDisable()
	{
		EventManager.StopListening (MyEvent.Ad_Fusion, Reward);
	}

	/// <summary>
	/// Shared by OnEnable and Reward: hides both result popups and the effects, then restarts the
	/// timeline.
	/// </summary>
	void init()
	{
		
		retryBtn.SetActive (CanReTry);
		pop_success.SetActive (false);
		pop_fail.SetActive (false);
		anim.enabled = false;
		fxsound.enabled = false;
		lightfx.SetActive (false);

		StartCoroutine (effectCo ());
	}

	/// <summary>
	/// The timeline runs about 12.2 s before the roll: 2 s intro, 1 s, 3 s, 5.5 s of shaking, then
	/// 0.3, 0.2 and 0.2 s. Each tween is killed and each position reset first, so a replay from
	/// Reward starts clean.
	/// </summary>
	IEnumerator effectCo()
	{
		//초기화 기능과 합성에 필요한 걸 들어옴
		circlein1.DOKill ();
		circlein2.DOKill ();

		circlein1.localPosition = Vector3.zero;
		circlein2.localPosition = Vector3.zero;

		handShake1.DOKill ();
		handShake2.DOKill ();

		handShake1.localPosition = Vector3.zero;
		handShake2.localPosition = Vector3.zero;

		background.DOKill ();
		// The zero-duration fade sets alpha to 0 at once, so the 2 s fade-in always starts from
		// fully clear.
		background.DOFade (0, 0);
		background.DOFade (1, 2);

		circle1.init (type1);
		circle2.init (type2);

		handAlpha1.DOKill ();
		handAlpha1.alpha = 0;
		handAlpha2.DOKill ();
		handAlpha2.alpha = 0;

		circleAlpha.DOKill ();
		circleAlpha.alpha = 0;

		circleAlpha.DOFade (1, 1);

		circleT1.DOKill ();
		circleT2.DOKill ();

		circleT1.position = startpos1.position;
		circleT2.position = startpos2.position;

		circleT1.localScale = Vector3.one * 0.21f;
		circleT2.localScale = Vector3.one * 0.21f;

		yield return new WaitForSeconds (2);

		circleT1.DOScale (Vector3.one, 3);
		circleT2.DOScale (Vector3.one, 3);

		circleT1.DOMove (endpos1.position, 3, false);
		circleT2.DOMove (endpos2.position, 3, false);

		yield return new WaitForSeconds (1);

		handAlpha1.DOFade (1, 1);
		handAlpha2.DOFade (1, 1);

		yield return new WaitForSeconds (3);

		fxsound.enabled = true;
		anim.enabled = true;
		anim.Play ("circleAni", 0, 0);

		// These loop forever (-1) and are only stopped by the DOKill calls at the start of the
		// next run.
		handShake1.DOShakePosition (0.1f, 50f, 10, 90, false, false).SetLoops (-1, LoopType.Incremental);
		handShake2.DOShakePosition (0.1f, 50f, 10, 90, false, false).SetLoops (-1, LoopType.Incremental);
		circlein1.DOShakePosition (0.1f, 10f, 10, 90, false, false).SetLoops (-1, LoopType.Incremental);
		circlein2.DOShakePosition (0.1f, 10f, 10, 90, false, false).SetLoops (-1, LoopType.Incremental);

		yield return new WaitForSeconds (5.5f);

		lightfx.SetActive (true);

		//사운드
		yield return new WaitForSeconds (0.3f);
		GM.buffSound ();
		yield return new WaitForSeconds (0.2f);

		//사운드 off
		fxsound.enabled = false;

		handAlpha1.DOKill ();
		handAlpha1.alpha = 0;
		handAlpha2.DOKill ();
		handAlpha2.alpha = 0;
		circleAlpha.DOKill ();
		circleAlpha.alpha = 0;

		//잠깐 딜레이

		yield return new WaitForSeconds (0.2f);

		// The checks run in order: 1 when no fusion has succeeded yet, else 0.6. The retry check
		// comes last, so 0.8 wins even when fussionN is zero.
		float successChance = 0.6f;
		if (GM.fussionN <= 0)
			successChance = 1f;
		if (!CanReTry)
			successChance = 0.8f;


		bool success = UnityEngine.Random.value < successChance;

		if (success) {

			FM.gameObject.SetActive (false);
			// Levels and experience are read before the removals below change the indices.
			int[] lvexp = GM.ReturnLvExp (GM.MySpell_Lv [card1], GM.MySpell_Exp [card1], GM.MySpell_Lv [card2], GM.MySpell_Exp [card2]);

			int newlv = lvexp[0];
			int newexp = lvexp[1];

			// Removing the higher index first keeps the lower one valid. For cards 5 and 2,
			// removing 5 leaves 2 pointing at the same card.
			if (card1 > card2) {
				GM.MySpell_Lv.RemoveAt (card1);
				GM.MySpell_Lv.RemoveAt (card2);

				GM.MySpell_Type.RemoveAt (card1);
				GM.MySpell_Type.RemoveAt (card2);

				GM.MySpell_Exp.RemoveAt (card1);
				GM.MySpell_Exp.RemoveAt (card2);
			} else {
				GM.MySpell_Lv.RemoveAt (card2);
				GM.MySpell_Lv.RemoveAt (card1);

				GM.MySpell_Type.RemoveAt (card2);
				GM.MySpell_Type.RemoveAt (card1);

				GM.MySpell_Exp.RemoveAt (card2);
				GM.MySpell_Exp.RemoveAt (card1);
			}
			int newtype = MergeType (type1, type2);
			expGage.DOKill ();
			expGage.fillAmount = 0;
			// Multiplying by 1f avoids integer division. With 30 experience and LvExpToUp giving
			// 100, the fill is 0.3 rather than 0.
			float expf = newexp * 1f / GM.LvExpToUp (newlv);

			expGage.DOFillAmount (expf, 0.5f).SetDelay (0.5f);
			expLabel.text = newexp + "/" + GM.LvExpToUp (newlv);

			GM.NewSpell (newtype, newlv, newexp);

			successcircle.init (newtype);
			successicon.init (newtype);
			successlv.text = "LV." + newlv;

			pop_success.SetActive (true);

			// The question popup opens one second later, and only for the very first successful
			// fusion.
			GM.fussionN++;

			if (GM.fussionN == 1) {
				Invoke ("askopen", 1f);
			}

		} else {
			
			// On a 50/50 roll, the higher-index card is removed if breakHigher is true, otherwise
			// the lower-index one.
			bool breakHigher = UnityEngine.Random.value < 0.5f;
			if (breakHigher) {
				if (card1 > card2) {
					brokencard = card1;

					brokenlv = GM.MySpell_Lv [card1];
					brokentype = GM.MySpell_Type [card1];
					brokenexp = GM.MySpell_Exp [card1];

					// The survivor's values come from the OnEnable snapshot, since its index may
					// have shifted after RemoveAt.
					unbrokenlv = lv2;
					unbrokentype = type2;
					unbrokenexp = exp2;

					GM.MySpell_Lv.RemoveAt (card1);
					GM.MySpell_Type.RemoveAt (card1);
					GM.MySpell_Exp.RemoveAt (card1);

				} else {
					brokencard = card2;

					brokenlv = GM.MySpell_Lv [card2];
					brokentype = GM.MySpell_Type [card2];
					brokenexp = GM.MySpell_Exp [card2];

					unbrokenlv = lv1;
					unbrokentype = type1;
					unbrokenexp = exp1;

					GM.MySpell_Lv.RemoveAt (card2);
					GM.MySpell_Type.RemoveAt (card2);
					GM.MySpell_Exp.RemoveAt (card2);
				}

			} else {

				if (card1 < card2) {
					brokencard = card1;

					brokenlv = GM.MySpell_Lv [card1];
					brokentype = GM.MySpell_Type [card1];
					brokenexp = GM.MySpell_Exp [card1];

					unbrokenlv = lv2;
					unbrokentype = type2;
					unbrokenexp = exp2;

					GM.MySpell_Lv.RemoveAt (card1);
					GM.MySpell_Type.RemoveAt (card1);
					GM.MySpell_Exp.RemoveAt (card1);

				} else {
					brokencard = card2;

					brokenlv = GM.MySpell_Lv [card2];
					brokentype = GM.MySpell_Type [card2];
					brokenexp = GM.MySpell_Exp [card2];

					unbrokenlv = lv1;
					unbrokentype = type1;
					unbrokenexp = exp1;

					GM.MySpell_Lv.RemoveAt (card2);
					GM.MySpell_Type.RemoveAt (card2);
					GM.MySpell_Exp.RemoveAt (card2);
				}

			}

			// The left slot shows the survivor and the right slot the removed card.
			failcircle1.init (unbrokentype);
			failicon1.init (unbrokentype);
			faillv1.text = "LV." + unbrokenlv;

			failcircle2.init (brokentype);
			failicon2.init (brokentype);
			faillv2.text = "LV." + brokenlv;

			pop_fail.SetActive (true);

		}

		// Runs on both outcomes, after the lists are final.
		GM.Save ();
		yield break;
	}

	void askopen()
	{
		Ask.SetActive (true);
	}

	/// <summary>
	/// Closes this popup and the fusion menu, then asks the UI manager to rebuild the spell list.
	/// </summary>
	public void home()
	{
		FM.gameObject.SetActive (false);
		this.gameObject.SetActive (false);

		UM.reListSpell ();
	}

	/// <summary>
	/// Only asks for the reward ad; the restore itself happens in Reward when Ad_Fusion fires.
	/// </summary>
	public void Retry()
	{
		if(CanReTry)
			ThirdpartyManager.Instance.ShowRewardAd (RewardType.ReFusion);
	}
		
	/// <summary>
	/// Clearing CanReTry before init matters: init hides the retry button from it, and the next
	/// roll uses the 0.8 chance.
	/// </summary>
	void Reward()
	{
		CanReTry = false;
		GM.ReSpell (brokencard, brokentype, brokenlv, brokenexp);

		init ();

	}

	/// <summary>
	/// A symmetric table: equal types give that type, and two different types from 0–4 give 6–15.
	/// For example, (2,4) and (4,2) both give 14. Any other pair falls through and returns 0.
	/// </summary>
	int MergeType(int t1, int t2)
	{

		int newType = 0;
		if (t1 == t2) {
			newType = t1;
		} else {
			switch (t1) {
			case 0:
				switch (t2) {
				case 1:
					newType = 6;
					break;
				case 2:
					newType = 7;
					break;
				case 3:
					newType = 8;
					break;
				case 4:
					newType = 9;
					break;
				}
				break;
			case 1:
				switch (t2) {
				case 0:
					newType = 6;
					break;
				case 2:
					newType = 10;
					break;
				case 3:
					newType = 11;
					break;
				case 4:
					newType = 12;
					break;
				}
				break;
			case 2:
				switch (t2) {
				case 0:
					newType = 7;
					break;
				case 1:
					newType = 10;
					break;
				case 3:
					newType = 13;
					break;
				case 4:
					newType = 14;
					break;
				}
				break;
			case 3:
				switch (t2) {
				case 0:
					newType = 8;
					break;
				case 1:
					newType = 11;
					break;
				case 2:
					newType = 13;
					break;
				case 4:
					newType = 15;
					break;
				}
				break;
			case 4:
				switch (t2) {
				case 0:
					newType = 9;
					break;
				case 1:
					newType = 12;
					break;
				case 2:
					newType = 14;
					break;
				case 3:
					newType = 15;
					break;
				}
				break;

			}
		}

		return newType;
	}
}
