/*
 * At start, fills this object's Text with the device language ID, language, region and currency
 * code and symbol from PreciseLocale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreciseLocaleText : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		GetComponent<Text>().text = string.Format("LANGUAGE ID: {0} \nLANGUAGE: {1} \n REGION: {2} \n CURRENCY CODE: {3} \n CURRENCY SYMBOL: {4}",
			PreciseLocale.GetLanguageID(),
			PreciseLocale.GetLanguage(),
			PreciseLocale.GetRegion(),
			PreciseLocale.GetCurrencyCode(),
			PreciseLocale.GetCurrencySymbol());
	}
	
}
