// Stand-in for the PreciseLocale plug-in, which reads the device's locale; here it reads the
// current culture and region of System.Globalization.
using System.Globalization;

public static class PreciseLocale
{
    public static string GetLanguageID() { return CultureInfo.CurrentCulture.Name; }
    public static string GetLanguage() { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
    public static string GetRegion() { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
    public static string GetCurrencyCode() { return RegionInfo.CurrentRegion.ISOCurrencySymbol; }
    public static string GetCurrencySymbol() { return RegionInfo.CurrentRegion.CurrencySymbol; }
}
