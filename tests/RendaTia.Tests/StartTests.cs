/*
 * Starts the app through Device.Start and reads back what it left: the page shown, the alarms
 * scheduled, the notifications posted, the activity resumed and the tracker hits. Each test starts
 * the app itself before inspecting these shared holders.
 */
using System;
using System.Linq;
using Android.App;
using Android.Support.V4.App;
using RendaTia.Droid;
using Xamarin.Forms;
using Xunit;

namespace RendaTia.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheHomePageWithItsThreeLevels()
		{
			Device.Start();

			var home = Assert.IsType<HomePage>(Device.Shown);
			// Each level stack's first child must be a Label, read in this order.
			var levels = new[] { "stackFirst", "stackSecond", "stackThird" }.Select(n => ((Label)Device.Find<StackLayout>(home, n).Children[0]).Text);
			Assert.Equal(new[] { "الابتدائيّ", "المتوسّط", "فوق المتوسّط" }, levels);
		}

		[Fact]
		public void RemindersArePostedAndOpenTheApp()
		{
			Device.Start();
			Assert.Empty(NotificationManagerCompat.Posted);
			var alarms = AlarmManager.Alarms.ToList();
			// Alarm keys are trigger times in Unix milliseconds; in local time they must fall at
			// 9:00 and 19:00 within the next day.
			var times = alarms.Select(a => DateTimeOffset.FromUnixTimeMilliseconds(a.Key).LocalDateTime).ToList();
			Assert.Equal(new[] { new TimeSpan(9, 0, 0), new TimeSpan(19, 0, 0) }, times.Select(t => t.TimeOfDay));
			Assert.All(times, t => Assert.InRange(t, DateTime.Now, DateTime.Now.AddDays(1)));

			// The device's clock reaches each reminder's time.
			alarms.ForEach(a => a.Value.Send());
			// Once fired, the reminders are expected under ids 0 and 1, matched to the two
			// messages in that order.
			var posted = NotificationManagerCompat.Posted;
			Assert.Equal(new[] { 0, 1 }, posted.Keys);
			Assert.Equal("هذا وقت للتعلم! تعلم القليل من مفردات الآن", posted[0].ContentText);
			Assert.Equal("هذا وقت للتعلم! راجع كلمات الامس والاسبوع الماضي", posted[1].ContentText);

			// Sending the second reminder's content intent must resume a new MainActivity, not the
			// one already running.
			var running = Activity.Resumed;
			posted[1].ContentIntent.Send();
			Assert.IsType<MainActivity>(Activity.Resumed);
			Assert.NotSame(running, Activity.Resumed);
		}

		[Fact]
		public void LaunchEventAndHomeScreenReachTheTracker()
		{
			Device.Start();

			// Each hit is a map of tracker fields; one launch must yield both the launch event and
			// the Home Screen view.
			var hits = Device.Hits;
			Assert.Contains(hits, h => h["type"] == "event" && h["category"] == "App event" && h["action"] == "launch event");
			Assert.Contains(hits, h => h["type"] == "screenview" && h["screen"] == "Home Screen");
		}
	}
}
