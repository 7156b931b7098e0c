using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the player's game across scenes: the owned spell cards as three parallel lists, soul, records,
/// the fusion count and the sound flags. Loads the saved game in Awake; Save writes it through ObscuredPrefs,
/// and the game is saved when the player quits.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public int stage = 1;
	public int Soul;
	public int TopStage;
	public int TopExp;
	public int fussionN;
	public int SeletedSpell;
	public bool isPlaying;

	public List<int> MySpell_Type = new List<int>();
	public List<int> MySpell_Lv = new List<int>();
	public List<int> MySpell_Exp = new List<int>();

	public Color[] SpellColor;
	public Sprite[] enemysprite;
	public Sprite[] enemyBosssprite;

	public bool BgmOn = true;
	public bool FxOn = true;
	public AudioSource bgmSource;
	public AudioSource fxSource;
	public AudioClip checkClip, restClip, failClip, lvupClip, buffClip, buttonClip;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		// A new game owns the five base spells, types 0 to 4, at Lv 1.
		MySpell_Type = LoadList("MySpell_Type", "0,1,2,3,4");
		MySpell_Lv = LoadList("MySpell_Lv", "1,1,1,1,1");
		MySpell_Exp = LoadList("MySpell_Exp", "0,0,0,0,0");
		Soul = ObscuredPrefs.GetInt("Soul", 0);
		TopStage = ObscuredPrefs.GetInt("TopStage", 0);
		TopExp = ObscuredPrefs.GetInt("TopExp", 0);
		fussionN = ObscuredPrefs.GetInt("fussionN", 0);
		BgmOn = ObscuredPrefs.GetInt("BgmOn", 1) == 1;
		FxOn = ObscuredPrefs.GetInt("FxOn", 1) == 1;
		SetVol();
	}

	List<int> LoadList(string key, string newGame)
	{
		List<int> list = new List<int>();
		foreach (string s in ObscuredPrefs.GetString(key, newGame).Split(','))
		{
			if (s != "")
				list.Add(int.Parse(s));
		}
		return list;
	}

	public void Save()
	{
		ObscuredPrefs.SetString("MySpell_Type", string.Join(",", MySpell_Type));
		ObscuredPrefs.SetString("MySpell_Lv", string.Join(",", MySpell_Lv));
		ObscuredPrefs.SetString("MySpell_Exp", string.Join(",", MySpell_Exp));
		ObscuredPrefs.SetInt("Soul", Soul);
		ObscuredPrefs.SetInt("TopStage", TopStage);
		ObscuredPrefs.SetInt("TopExp", TopExp);
		ObscuredPrefs.SetInt("fussionN", fussionN);
		ObscuredPrefs.SetInt("BgmOn", BgmOn ? 1 : 0);
		ObscuredPrefs.SetInt("FxOn", FxOn ? 1 : 0);
	}

	void OnApplicationQuit()
	{
		Save();
	}

	public void AddSoul(int n)
	{
		Soul += n;
	}

	/// <summary>
	/// The exp that level lv needs to rise: 50 a level, so Lv 1 needs 50 and Lv 4 needs 200.
	/// </summary>
	public int LvExpToUp(int lv)
	{
		return lv * 50;
	}

	public float expfloat(int i)
	{
		return MySpell_Exp[i] * 1f / LvExpToUp(MySpell_Lv[i]);
	}

	/// <summary>
	/// The {level, exp} of a fused card: the whole experience of both cards, counted from Lv 1, carried
	/// through the levels again as CircleManager.overAndGetExp does.
	/// </summary>
	public int[] ReturnLvExp(int lv1, int exp1, int lv2, int exp2)
	{
		int total = WholeExp(lv1, exp1) + WholeExp(lv2, exp2);
		int lv = 1;
		while (total >= LvExpToUp(lv))
		{
			total -= LvExpToUp(lv);
			lv++;
		}
		return new int[] { lv, total };
	}

	int WholeExp(int lv, int exp)
	{
		for (int i = 1; i < lv; i++)
			exp += LvExpToUp(i);
		return exp;
	}

	public void NewSpell(int type, int lv, int exp)
	{
		MySpell_Type.Add(type);
		MySpell_Lv.Add(lv);
		MySpell_Exp.Add(exp);
	}

	/// <summary>
	/// Puts a broken card back at its old index.
	/// </summary>
	public void ReSpell(int index, int type, int lv, int exp)
	{
		MySpell_Type.Insert(index, type);
		MySpell_Lv.Insert(index, lv);
		MySpell_Exp.Insert(index, exp);
	}

	public void SetVol()
	{
		bgmSource.volume = BgmOn ? 1f : 0f;
		fxSource.volume = FxOn ? 1f : 0f;
	}

	public void CheckSound() { fxSource.PlayOneShot(checkClip); }
	public void RestSound() { fxSource.PlayOneShot(restClip); }
	public void failSound() { fxSource.PlayOneShot(failClip); }
	public void lvupSound() { fxSource.PlayOneShot(lvupClip); }
	public void buffSound() { fxSource.PlayOneShot(buffClip); }
	public void buttonSound() { fxSource.PlayOneShot(buttonClip); }
}
