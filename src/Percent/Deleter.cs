/*
 * On Awake, wipes all PlayerPrefs and the ImageTool image cache, each only when its inspector flag
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Percent {
	public class Deleter : MonoBehaviour {

		public bool playerPref;
		public bool imageCache;

		void Awake () {
			if (playerPref)
			{
				PlayerPrefs.DeleteAll();
			}

			if (imageCache)
			{
				ImageTool imageTool = new ImageTool();
				imageTool.deleteAllCache();
			}
		}
	}
}
