using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Percent;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new game in its own save folder, with the example's scene.</summary>
public abstract class World : IDisposable
{
	protected World()
	{
		EngineStandIn.Clear();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "spell-tests-" + Guid.NewGuid().ToString("N"));
		Application.openedURLs.Clear();
		CrossPromotion.ExtraData = null;
		Scene.Game();
	}

	protected static GameManager GM => Scene.GM;

	protected static void Restart()
	{
		EngineStandIn.Clear();
		Scene.Game();
	}

	/// <summary>A loopback port that nothing listens on.</summary>
	protected static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>All the experience a card holds, counted from Lv 1.</summary>
	protected static int TotalExp(int card)
	{
		int total = GM.MySpell_Exp[card];
		for (int lv = 1; lv < GM.MySpell_Lv[card]; lv++) total += GM.LvExpToUp(lv);
		return total;
	}

	public void Dispose()
	{
		EngineStandIn.Clear();
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}
}
