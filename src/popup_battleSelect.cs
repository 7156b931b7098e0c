using UnityEngine;

/// <summary>
/// The battle select popup; no script calls a member of it.
/// </summary>
public class popup_battleSelect : MonoBehaviour {
}
