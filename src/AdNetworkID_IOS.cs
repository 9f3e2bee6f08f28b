/// <summary>
/// Static iOS ids; UnlockId joins the package and ".unlockall" once, at type initialization.
/// </summary>
public class AdNetworkID_IOS {
	public static string APP_PACKAGE_IOS = "YOUR_APP_PACKAGE_IOS";
	public static string UnlockId = APP_PACKAGE_IOS + ".unlockall";
	public static string APP_STORE_URL = "YOUR_APP_STORE_URL";
}
