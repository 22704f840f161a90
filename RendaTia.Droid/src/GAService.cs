/*
 * Shared Google Analytics wrapper. GetGASInstance lazily creates one object, Initialize creates
 * the tracker, and the Track methods send screen views, events and exceptions through it, echoing
 * each to the console. The analytics instance and tracker are static, so every caller shares them.
 */
using System;
using Android.Content;
using Android.Gms.Analytics;
using Android.Gms.Analytics.HitBuilders;

namespace RendaTia.Droid
{
	public class GAService
	{
		private GAService ()
		{
		}
		static GoogleAnalytics GAInstance;
		static Tracker GATracker;
		static GAService thisRef;

		public static GAService GetGASInstance ()
		{

			if (thisRef == null) {
				thisRef = new GAService ();
			}
			return thisRef;

		}

		public void Initialize (Context AppContext)
		{

			GAInstance = GoogleAnalytics.GetInstance (AppContext.ApplicationContext);
			// Queued hits are dispatched every 10 seconds.
			GAInstance.SetLocalDispatchPeriod (10);
			GATracker = GAInstance.NewTracker(CommonLib.GoogleAnalyticsKey);
			GATracker.EnableExceptionReporting (true);
			GATracker.EnableAdvertisingIdCollection (true);
			GATracker.EnableAutoActivityTracking (true);
		}

		/// <summary>
		/// Every Track method needs Initialize to have run first; until then GATracker is null and
		/// the call throws a NullReferenceException.
		/// </summary>
		public void Track_App_Page (string PageNameToTrack)
		{
			// The screen name stays set on the tracker and is attached to later hits as well, not
			// only this screen view.
			GATracker.SetScreenName (PageNameToTrack);
			GATracker.Send (new ScreenViewBuilder().Build());
			System.Console.WriteLine ("Track_App_Page: " + PageNameToTrack);
		}

		public void Track_App_Event (string GAEventCategory, string EventToTrack, string EventLabel)
		{
			var eventBuilder = new EventBuilder ();
			eventBuilder.SetCategory (GAEventCategory);
			eventBuilder.SetAction (EventToTrack);
			eventBuilder.SetLabel (EventLabel);
			GATracker.Send (eventBuilder.Build ());
			System.Console.WriteLine ("Track_App_Event:" + GAEventCategory + ", " + EventToTrack + ", " + EventLabel);
		}

		public void Track_App_Exception (string ExceptionMessageToTrack, bool isFatalException)
		{
			var exceptionBuilder = new ExceptionBuilder ();
			exceptionBuilder.SetDescription (ExceptionMessageToTrack);
			exceptionBuilder.SetFatal (isFatalException);
			GATracker.Send (exceptionBuilder.Build ());
			System.Console.WriteLine ("Track_App_Exception:" + ExceptionMessageToTrack);
		}
	}
}
