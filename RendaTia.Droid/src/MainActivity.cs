/*
 * Hosts the Xamarin.Forms app as an Android activity and wires up analytics and daily reminders.
 * OnCreate starts the analytics service and logs a launch event, then initializes Forms. It copies
 * each view's StyleId into its accessibility description, loads the App, and configures a tracker
 * kept in static fields. Last, it schedules two daily wake-up alarms that broadcast to
 * AlarmReceiver. OnResume and OnPause log foreground and background events.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;

using Xamarin.Forms.Platform.Android;
using Java.Util;
using Android.Gms.Analytics;
using Xamarin.Forms;

namespace RendaTia.Droid
{
    /// <summary>
    /// Because rotation and screen-size changes are handled in place, the activity is not recreated
    /// on rotation, so OnCreate and its alarm scheduling do not run again then.
    /// </summary>
    [Activity(Label = "alrero - انجليزية", Icon = "@drawable/Zenmera_Icon", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, MainLauncher = false)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        public string TrackingId = "XX-XXXXXXXX-X";

        /// <summary>
        /// Static so other code can reach the analytics objects; both stay null until OnCreate has
        /// run past LoadApplication.
        /// </summary>
        public static GoogleAnalytics GAInstance;
        public static Tracker GATracker;

        public MainActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            GAService.GetGASInstance().Initialize(this);
            new GoogleAnalyticsServices().SetEventOnGoogleAnalytics("App event", "launch event", string.Empty);
            global::Xamarin.Forms.Forms.Init(this, bundle);

            // Runs for every native view Forms creates; views with a blank or null StyleId keep
            // their existing ContentDescription.
            Xamarin.Forms.Forms.ViewInitialized += (sender, e) =>
            {
                if (!string.IsNullOrWhiteSpace(e.View.StyleId))
                {
                    e.NativeView.ContentDescription = e.View.StyleId;
                }
            };

            LoadApplication(new App());

            GAInstance = GoogleAnalytics.GetInstance(Android.App.Application.Context);
            // Set dispatch period.
            GAInstance.SetLocalDispatchPeriod(20);
            GATracker = GAInstance.NewTracker(TrackingId);
            GATracker.EnableExceptionReporting(true);
            GATracker.EnableAdvertisingIdCollection(true);
            GATracker.EnableAutoActivityTracking(true);

           
            Calendar startDate = Calendar.GetInstance(Java.Util.TimeZone.Default);
            startDate.Set(CalendarField.Year, DateTime.Now.Year);
            // Java Calendar months are zero-based while DateTime.Month runs 1 to 12, so March (3)
            // is set as 2.
            startDate.Set(CalendarField.Month, DateTime.Now.Month - 1);
            startDate.Set(CalendarField.DayOfMonth, DateTime.Now.Day);
            startDate.Set(CalendarField.HourOfDay, 9);
            startDate.Set(CalendarField.Minute, 0);
            startDate.Set(CalendarField.Second, 0);
            // The first reminder is today at 9:00, or tomorrow once that time has passed.
            if (startDate.TimeInMillis <= Java.Lang.JavaSystem.CurrentTimeMillis())
                startDate.Add(CalendarField.DayOfMonth, 1);
            // Dividing and then multiplying by 1000 drops the leftover milliseconds the Calendar
            // kept from its creation time; 123,456 ms becomes 123 s, then 123,000 ms.
            long totalSeconds = startDate.TimeInMillis / 1000;
            Intent alarmIntent=new Intent(Forms.Context, typeof(AlarmReceiver));
            alarmIntent.PutExtra("message", "هذا وقت للتعلم! تعلم القليل من مفردات الآن");
            alarmIntent.PutExtra("title", string.Empty);
            alarmIntent.PutExtra("Id", 0);
            // Request code 0 keeps this PendingIntent distinct from the second alarm's code 1, so
            // both can exist at once. UpdateCurrent refreshes the extras when a matching one
            // already exists. Setting the alarm again on a later launch replaces the earlier alarm
            // rather than adding another.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Forms.Context, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);
            AlarmManager manager = (AlarmManager)Forms.Context.GetSystemService(Context.AlarmService);
            // The trigger is wall-clock time; it repeats every IntervalDay.
            manager.SetRepeating(AlarmType.RtcWakeup, totalSeconds * 1000, AlarmManager.IntervalDay, pendingIntent);
          


            Intent alarmIntent2 = new Intent(Forms.Context, typeof(AlarmReceiver));
            alarmIntent2.PutExtra("message", "هذا وقت للتعلم! راجع كلمات الامس والاسبوع الماضي");
            alarmIntent2.PutExtra("title", string.Empty);
            alarmIntent2.PutExtra("Id", 1);
            AlarmManager manager2 = (AlarmManager)Forms.Context.GetSystemService(Context.AlarmService);
            // Request code 1 separates this from the 9:00 alarm; reusing 0 would make both share
            // one PendingIntent and replace each other.
            PendingIntent pendingIntent2 = PendingIntent.GetBroadcast(Forms.Context, 1, alarmIntent2, PendingIntentFlags.UpdateCurrent);
            Calendar startDate2 = Calendar.GetInstance(Java.Util.TimeZone.Default);
            startDate2.Set(CalendarField.Year, DateTime.Now.Year);
            startDate2.Set(CalendarField.Month, DateTime.Now.Month - 1);
            startDate2.Set(CalendarField.DayOfMonth, DateTime.Now.Day);
            startDate2.Set(CalendarField.HourOfDay, 19);
            startDate2.Set(CalendarField.Minute, 0);
            startDate2.Set(CalendarField.Second, 0);
            // As with the first alarm: today at 19:00, or tomorrow once that time has passed.
            if (startDate2.TimeInMillis <= Java.Lang.JavaSystem.CurrentTimeMillis())
                startDate2.Add(CalendarField.DayOfMonth, 1);
            long totalSeconds2 = startDate2.TimeInMillis / 1000;
            manager2.SetRepeating(AlarmType.RtcWakeup, totalSeconds2 * 1000, AlarmManager.IntervalDay, pendingIntent2);


        }
        protected override void OnResume()
        {
            // The try also covers base.OnResume, so any exception from either call is silently
            // swallowed.
            try
            {
                base.OnResume();
                new GoogleAnalyticsServices().SetEventOnGoogleAnalytics("App event", "going to foreground", string.Empty);
            }
            catch
            {

            }
        }
        protected override void OnPause()
        {
            // As in OnResume, failures from the base call or the analytics event are ignored.
            try
            {
                base.OnPause();
                new GoogleAnalyticsServices().SetEventOnGoogleAnalytics("App event", "going to background", string.Empty);
            }
            catch
            {
            }
        }
    }
}
