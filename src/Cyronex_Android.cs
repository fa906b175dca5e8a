using System.Globalization;

/// <summary>
/// The Android side of the platform: the device's language tag (for example "ko-KR").
/// </summary>
public static class Cyronex_Android
{
	public static string getLanguageLocale()
	{
		return CultureInfo.CurrentUICulture.Name;
	}
}
