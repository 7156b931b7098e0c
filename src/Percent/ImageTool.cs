using System.IO;
using UnityEngine;

namespace Percent {
	/// <summary>
	/// The SDK's image cache: a folder under Application.persistentDataPath.
	/// </summary>
	public class ImageTool {

		public static string CachePath {
			get { return Path.Combine(Application.persistentDataPath, "PercentImageCache"); }
		}

		/// <summary>
		/// Deletes the cache folder with all that is in it.
		/// </summary>
		public void deleteAllCache () {
			if (Directory.Exists(CachePath))
			{
				Directory.Delete(CachePath, true);
			}
		}
	}
}
