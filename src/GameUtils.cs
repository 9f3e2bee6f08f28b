/// <summary>
/// Public static strings named for the package, a more-apps link, and an e-mail's subject, version
/// and address.
/// </summary>
public class GameUtils {
	public static string PACKAGE_NAME = "YOUR_PACKAGE_NAME";
	public static string MORE_APPS_URL = "YOUR_MORE_APPS_URL";
	public static string EMAIL_SUBJECT = "YOUR_EMAIL_SUBJECT";
	public static string EMAIL_VERSION = "YOUR_EMAIL_VERSION";
	public static string EMAIL_ID = "YOUR_EMAIL_ID";
}
