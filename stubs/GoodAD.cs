// Stand-in for the ad network's plug-in: an ad is on screen from Show() until the player closes
// it (Close(), called by the host).
public static class GoodAD
{
	public static bool isShowing { get; private set; }
	public static void Show() { isShowing = true; }
	public static void Close() { isShowing = false; }
}
