using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A spell card slot: its fade group, the "used" mark and the glow.
/// </summary>
public class Spell : MonoBehaviour {
	public CanvasGroup cg;
	public GameObject used;
	public Image glows;
}
