using System;
using System.Collections;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Networking;
using Percent.Http;

namespace Percent {
	/// <summary>
	/// Loads the cross-promotion data of this app from the Percent server once, at Start. onLoadData is
	/// raised with true when the answer has arrived and ExtraData holds its extraData object, else false.
	/// </summary>
	public class CrossPromotion : MonoBehaviour {

		public static CrossPromotion instance;
		public static JsonData ExtraData;

		public Action<bool> onLoadData;

		/// <summary>
		/// The server; runs and tests point it at this machine.
		/// </summary>
		public string host = PercentHttpConfig.HOST;

		void Awake () {
			instance = this;
		}

		IEnumerator Start () {
			Parameter parameter = new Parameter(host + PercentHttpConfig.GET_REQ_V3);
			parameter.addParamater(PercentHttpConfig.REQ_RESOURCE_IDENTIFIER, Application.identifier);

			UnityWebRequest request = UnityWebRequest.Get(parameter.getUrl());
			yield return request.SendWebRequest();

			bool isSuccess = false;
			if (request.result == UnityWebRequest.Result.Success)
			{
				try
				{
					JsonElement extra;
					if (JsonDocument.Parse(request.downloadHandler.text).RootElement.TryGetProperty(PercentHttpConfig.RES_PARAM_EXTRA_DATA, out extra))
					{
						ExtraData = new JsonData(extra);
						isSuccess = true;
					}
				}
				catch (JsonException e)
				{
					Debug.Log(e.Message);
				}
			}

			if (onLoadData != null)
			{
				onLoadData(isSuccess);
			}
		}
	}
}
