// Stand-in for Google Mobile Ads' AppLovin mediation adapter: the client type and the Android
// client's single instance, which AppLovinClientFactory hands out. It does no ad work.
namespace GoogleMobileAds.Common.Mediation.AppLovin
{
	public interface IAppLovinClient { }
}

namespace GoogleMobileAds.Android.Mediation.AppLovin
{
	public class AppLovinClient : GoogleMobileAds.Common.Mediation.AppLovin.IAppLovinClient
	{
		public static AppLovinClient Instance { get; } = new AppLovinClient();
	}
}
