using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of a spell type: one sprite per type.
/// </summary>
public class TypeIcon : MonoBehaviour {
	public Image icon;
	public Sprite[] iconSprites;

	public void init(int type)
	{
		icon.sprite = iconSprites [type];
	}
}
