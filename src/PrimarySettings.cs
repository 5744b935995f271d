/// <summary>
/// Groups an app's bundle identifier, alias and display name; as a struct, each copy holds its own
/// values.
/// </summary>
public struct PackageInfo {
	public string app_bundle;
	public string app_alias;
	public string app_name;
	/// <summary>
	/// Parameters are named, so callers can pass them in any order; omitted ones become empty
	/// strings rather than null.
	/// </summary>
	public PackageInfo(string bundle = "",string alias = "",string _name = ""){app_bundle = bundle; app_name =_name; app_alias = alias;}
}


/// <summary>
/// Static fields, initialized once per app domain and shared by every reader.
/// </summary>
public static class PrimarySettings {
	
	public static bool show_banner_on_disable = false;
	public static bool announce_local = true;
	public static bool receive_app_name = false;
    public static bool use_locale_override = false;
    public static string default_acc = "Лунтик+Moonzy+Барбоскины";
	/// <summary>
	/// Each of the three entries passes the same string as bundle and alias.
	/// </summary>
	public static System.Collections.Generic.List<PackageInfo> primary_set = new System.Collections.Generic.List<PackageInfo> {
		new PackageInfo(bundle : "com.talvelin.KidsBicycle",alias : "com.talvelin.KidsBicycle",_name : "Kids Bicycle"),
		new PackageInfo(bundle : "com.ValnoVik.HippoSkate",alias : "com.ValnoVik.HippoSkate",_name : "Kids Skateboard"),
		new PackageInfo(bundle : "com.ValnoVik.SnowGame",alias : "com.ValnoVik.SnowGame",_name : "Kids Winter Games")
	};

	/// <summary>
	/// Holds three languages; the trailing comma is valid C# initializer syntax.
	/// </summary>
	public static System.Collections.Generic.List<UnityEngine.SystemLanguage> supported_languages = new System.Collections.Generic.List<UnityEngine.SystemLanguage> {
		UnityEngine.SystemLanguage.English,
		UnityEngine.SystemLanguage.Russian,
		UnityEngine.SystemLanguage.Ukrainian,
	};
}
