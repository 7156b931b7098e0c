using UnityEngine;

/// <summary>
/// The fusion menu: the list indices of the two picked cards, as strings.
/// </summary>
public class Popup_fusinoMenu : MonoBehaviour {
	public string FirstCard;
	public string SecondCard;
}
