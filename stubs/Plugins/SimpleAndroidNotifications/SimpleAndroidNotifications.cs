// Stand-in for the Simple Android Notifications plug-in: BundleMarketData.cs imports its namespace and calls
// nothing from it, and there is no device to notify here.
namespace Assets.SimpleAndroidNotifications
{
}
