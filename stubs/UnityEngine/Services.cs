// Stand-in for Unity's events, scene manager, Application, PlayerPrefs and UnityWebRequest. PlayerPrefs are
// kept as JSON in a file under Application.persistentDataPath, so saved data outlives a run; a web request
// is made with .NET's HttpClient when it is sent, and its coroutine goes on in the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke()
		{
			foreach (var call in calls.ToArray()) call();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;
		public static Scene GetActiveScene() => active;

		/// <summary>The current scene's objects go, those kept by DontDestroyOnLoad stay; no scene content is loaded.</summary>
		public static void LoadScene(string sceneName)
		{
			// Objects go at once here; Unity's LoadScene completes in the next frame.
			EngineStandIn.Unload(false);
			active = new Scene { name = sceneName };
		}
	}
}

namespace UnityEngine
{
	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string>();
		public static string identifier { get; set; } = "com.example.game";
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static void OpenURL(string url) => openedURLs.Add(url);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string file;

		static Dictionary<string, string> Data
		{
			get
			{
				var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (path != file)
				{
					file = path;
					data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			Data.Clear();
			Write();
		}

		static void Set(string key, string value)
		{
			Data[key] = value;
			// Written at once here; Unity's PlayerPrefs keeps changes in memory until Save or
			// quit.
			Write();
		}

		static void Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(data));
		}
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		public enum Result { Success, ConnectionError, ProtocolError }

		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;

		UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);
		public Result result { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public AsyncOperation SendWebRequest()
		{
			try
			{
				using var response = client.GetAsync(url).GetAwaiter().GetResult();
				downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
			{
				result = Result.ConnectionError;
			}
			return new AsyncOperation();
		}
	}

	public class DownloadHandler
	{
		public string text { get; internal set; }
	}
}
