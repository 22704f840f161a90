/*
 * Analytics contract for screen names and category, action and label events.
 */
namespace RendaTia
{
	public interface IGoogleAnalyticsServices
	{
		void SetScreenOnGoogleAnalytics(string screenName);
		bool SetEventOnGoogleAnalytics(string category, string action, string label);
	}
}
