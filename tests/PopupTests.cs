/*
 * Exercises the options popup (sound toggles, hidden souls and links), the social links that come
 * from CrossPromotion's server or fall back to fixed ones, and the passive popup's element lights.
 * Options get a free loopback port unless a test serves the stub answer itself through
 * HttpListener.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Percent;
using UnityEngine;
using Xunit;

public class PopupTests : World
{
	[Fact]
	public void OptionsDropInToggleSoundGiveHiddenSoulOnceAndOpenLinks()
	{
		var option = Scene.Option("http://127.0.0.1:" + FreePort());
		option.gameObject.SetActive(true);
		// After 1.5 seconds the drop-in has finished at full scale, and the button sound has
		// played.
		EngineStandIn.Seconds(1.5f);
		Assert.True(option.popupcontents.activeSelf);
		Assert.Equal(1f, option.popup.localScale.x, 3);
		Assert.Same(GM.buttonClip, GM.fxSource.lastPlayed);

		// True toggles music and false toggles effects. Each change is read a frame later through
		// the volumes and sprites.
		option.SoundOnOff(true);
		EngineStandIn.Frames(1);
		Assert.False(GM.BgmOn);
		Assert.Equal(0f, GM.bgmSource.volume);
		Assert.Same(option.music_off, option.music.sprite);
		Assert.Same(option.fx_on, option.fx.sprite);
		option.SoundOnOff(false);
		option.SoundOnOff(true);
		EngineStandIn.Frames(1);
		Assert.True(GM.BgmOn);
		Assert.False(GM.FxOn);
		Assert.Equal(1f, GM.bgmSource.volume);
		Assert.Equal(0f, GM.fxSource.volume);
		Assert.Same(option.fx_off, option.fx.sprite);

		// No Quit comes before this Restart, so the five presses count for nothing after it. Four
		// presses give no souls, the fifth gives 1000 and a sixth gives none.
		for (int i = 0; i < 5; i++) option.HiddenSoul();
		Restart();
		option = Scene.Option("http://127.0.0.1:" + FreePort());
		option.gameObject.SetActive(true);
		for (int i = 0; i < 4; i++) option.HiddenSoul();
		Assert.Equal(0, GM.Soul);
		option.HiddenSoul();
		Assert.Equal(1000, GM.Soul);
		option.HiddenSoul();
		Assert.Equal(1000, GM.Soul);

		// Each of the three link methods must open a different URL.
		option.openurl();
		option.openmore();
		option.openyoutube();
		Assert.Equal(3, Application.openedURLs.Distinct().Count());
	}

	[Theory]
	[InlineData(true, "https://social.example/percent-standin-page", "https://video.example/percent-standin-channel")]
	[InlineData(false, "https://social.example/studio-page", "https://video.example/channel/studio-channel")]
	public async Task TheSocialLinksComeFromThePercentServerElseTheFixedOnes(bool serverUp, string facebook, string youtube)
	{
		// When serverUp is false the port has no listener, so the promotion load fails and the
		// fixed links are used.
		int port = FreePort();
		using var server = new HttpListener();
		string asked = null;
		Task answer = Task.CompletedTask;
		if (serverUp)
		{
			server.Prefixes.Add($"http://127.0.0.1:{port}/");
			server.Start();
			// Answers a single request with the stub file, recording the request's path and query.
			answer = Task.Run(() =>
			{
				var context = server.GetContext();
				asked = context.Request.RawUrl;
				context.Response.OutputStream.Write(File.ReadAllBytes(StubServerAnswer()));
				context.Response.Close();
			});
		}
		var option = Scene.Option($"http://127.0.0.1:{port}");
		bool? loaded = null;
		// onLoadData reports whether the load worked; a null here would mean it never fired.
		CrossPromotion.instance.onLoadData += ok => loaded = ok;
		option.gameObject.SetActive(true);
		EngineStandIn.Frames(3);
		// The five-second bound keeps a request that never arrives from hanging the test.
		await answer.WaitAsync(System.TimeSpan.FromSeconds(5));
		Assert.Equal(serverUp, loaded);
		Assert.Equal(serverUp ? "/v3?i=com.example.game" : null, asked);
		option.openFB();
		option.openyt();
		Assert.Equal(new[] { facebook, youtube }, Application.openedURLs);
	}

	[Fact]
	public void PassiveLightsThePickedCardsElementsAndDimsTheOthers()
	{
		// Three cards of types 5, 7 and 3 replace the default five.
		GM.MySpell_Type = new() { 5, 7, 3 };
		GM.MySpell_Lv = new() { 1, 1, 1 };
		GM.MySpell_Exp = new() { 0, 0, 0 };
		var passive = Scene.Passive();
		passive.gameObject.SetActive(true);
		EngineStandIn.Seconds(1.1f);
		Assert.True(passive.popupcontents.activeSelf);
		Assert.Equal(3, passive.Cards.Count(c => c.activeSelf));
		Assert.DoesNotContain(passive.ele, e => e.upFx.activeSelf);

		// The elements lit for each card: type 5 lights all five, type 7 lights 0 and 2, and type
		// 3 lights 3. The picked card stays at alpha 1 and the others dim to 0.5.
		string[] lit = { "0,1,2,3,4", "0,2", "3" };
		for (int card = 0; card < 3; card++)
		{
			passive.SpellSelect(card);
			Assert.Equal(lit[card], string.Join(",", Enumerable.Range(0, 5).Where(i => passive.ele[i].upFx.activeSelf)));
			for (int i = 0; i < 3; i++) Assert.Equal(i == card ? 1f : 0.5f, passive.Cards[i].GetComponent<Spell>().cg.alpha);
		}
	}

	static string StubServerAnswer()
	{
		// Walks up from the test binary's folder to the first folder that holds the stub answer
		// file.
		var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "stubs", "percent-server", "v3"))) dir = dir.Parent;
		return Path.Combine(dir.FullName, "stubs", "percent-server", "v3");
	}
}
