// Stand-in for the Lobi community service's plug-in: it shows the player's profile and keeps the
// account name it is given.
public static class Lobi
{
	public static bool profileShown { get; private set; }
	public static string accountName { get; private set; }
	public static void PresentProfile() { profileShown = true; }
	public static void ChangeAccountName(string name) { accountName = name; }
	internal static void Reset() { profileShown = false; accountName = null; }
}
