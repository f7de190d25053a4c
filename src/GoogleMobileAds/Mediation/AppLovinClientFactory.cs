using GoogleMobileAds.Common.Mediation.AppLovin;
using GoogleMobileAds.Android.Mediation.AppLovin;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// This class creates platform-specific AppLovin objects.
    /// </summary>
    public class AppLovinClientFactory
    {
        /// <summary>
        /// Creates an AppLovin SDK singleton instance.
        /// </summary>
        /// <returns>The AppLovin SDK singleton instance.</returns>
        public static IAppLovinClient AppLovinInstance()
        {
#if UNITY_EDITOR
            return null;
#elif UNITY_ANDROID
            return AppLovinClient.Instance;
#else
            return null;
#endif
        }
    }
}
