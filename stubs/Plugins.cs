// Plain stand-ins for the ad service (AdMob) and the Android share and rate-us plug-in: each prints what it is given.
public class AdMobScript {
	public static AdMobScript _instanse = new AdMobScript();
	public void ShowIntertitsal() { System.Console.WriteLine("interstitial shows"); }
}
public class AndroidSocialGate {
	public static void StartShareIntent(string caption, string message, string image) {
		System.Console.WriteLine("share: " + caption + " | " + message);
	}
}
public class AndroidRateUsPopUp {
	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		System.Console.WriteLine("rate popup: " + title + " | " + message + " | " + url);
		return new AndroidRateUsPopUp();
	}
}
