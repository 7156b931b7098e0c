// Stand-in for the PreciseLocale plug-in: the language, region and currency of the machine's current
// culture, read through .NET's CultureInfo and RegionInfo.
using System.Globalization;

public static class PreciseLocale
{
	static RegionInfo Region => CultureInfo.CurrentCulture.Name.Contains("-") ? new RegionInfo(CultureInfo.CurrentCulture.Name) : RegionInfo.CurrentRegion;

	public static string GetLanguageID() => GetLanguage() + "_" + GetRegion();
	public static string GetLanguage() => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
	public static string GetRegion() => Region.TwoLetterISORegionName;
	public static string GetCurrencyCode() => Region.ISOCurrencySymbol;
	public static string GetCurrencySymbol() => Region.CurrencySymbol;
}
