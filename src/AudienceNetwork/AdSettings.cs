/*
 * Static entry points for ad configuration that pass each argument unchanged to
 * AdSettingsBridge.Instance; GetBidderToken returns whatever that bridge returns.
 */
namespace AudienceNetwork
{
    public class AdSettings
    {
        public static void AddTestDevice(string deviceID)
        {
            AdSettingsBridge.Instance.addTestDevice(deviceID);
        }

        public static void SetUrlPrefix(string urlPrefix)
        {
            AdSettingsBridge.Instance.setUrlPrefix(urlPrefix);
        }

        public static void SetIsChildDirected(bool isChildDirected)
        {
            AdSettingsBridge.Instance.setIsChildDirected(isChildDirected);
        }

        public static string GetBidderToken()
        {
            return AdSettingsBridge.Instance.getBidderToken();
        }
    }
}
