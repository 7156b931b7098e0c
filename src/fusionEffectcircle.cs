using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The magic circle of a spell type: one sprite per type.
/// </summary>
public class fusionEffectcircle : MonoBehaviour {
	public Image circle;
	public Sprite[] circleSprites;

	public void init(int type)
	{
		circle.sprite = circleSprites [type];
	}
}
