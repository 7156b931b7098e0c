using UnityEngine;

/// <summary>
/// One element slot of the passive popup; upFx is its light.
/// </summary>
public class passive_ele : MonoBehaviour {
	public GameObject upFx;
}
