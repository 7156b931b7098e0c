/*
 * Options popup that opens with a drop-in animation, toggles music and effects, and opens external
 * pages. The social links start empty and are filled in when CrossPromotion reports its extra
 * data; until then, fixed addresses are used. A persistent tap counter grants a one-time soul
 * reward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Percent;
using CodeStage.AntiCheat.ObscuredTypes;

public class Popup_option : MonoBehaviour {
	public Transform popup;
	public GameObject popupcontents;
	GameManager GM;
	public UIManager UM;

	public Sprite music_on;
	public Sprite music_off;
	public Sprite fx_on;
	public Sprite fx_off;

	public Image music;
	public Image fx;

	string fburl;
	string yturl;

	float t=0.5f;

	// Use this for initialization
	void Start () {
		fburl = string.Empty;
		yturl = string.Empty;
		// The social links stay empty unless this callback later fills them.
		CrossPromotion.instance.onLoadData += onLoadExtraData;
	}

	public void onLoadExtraData(bool isSuccess)
	{
		if (CrossPromotion.ExtraData != null)
		{
			fburl = CrossPromotion.ExtraData.GetString("facebook");
			yturl = CrossPromotion.ExtraData.GetString("youtube");
		}
	}

	public void openFB()
	{
		Debug.Log (fburl);
		if (fburl != string.Empty) {
			Application.OpenURL (fburl);
		} else {
			Application.OpenURL ("https://social.example/studio-page");
		}
	}

	public void openyt()
	{
		if (yturl != string.Empty) {
			Application.OpenURL (yturl);
		} else {
			Application.OpenURL ("https://video.example/channel/studio-channel");
		}
	}

	void Awake()
	{
		GM = GameManager.Instance;
		// Read in Awake so the count carries over between sessions.
		hidden = ObscuredPrefs.GetInt ("hidden", 0);
	}

	public void ShowRank()
	{
		ThirdpartyManager.Instance.ShowLeaderBoard ();
	}

	void OnEnable()
	{
		DropIn (popup, popupcontents, t);
		GM.buttonSound ();
	}

	/// <summary>
	/// The popups' opening animation, shared with Popup_passive.
	/// </summary>
	public static void DropIn(Transform popup, GameObject popupcontents, float t)
	{
		popupcontents.SetActive (false);
		popup.DOKill ();
		popup.localScale = Vector3.one;
		popup.DOLocalMoveY (-2000, 0, false);
		popup.DOLocalMoveY (0, t).SetEase (Ease.OutBack);
		popup.DOScaleX (0, t * 0.5f).SetEase (Ease.Linear).SetDelay (t + 0.3f).OnComplete(()=>{
			popupcontents.SetActive(true);
			popup.DOScaleX(1,t * 0.5f).SetEase(Ease.Linear);
		});
	}

	void OnDisable()
	{
		
		GM.buttonSound ();
	}

	int hidden;
	public void HiddenSoul()
	{
		hidden++;
		// The check is for exactly 10 and the saved count keeps rising, so the 1000 souls are
		// granted once.
		if (hidden == 10) {
			GM.AddSoul (1000);
		}
		ObscuredPrefs.SetInt ("hidden", hidden);
	}

	void LateUpdate()
	{
		// Runs every frame, so the icons follow GM's flags however those flags get changed.
		if (GM.FxOn) {
			fx.sprite = fx_on;
		} else {
			fx.sprite = fx_off;
		}
		if (GM.BgmOn) {
			music.sprite = music_on;
		} else {
			music.sprite = music_off;
		}
	}

	public void SoundOnOff(bool isBGM)
	{
		if (isBGM) {
			GM.BgmOn = !GM.BgmOn;
		} else {
			GM.FxOn = !GM.FxOn;
		}
		// Flips the chosen flag and then has GM apply the volumes.
		GM.SetVol ();
	}

	string url;

	public void openurl()
	{
		url = "https://store.example/apps/details?id=com.example.game";
		Application.OpenURL (url);	
	}
	public void openyoutube()
	{
		Application.OpenURL ("https://video.example/channel/studio-channel");	
	}
	public void openmore()
	{
		url = "https://store.example/apps/dev?id=0000000000000000000";
		Application.OpenURL (url);	
	}
}
