using Xamarin.Forms;

namespace RendaTia
{
	public class App : Application
	{
		public App ()
		{
			// The root page of your application

			CommonLib.GA_Tracker = DependencyService.Get<IGoogleAnalyticsServices>();

			// Read once at construction, before the home page is built, so pages created
			// afterwards see the value rather than the default of true.
			CommonLib.IsFirsttimeLoad = DependencyService.Get<IExtensionMethods>().IsAppFirstTimeLoad(); 
			// The home page sits inside a navigation page so that it can push the lesson list.
			NavigationPage navigationpage = new NavigationPage (new HomePage ());
			navigationpage.BarBackgroundColor = Color.FromRgb (44, 96, 137);
			navigationpage.BarTextColor = Color.White;
			MainPage =navigationpage;
		}

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
