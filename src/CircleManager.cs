/*
 * Runs one round of a timing game: a circle spins, markers sit at set angles, and a tap counts as
 * a hit while the first marker is within limit degrees of zero; any other tap ends the round. Init
 * runs on every enable, resets the state and starts starteffect, which calls GenPointers to lay
 * out the first set of markers. Update spins the circle and ends the round once the first marker
 * passes the limit. TouchDown removes a hit marker, feeds the active Magic objects, and either
 * spawns the next set or plays TenEffect when Lv reports a new level. Fail and RewardAds both
 * finish in overAndGetExp, which adds the earned experience to the selected spell in GameManager,
 * while isWait blocks rotation, fail checks and taps during every transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class CircleManager : MonoBehaviour
{

	public Transform Circle;
	public Transform Circle2;

	public SpriteRenderer circleImg;
	public SpriteRenderer circleImgIn;

	public Color color1;
	public Color color2;
	public Color color3;



	public int Score;
	public int EXP;
	int addPoint;
	public Text ScoreLabel;

	public float speed;
	public float limit;

	float RotZ;

	public Transform[] pointerOrigin;
	public List<Transform> Pointers = new List<Transform>();

	public float PointerZ;

	public GameObject effect1;

	public GameObject[] SpellBG;

	public GameObject bgs;
	int sign = 1;
	GameManager GM;

	public GameObject End;

	public UIManager UM;

	public GameObject over100fx;
	public ParticleSystem over100fxPS;

	public GameObject homebtn;

	public GameObject up50anel;

	public Text Combo;

	void Awake()
	{
		// Awake runs before OnEnable, so GM is already cached when Init reads the selected spell
		// from it.
		GM = GameManager.Instance;
	}

	void OnEnable()
	{
		// Init runs on every enable, so reactivating the object starts a new round from zero.
		Init();
		EventManager.StartListening(MyEvent.Ad_Circle, RewardAds);
		EventManager.StartListening(MyEvent.SpellLvChange, ShowAfter);
	}

	void OnDisable()
	{
		EventManager.StopListening(MyEvent.Ad_Circle, RewardAds);
		EventManager.StopListening(MyEvent.SpellLvChange, ShowAfter);

	}

	void ShowAfter()
	{
		// Passing 0 only redraws the level and experience panel for the current spell; because xp
		// is not above zero, the ad button stays hidden.
		StartCoroutine(overAndGetExp(0));
	}


	Vector3 circleRot;
	Vector3 circleRot2;
	bool isover100;
	void Update()
	{
		if (!isWait)
		{
			// RotZ is a fixed number of degrees per frame; its sign, set in GenPointers, decides
			// the spin direction.
			circleRot = Circle.eulerAngles;
			circleRot.z += RotZ;
			Circle.eulerAngles = circleRot;

			circleRot2 = Circle2.eulerAngles;
			// The second ring turns the opposite way at a fifth of the main ring's rate.
			circleRot2.z += RotZ * -0.2f;
			Circle2.eulerAngles = circleRot2;
		}


		if (Pointers.Count > 0)
		{
			var c = Pointers[0].eulerAngles;
			float p = c.z;

			// eulerAngles reports 0 to 360, so the value is folded into -180 to 180; for example,
			// 350 becomes -10. This lets one limit test both sides of zero.
			if (p > 180)
				p -= 360;
			else if (p < -180)
				p += 360;



			PointerZ = p;
		}


		ScoreLabel.text = EXP.ToString();


		if (!isWait)
		{
			// The fail side follows the spin direction: with a positive RotZ a marker is lost once
			// its angle goes above +limit, and with a negative RotZ once it goes below -limit.
			if (isleft)
			{
				if (PointerZ > limit)
				{
					Fail();
				}
			}
			else
			{
				if (PointerZ < -limit)
				{
					Fail();
				}
			}
		}

	}

	public bool isad;

	void Init()
	{
		ThirdpartyManager.Instance.HideBanner();

		isIAP = false;
		up50anel.SetActive(false);

		// isIAP and isad are cleared here, so the upsell panel and the reward ad can each be
		// offered once per round.
		isad = false;//광고

		homebtn.SetActive(false);
		isover100 = false;
		GM.isPlaying = true;
		bgs.SetActive(true);
		End.SetActive(false);
		isWait = false;
		before10 = 0;
		Circle.DOScale(Vector3.one, 1f);
		circleImg.DOFade(1f, 1f);


		Score = 0;
		EXP = 0;
		addPoint = 1;
		isleft = true;
		RotZ = speed;

		Pointers.Clear();
		Pointers.Add(pointerOrigin[0]);


		for (int i = 0; i < pointerOrigin.Length; i++)
		{
			pointerOrigin[i].gameObject.SetActive(false);
		}
		pointerOrigin[0].gameObject.SetActive(true);

		for (int i = 0; i < Pointers.Count; i++)
		{
			Vector3 temp = Vector3.zero;
			temp.z = Random.Range(-50, -180);
			Pointers[i].eulerAngles = temp;
		}

		for (int i = 0; i < magicOrigin.Length; i++)
		{
			magicOrigin[i].gameObject.SetActive(false);
		}
		magic.Clear();
		// Spell types 0 to 4 use one Magic each, type 5 uses all five, and types 6 to 15 each use
		// a pair of them. Other values leave magic empty.
		switch (GM.MySpell_Type[GM.SeletedSpell])
		{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				magic.Add(magicOrigin[GM.MySpell_Type[GM.SeletedSpell]]);
				break;
			case 5:
				magic.Add(magicOrigin[0]);
				magic.Add(magicOrigin[1]);
				magic.Add(magicOrigin[2]);
				magic.Add(magicOrigin[3]);
				magic.Add(magicOrigin[4]);
				break;
			case 6:
				magic.Add(magicOrigin[0]);
				magic.Add(magicOrigin[1]);
				break;
			case 7:
				magic.Add(magicOrigin[0]);
				magic.Add(magicOrigin[2]);
				break;
			case 8:
				magic.Add(magicOrigin[0]);
				magic.Add(magicOrigin[3]);
				break;
			case 9:
				magic.Add(magicOrigin[0]);
				magic.Add(magicOrigin[4]);
				break;
			case 10:
				magic.Add(magicOrigin[1]);
				magic.Add(magicOrigin[2]);
				break;
			case 11:
				magic.Add(magicOrigin[1]);
				magic.Add(magicOrigin[3]);
				break;
			case 12:
				magic.Add(magicOrigin[1]);
				magic.Add(magicOrigin[4]);
				break;
			case 13:
				magic.Add(magicOrigin[2]);
				magic.Add(magicOrigin[3]);
				break;
			case 14:
				magic.Add(magicOrigin[2]);
				magic.Add(magicOrigin[4]);
				break;
			case 15:
				magic.Add(magicOrigin[3]);
				magic.Add(magicOrigin[4]);
				break;
		}
		for (int i = 0; i < magic.Count; i++)
		{
			magic[i].gameObject.SetActive(true);
			// Setting the score to 0 shows each active Magic in its starting state.
			magic[i].OnOwnScoreChange(0);

		}

		over100fx.SetActive(false);
		SetBG();
		StartCoroutine(starteffect());

	}



	void SetBG()
	{
		for (int i = 0; i < SpellBG.Length; i++)
		{
			SpellBG[i].SetActive(false);
		}

		// This mirrors the pairs used in Init, but type 5 turns on the single background
		// SpellBG[5] and not all five.
		switch (GM.MySpell_Type[GM.SeletedSpell])
		{
			case 5:
				SpellBG[GM.MySpell_Type[GM.SeletedSpell]].SetActive(true);
				break;
			case 6:
				SpellBG[0].SetActive(true);
				SpellBG[1].SetActive(true);
				break;
			case 7:
				SpellBG[0].SetActive(true);
				SpellBG[2].SetActive(true);
				break;
			case 8:
				SpellBG[0].SetActive(true);
				SpellBG[3].SetActive(true);
				break;
			case 9:
				SpellBG[0].SetActive(true);
				SpellBG[4].SetActive(true);
				break;
			case 10:
				SpellBG[1].SetActive(true);
				SpellBG[2].SetActive(true);
				break;
			case 11:
				SpellBG[1].SetActive(true);
				SpellBG[3].SetActive(true);
				break;
			case 12:
				SpellBG[1].SetActive(true);
				SpellBG[4].SetActive(true);
				break;
			case 13:
				SpellBG[2].SetActive(true);
				SpellBG[3].SetActive(true);
				break;
			case 14:
				SpellBG[2].SetActive(true);
				SpellBG[4].SetActive(true);
				break;
			case 15:
				SpellBG[3].SetActive(true);
				SpellBG[4].SetActive(true);
				break;
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				SpellBG[GM.MySpell_Type[GM.SeletedSpell]].SetActive(true);
				break;
		}




	}



	public void TouchDown()
	{
		if (!isWait)
		{
			if (Pointers.Count > 0)
			{
				// The flash from an earlier tap is stopped so the new color tween starts from
				// color1.
				circleImgIn.DOKill(false);
				circleImgIn.color = color1;



				// A hit is judged by distance from zero in either direction.
				float curPointZ = Mathf.Abs(PointerZ);

				if (curPointZ <= limit)
				{
					effect1.SetActive(false);
					effect1.transform.position = Pointers[0].Find("ball0").position;
					effect1.SetActive(true);


					Score++;
					// addPoint starts at 1 and TenEffect raises it by one per level, so later hits
					// give more EXP.
					EXP += addPoint;

					GM.CheckSound();

					// Each Magic gets an equal share of the hit count plus one; for example, Score
					// 10 with two Magic gives 10 / 2 + 1 = 6.
					int magicScore = Score / magic.Count + 1;
					// Past 100 hits the shares restart. On the first such hit every Magic is
					// re-enabled and reset to 0, and 100 / magic.Count is taken off. With two
					// Magic, Score 101 gives 51 - 50 = 1.
					if (Score > 100)
					{
						over100fx.SetActive(true);
						var em = over100fxPS.emission;
						em.rateOverTime = Score * 0.1f;

						if (!isover100)
						{
							isover100 = true;

							for (int i = 0; i < magic.Count; i++)
							{
								magic[i].gameObject.SetActive(false);
								magic[i].gameObject.SetActive(true);
								magic[i].OnOwnScoreChange(0);
							}
						}
						magicScore -= 100 / magic.Count;
					}


					for (int i = 0; i < magic.Count; i++)
					{
						magic[i].OnOwnScoreChange(magicScore);
					}

					Pointers[0].gameObject.SetActive(false);
					// Markers are removed from the front, so Pointers[0] is always the next one to
					// judge.
					Pointers.RemoveAt(0);
					circleImgIn.DOColor(color2, 0.5f).From();

					// A change in Lv plays the level transition, which makes the next marker set
					// itself. Otherwise a new set is made only after the last marker of the
					// current one is hit.
					if (before10 != Lv(Score))
					{
						if (!isWait)
							StartCoroutine(TenEffect());
					}
					else
					{
						if (Pointers.Count < 1)
							GenPointers();
					}
					// The stored level also sets how many markers GenPointers may create.
					before10 = Lv(Score);
				}
				else
				{
					Fail();
				}

			}
		}
	}


	/// <summary>
	/// Maps a hit count to a level using one threshold table per spell type; each bound is
	/// exclusive. For type 0, 24 hits gives level 1 and 25 gives level 2. Types 0, 2 and 3 reach
	/// level 6 at 100; type 1 reaches level 7 at 100 with its own bounds; type 4 and every other
	/// type share the 10/20/30/40/60/80/100 table up to level 7.
	/// </summary>
	int Lv(int s)
	{
		int y = 0;
		switch (GM.MySpell_Type[GM.SeletedSpell])
		{
			case 0:
				if (s < 10)
				{			//0~
					y = 0;
				}
				else if (s < 25)
				{		//1lv
					y = 1;
				}
				else if (s < 40)
				{		//2
					y = 2;
				}
				else if (s < 55)
				{		//3
					y = 3;
				}
				else if (s < 80)
				{		//4
					y = 4;
				}
				else if (s < 100)
				{		//5
					y = 5;
				}
				else
				{		//6 over
					y = 6;
				}
				break;
			case 1:
				if (s < 8)
				{			//0~
					y = 0;
				}
				else if (s < 15)
				{		//1lv
					y = 1;
				}
				else if (s < 30)
				{		//2
					y = 2;
				}
				else if (s < 45)
				{		//3
					y = 3;
				}
				else if (s < 60)
				{		//4
					y = 4;
				}
				else if (s < 85)
				{		//5
					y = 5;
				}
				else if (s < 100)
				{		//6
					y = 6;
				}
				else
				{		//7 over
					y = 7;
				}
				break;
			case 2:
				if (s < 10)
				{			//0~
					y = 0;
				}
				else if (s < 25)
				{		//1lv
					y = 1;
				}
				else if (s < 40)
				{		//2
					y = 2;
				}
				else if (s < 55)
				{		//3
					y = 3;
				}
				else if (s < 80)
				{		//4
					y = 4;
				}
				else if (s < 100)
				{		//5
					y = 5;
				}
				else
				{		//6 over
					y = 6;
				}
				break;
			case 3:
				if (s < 10)
				{			//0~
					y = 0;
				}
				else if (s < 25)
				{		//1lv
					y = 1;
				}
				else if (s < 40)
				{		//2
					y = 2;
				}
				else if (s < 55)
				{		//3
					y = 3;
				}
				else if (s < 80)
				{		//4
					y = 4;
				}
				else if (s < 100)
				{		//5
					y = 5;
				}
				else
				{		//6 over
					y = 6;
				}
				break;
			case 4:
				if (s < 10)
				{			//0~
					y = 0;
				}
				else if (s < 20)
				{		//1lv
					y = 1;
				}
				else if (s < 30)
				{		//2
					y = 2;
				}
				else if (s < 40)
				{		//3
					y = 3;
				}
				else if (s < 60)
				{		//4
					y = 4;
				}
				else if (s < 80)
				{		//5
					y = 5;
				}
				else if (s < 100)
				{		//6
					y = 6;
				}
				else
				{		//7 over
					y = 7;
				}
				break;

			default:
				if (s < 10)
				{			//0~
					y = 0;
				}
				else if (s < 20)
				{		//1lv
					y = 1;
				}
				else if (s < 30)
				{		//2
					y = 2;
				}
				else if (s < 40)
				{		//3
					y = 3;
				}
				else if (s < 60)
				{		//4
					y = 4;
				}
				else if (s < 80)
				{		//5
					y = 5;
				}
				else if (s < 100)
				{		//6
					y = 6;
				}
				else
				{		//7 over
					y = 7;
				}
				break;
		}
		return y;

	}

	void Fail()
	{
		// Setting isWait stops the rotation and fail checks, and TouchDown ignores taps, so Fail
		// cannot run twice.
		isWait = true;

		GM.failSound();
		// The integer Range excludes its upper bound, so the ad multiplier is 3, 4 or 5.
		adsbonusN = Random.Range(3, 6);
		adsbonus.text = "X" + adsbonusN;
		adsbonusEXP.text = "+"+(adsbonusN * EXP).ToString()+"EXP";



		topScore.transform.DOKill(false);
		topScore.transform.localScale = Vector3.one;
		topScore.text = "最高 " + GM.TopExp;

		// A new best is saved to GM at once; the label first shows the old best and switches to
		// the new one when the scale tween ends.
		if (GM.TopExp < EXP)
		{
			GM.TopExp = EXP;
			topScore.transform.DOScale(Vector3.one, 1f).From().OnComplete(()=>{
				topScore.transform.DOScale(Vector3.one * 1.5f, 0.5f).From().SetEase(Ease.InBack);
				topScore.text = "TOP " + GM.TopExp;
			});
		}

		// The round's EXP is added right away; a later reward ad adds the multiplied amount on
		// top.
		StartCoroutine(overAndGetExp(EXP));


		circleImgIn.DOColor(color3, 0.5f).OnComplete(()=>{
			Pointers.Clear();
			for (int i = 0; i < pointerOrigin.Length; i++)
			{
				pointerOrigin[i].gameObject.SetActive(false);
			}

			circleImg.DOFade(0f, 0.5f);
			circleImgIn.DOFade(0f, 0.5f);
			bgs.SetActive(false);
			End.SetActive(true);
		});

		Debug.Log("게임오버");
	}




	public GameObject adsbtn;
	public Text adsbonus;
	public Text adsbonusEXP;
	int adsbonusN;
	public void ShowAds()
	{
		if (!isad)
			ThirdpartyManager.Instance.ShowRewardAd(RewardType.CircleExp);
	}
	void RewardAds()
	{
		isad = true;
		// This adds multiplier × EXP beyond the base EXP already given in Fail. For example, EXP
		// 20 with a multiplier of 4 adds another 80.
		StartCoroutine(overAndGetExp(adsbonusN * EXP));
	}
	public Text topScore;
	public Image expgage;
	public Text lvLabel;
	public Text explabel;

	/// <summary>
	/// Adds xp to the selected spell and animates the panel. Each full threshold from LvExpToUp is
	/// taken off the total as one level up. For example, if the threshold is 100 and the stored exp
	/// is 80, a gain of 50 gives one level with 30 left over. The new level and remainder are
	/// written back to GM before expfloat is read for the final fill.
	/// </summary>
	IEnumerator overAndGetExp(int xp)
	{

		homebtn.SetActive(false);
		// Only a real gain can be multiplied by an ad, and only once per round.
		adsbtn.SetActive(xp > 0 && !isad);



		int lv = GM.MySpell_Lv[GM.SeletedSpell];
		lvLabel.text = "Lv." + lv;
		expgage.DOKill(false);
		explabel.text = GM.MySpell_Exp[GM.SeletedSpell].ToString() + "/" + GM.LvExpToUp(lv);
		expgage.fillAmount = GM.expfloat(GM.SeletedSpell);

		yield return new WaitForSeconds(1f);

		int nextLvExp = GM.LvExpToUp(lv);
		int totalExp = xp + GM.MySpell_Exp[GM.SeletedSpell];
		int startexp = GM.MySpell_Exp[GM.SeletedSpell];
		while (totalExp >= nextLvExp)
		{
			totalExp -= nextLvExp;
			// This count-up runs alongside the 0.5 second fill wait; speed 2 makes both last about
			// half a second.
			StartCoroutine(showExp(startexp, lv, 2f));
			lv++;
			nextLvExp = GM.LvExpToUp(lv);

			expgage.DOFillAmount(1f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			// After the first level up, the count starts from zero and not from the exp stored
			// earlier.
			startexp = 0;
			expgage.DOKill(false);
			expgage.fillAmount = 0;
			GM.lvupSound();
			lvLabel.text = "Lv." + lv;
			lvLabel.transform.DOPunchScale(Vector3.one * 0.5f, 0.5f, 3, 1f);
		}
		GM.MySpell_Lv[GM.SeletedSpell] = lv;
		GM.MySpell_Exp[GM.SeletedSpell] = totalExp;
		expgage.DOFillAmount(GM.expfloat(GM.SeletedSpell), 0.5f);

		float t = 0;
		while (t < 1)
		{
			// Counts the label from startexp up to the remainder over about half a second.
			t += Time.deltaTime * 2;

			int min = GM.LvExpToUp(lv);
			int curExp = (int)Mathf.Lerp(startexp, totalExp, t);
			explabel.text = curExp.ToString() + "/" + min.ToString();
			yield return null;
		}

		// The upsell panel can appear only at spell level 20 or higher, with a 15% chance, at most
		// once per round.
		if (GM.MySpell_Lv[GM.SeletedSpell] >= 20 && !isIAP)
		{
			if (UnityEngine.Random.value < 0.15f)
			{
				isIAP = true;
				up50anel.SetActive(true);
			}
		}
		homebtn.SetActive(true);

	}

	bool isIAP;

	/// <summary>
	/// Counts the label from 0 up to the threshold of the given level over 1 / speed seconds.
	/// </summary>
	IEnumerator showExp(int startExp, int lv, float speed)
	{

		float t = 0;
		while (t < 1)
		{

			t += Time.deltaTime * speed;

			int min = GM.LvExpToUp(lv);
			int curExp = (int)Mathf.Lerp(0f, min, t);

			explabel.text = curExp.ToString() + "/" + min.ToString();
			yield return null;
		}
	}

	/// <summary>
	/// Level from the last hit, used to spot a change in level and to size the next marker set.
	/// </summary>
	int before10;

	/// <summary>
	/// True during start and level transitions and after a fail; it stops rotation, fail checks and
	/// taps.
	/// </summary>
	public bool isWait;


	bool isleft;

	void GenPointers()
	{

		// The spin direction alternates with each new set. The sign mirrors the marker angles
		// so they start on the side the circle turns away from.
		isleft = !isleft;
		// The speed grows by 0.005 per hit; for example, 40 hits give 2.5 + 0.2 = 2.7 degrees per
		// frame.
		speed = 2.5f + (Score * 0.1f) * 0.05f;
		if (isleft)
		{

			RotZ = speed;
			sign = 1;
		}
		else
		{
			RotZ = -speed;
			sign = -1;
		}


		//기존포인트 지우기
		for (int i = 0; i < pointerOrigin.Length; i++)
		{
			pointerOrigin[i].gameObject.SetActive(false);
		}

		int l = 1;



		//randomRange(1,2) ~  점수에따라 1,3 등 올림.

		l = Random.Range(1, 2 + before10);
		if (l > pointerOrigin.Length)
			l = pointerOrigin.Length;

		float[] localZ = new float[l];
		//생성
		for (int i = 0; i < l; i++)
		{
			// Pointers is empty whenever this runs, which keeps its indices in line with localZ.
			Pointers.Add(pointerOrigin[i]);
			pointerOrigin[i].gameObject.SetActive(true);

			if (i == 0)
			{//0도 랜덤 
				// The first marker starts about 90 to 110 degrees from zero. Each later one sits
				// 20 to 40 degrees further out, so they come up in list order.
				localZ[0] = Random.Range(-90, -110);
			}
			else
			{
				localZ[i] = localZ[i - 1] + Random.Range(-20, -40);
			}
		}


		for (int i = 0; i < Pointers.Count; i++)
		{

			Vector3 temp = Vector3.zero;
			temp.z = sign * localZ[i];
			Pointers[i].eulerAngles = temp;
		}
		// A tap before the next Update is judged by the first new marker's angle.
		PointerZ = sign * localZ[0];
	}

	/// <summary>
	/// The level transition: each level adds one EXP per hit, the ring grows and fades, and then
	/// returns. After about 3.5 seconds a new marker set appears and taps are allowed again.
	/// </summary>
	IEnumerator TenEffect()
	{

		addPoint++;
		GM.RestSound();
		isWait = true;
		UM.ShakeHand(Score);

		//배경검게
		bgs.SetActive(false);

		Circle.DOScale(Vector3.one * 3f, 1f);
		circleImg.DOFade(0f, 0.5f);//이미지 사라짐
		// Old markers are dropped here because GenPointers appends to the list.
		Pointers.Clear();

		circleImgIn.DOKill(false);
		circleImgIn.DOColor(Color.clear, 0.5f);
		for (int i = 0; i < pointerOrigin.Length; i++)
		{
			pointerOrigin[i].gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.5f);

		UM.halbaeblur(false);

		yield return new WaitForSeconds(2f);

		Circle.DOScale(Vector3.one, 1f);
		circleImg.DOFade(1f, 0.5f).SetDelay(0.5f);
		circleImgIn.DOColor(color1, 0.5f).SetDelay(0.5f);//꼬리도 나타남.

		UM.halbaeblur(true);


		yield return new WaitForSeconds(0.5f);

		bgs.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		GenPointers();
		isWait = false;
	}


	/// <summary>
	/// Tweens with zero duration snap the ring to its enlarged, hidden state. It then plays the
	/// same return as TenEffect and makes the first marker set after about one second.
	/// </summary>
	IEnumerator starteffect()
	{

		isWait = true;

		UM.ShakeHand(Score);

		//배경검게
		bgs.SetActive(false);

		Circle.DOScale(Vector3.one * 3f, 0f);
		circleImg.DOFade(0f, 0f);//이미지 사라짐
		Pointers.Clear();

		circleImgIn.DOKill(false);
		circleImgIn.DOColor(Color.clear, 0f);
		for (int i = 0; i < pointerOrigin.Length; i++)
		{
			pointerOrigin[i].gameObject.SetActive(false);
		}


		Circle.DOScale(Vector3.one, 1f);
		circleImg.DOFade(1f, 0.5f).SetDelay(0.5f);
		circleImgIn.DOColor(color1, 0.5f).SetDelay(0.5f);//꼬리도 나타남.

		UM.halbaeblur(true);


		yield return new WaitForSeconds(0.5f);

		bgs.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		GenPointers();
		isWait = false;
	}



	/// <summary>
	/// The Magic objects active for the selected spell, chosen from magicOrigin in Init.
	/// </summary>
	public List<Magic> magic = new List<Magic>();

	public Magic[] magicOrigin;



}
