using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The main screen: the old man's hands and blur, and the list of spell card slots.
/// </summary>
public class UIManager : MonoBehaviour {

	public Transform hand1;
	public Transform hand2;
	public GameObject blur;

	public List<GameObject> Cards = new List<GameObject>();

	GameManager GM;

	void Awake()
	{
		GM = GameManager.Instance;
	}

	/// <summary>
	/// Shakes both hands; the shake grows with the run's score.
	/// </summary>
	public void ShakeHand(int score)
	{
		hand1.DOKill (true);
		hand2.DOKill (true);
		hand1.DOShakePosition (0.5f, 10f + score * 0.1f, 10, 90, false, true);
		hand2.DOShakePosition (0.5f, 10f + score * 0.1f, 10, 90, false, true);
	}

	public void halbaeblur(bool on)
	{
		blur.SetActive (on);
	}

	/// <summary>
	/// Shows one card slot per owned spell, as Popup_passive.SetSpellList does.
	/// </summary>
	public void reListSpell()
	{
		for (int i = 0; i < Cards.Count; i++) {
			Cards [i].SetActive (i < GM.MySpell_Lv.Count);
		}
	}
}
