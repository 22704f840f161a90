/*
 * Holds the Xamarin Insights API key as a compile-time string constant.
 */
namespace RendaTia.Droid
{
	internal class XamarinInsights
	{
		public XamarinInsights ()
		{
		}
		public const string ApiKey = "YOUR_XAMARIN_INSIGHTS_API_KEY";
	}
}
