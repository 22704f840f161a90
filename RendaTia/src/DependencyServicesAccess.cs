/*
 * Holds a static, writable AdMob interstitial ad-unit id string.
 */
namespace RendaTia
{
	public class DependencyServicesAccess
	{
		public static string AdMobInterstitial_AppRank = "ca-app-pub-0000000000000000/0000000000";
	}
}
