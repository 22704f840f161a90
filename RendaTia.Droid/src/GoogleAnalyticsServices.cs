using System;
using RendaTia.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(GoogleAnalyticsServices))]
namespace RendaTia.Droid
{
    /// <summary>
    /// Sends the shared pages' screens and events to GAService; Initialize must have run first.
    /// </summary>
    public class GoogleAnalyticsServices : IGoogleAnalyticsServices
    {
        public void SetScreenOnGoogleAnalytics(string screenName)
        {
            GAService.GetGASInstance().Track_App_Page(screenName);
        }

        public bool SetEventOnGoogleAnalytics(string category, string action, string label)
        {
            try
            {
                GAService.GetGASInstance().Track_App_Event(category, action, label);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
