// The phone's part: starts the app's launcher activity as Android does, prints the alarms set, the
// notifications posted and the screen shown, waits for Enter, then sends the app to the background.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Support.V4.App;
using Xamarin.Forms;

namespace Launcher
{
	/// <summary>
	/// Finds the launcher as the first RendaTiaDroid type whose Activity attribute sets
	/// MainLauncher, then follows page containers down to the innermost current page and prints its
	/// logical children recursively.
	/// </summary>
	static class Program
	{
		static void Main()
		{
			var launcher = Assembly.Load("RendaTiaDroid").GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Android.App.Application.Context.StartActivity(launcher);

			foreach (var alarm in AlarmManager.Alarms)
			{
				Console.WriteLine("Alarm at " + DateTimeOffset.FromUnixTimeMilliseconds(alarm.Key).LocalDateTime.ToString("yyyy-MM-dd HH:mm"));
			}
			foreach (var posted in NotificationManagerCompat.Posted)
			{
				Console.WriteLine("Notification " + posted.Key + ": " + posted.Value.ContentText);
			}
			Page page = Xamarin.Forms.Application.Current.MainPage;
			Console.Write("Screen: " + page.GetType().Name);
			while (page is IPageContainer<Page>)
			{
				page = ((IPageContainer<Page>)page).CurrentPage;
				Console.Write(" > " + page.GetType().Name);
			}
			Console.WriteLine(" \"" + page.Title + "\"");
			Print(page, "  ");

			Console.WriteLine("Press Enter to leave the app.");
			Console.ReadLine();
			Activity.PauseResumed();
		}

		static void Print(Element element, string indent)
		{
			foreach (var child in ((IElementController)element).LogicalChildren)
			{
				string text = (child as Label)?.Text ?? (child as Button)?.Text;
				Console.WriteLine(indent + child.GetType().Name + (child.StyleId == null ? "" : " #" + child.StyleId) + (text == null ? "" : " \"" + text + "\""));
				Print(child, indent + "  ");
			}
		}
	}
}
