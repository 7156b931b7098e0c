using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Passive-skill popup that shows one card per owned spell and, once a card is picked, lights the
/// elements that spell's type covers. Types 0–4 light one element and type 5 lights all five. Types
/// 6–15 light the same two elements that MergeType combines to make that type; for example, 6
/// lights 0 and 1.
/// </summary>
public class Popup_passive : MonoBehaviour {

	public Transform popup;
	public GameObject popupcontents;

	public bool isSelected;
	public int CurrentSelected;

	GameManager GM;
	public UIManager UM;

	public List<GameObject> Cards = new List<GameObject>();

	public passive_ele[] ele;

	float t = 0.5f;

	void Awake()
	{
		GM = GameManager.Instance;
	}

	/// <summary>
	/// Opens with the same drop-in as Popup_option and lists the cards with none selected.
	/// </summary>
	void OnEnable()
	{
		Popup_option.DropIn (popup, popupcontents, t);
		isSelected = false;
		SetSpellList ();
	}

	/// <summary>
	/// Called by a card's button with the card's index: selects it and lights its elements.
	/// </summary>
	public void SpellSelect(int N)
	{
		isSelected = true;
		CurrentSelected = N;
		setglow ();
	}

	/// <summary>
	/// Shows the first min(Cards.Count, MySpell_Lv.Count) cards; the rest stay hidden.
	/// </summary>
	void SetSpellList()
	{
		for (int i = 0; i < Cards.Count; i++) {
			Cards [i].SetActive (false);
		}

		for (int i = 0; i < Cards.Count; i++) {
			if (i < GM.MySpell_Lv.Count) {
				Cards [i].SetActive (true);
			}
		}

		setglow ();
	}

	void setglow()
	{
		// Every effect is cleared first, so only the current type's elements stay lit.
		for (int i = 0; i < ele.Length; i++) {
			ele [i].upFx.SetActive (false);
		}

		if (isSelected) {
			// CurrentSelected doubles as a card index and an index into GM.MySpell_Type.
			int type = GM.MySpell_Type [CurrentSelected];

			switch (type) {
			case 5:
				for (int i = 0; i < ele.Length; i++) {
					ele [i].upFx.SetActive (true);
				}
				break;
			case 6:
				ele [0].upFx.SetActive (true);
				ele [1].upFx.SetActive (true);
				break;
			case 7:
				ele [0].upFx.SetActive (true);
				ele [2].upFx.SetActive (true);
				break;
			case 8:
				ele [0].upFx.SetActive (true);
				ele [3].upFx.SetActive (true);
				break;
			case 9:
				ele [0].upFx.SetActive (true);
				ele [4].upFx.SetActive (true);
				break;
			case 10:
				ele [1].upFx.SetActive (true);
				ele [2].upFx.SetActive (true);
				break;
			case 11:
				ele [1].upFx.SetActive (true);
				ele [3].upFx.SetActive (true);
				break;
			case 12:
				ele [1].upFx.SetActive (true);
				ele [4].upFx.SetActive (true);
				break;
			case 13:
				ele [2].upFx.SetActive (true);
				ele [3].upFx.SetActive (true);
				break;
			case 14:
				ele [2].upFx.SetActive (true);
				ele [4].upFx.SetActive (true);
				break;
			case 15:
				ele [3].upFx.SetActive (true);
				ele [4].upFx.SetActive (true);
				break;
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				ele [type].upFx.SetActive (true);
				break;
			}
		}

		for (int i = 0; i < Cards.Count; i++) {
			Cards [i].GetComponent<Spell>().glows.enabled = true;
			Cards [i].GetComponent<Spell>().cg.alpha = 1;
			Cards[i].GetComponent<Spell>().used.SetActive(false);
			// With a selection, the other visible cards lose their glow and drop to half alpha.
			// Without one, all cards stay at full alpha.
			if (Cards [i].activeSelf && isSelected) {
				if (i != CurrentSelected) {
					Cards [i].GetComponent<Spell>().glows.enabled = false;
					Cards [i].GetComponent<Spell>().cg.alpha = 0.5f;
					Cards [i].GetComponent<Spell>().used.SetActive (false);
				} else {
					Cards [i].GetComponent<Spell>().glows.enabled = true;
					Cards [i].GetComponent<Spell>().cg.alpha = 1;
					Cards [i].GetComponent<Spell>().used.SetActive (false);
				}
			} else {
				Cards [i].GetComponent<Spell>().glows.enabled = true;
				Cards [i].GetComponent<Spell>().cg.alpha = 1;
				Cards [i].GetComponent<Spell>().used.SetActive (false);
			}
		}
	}
}
