/*
 * Builds a request URL by appending query parameters to the prefix given to the constructor. The
 * first parameter is introduced with a question mark and each later one with an ampersand, as
 * tracked by isFirstParameter. getUrl returns the text built so far.
 */
using UnityEngine;
using Percent;

namespace Percent.Http
{
	public class Parameter {
		string url;
		bool isFirstParameter = true;

		internal Parameter(string prefix)
		{
			url = prefix;
		}

		internal void addParamater(string key, string[] paramValues)
		{
			if (isFirstParameter)
			{
				url += PercentHttpConfig.QUERY_STRING + key + PercentHttpConfig.EQUAL + getSetOf(paramValues);
				isFirstParameter = false;
			}
			else
			{
				url += PercentHttpConfig.AND + key + PercentHttpConfig.EQUAL + getSetOf(paramValues);
			}
			
		}

		/// <summary>
		/// Joins the values with commas, so {"1","2"} gives "1,2". The array needs at least one
		/// element, because reading index 0 throws otherwise.
		/// </summary>
		private string getSetOf(string[] paramValues)
		{
			string str = paramValues[0];
			for (int i = 1; i < paramValues.Length; i++) {
				str += "," + paramValues[i];
			}

			return str;
		}

		internal void addParamater(string key, string paramValue)
		{
			if (isFirstParameter)
			{
				url += PercentHttpConfig.QUERY_STRING + key + PercentHttpConfig.EQUAL + paramValue;
				isFirstParameter = false;
			}
			else
			{
				url += PercentHttpConfig.AND + key + PercentHttpConfig.EQUAL + paramValue;
			}

		}

		/// <summary>
		/// For example, prefix "x" with ("a", {"1","2"}) and then ("b", 3) yields
		/// "x?a=1,2&amp;b=3".
		/// </summary>
		internal void addParamater(string key, int paramValue )
		{
			addParamater(key, paramValue.ToString());
		}

		internal string getUrl()
		{
			return url;
		}
	}
}
