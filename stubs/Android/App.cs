// Stand-in for the Android.App types of Mono.Android that the app calls: activities and their
// lifecycle, alarms, pending intents and notifications.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public bool MainLauncher { get; set; }
	}

	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}

	public class ActionBar : Java.Lang.Object
	{
		public Drawable Icon { get; private set; }

		public void SetIcon(Drawable icon)
		{
			Icon = icon;
		}
	}

	public class Activity : Context
	{
		/// <summary>
		/// The activity in the foreground (stand-in only).
		/// </summary>
		public static Activity Resumed { get; private set; }

		public Intent Intent { get; private set; }
		public ActionBar ActionBar { get; } = new ActionBar();
		public bool IsFinishing { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		public void Finish()
		{
			IsFinishing = true;
		}

		/// <summary>
		/// What the device does for StartActivity: creates the activity and, unless it finished
		/// in OnCreate, pauses the one in front and resumes the new one.
		/// </summary>
		internal static void Launch(Intent intent)
		{
			// The app's data folder (Personal) is always there on a device.
			Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			activity.OnCreate(null);
			if (!activity.IsFinishing)
			{
				PauseResumed();
				Resumed = activity;
				activity.OnResume();
			}
		}

		/// <summary>
		/// Sends the activity in front to the background, as when the user leaves the app.
		/// </summary>
		public static void PauseResumed()
		{
			if (Resumed != null)
			{
				Resumed.OnPause();
				Resumed = null;
			}
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0
	}

	public class AlarmManager : Java.Lang.Object
	{
		public const long IntervalDay = 86400000;

		/// <summary>
		/// The alarms set, each with the wall-clock time it first goes off (stand-in only).
		/// </summary>
		public static readonly List<KeyValuePair<long, PendingIntent>> Alarms = new List<KeyValuePair<long, PendingIntent>>();

		/// <summary>
		/// An alarm whose time has passed goes off at once; later ones are only kept, as no clock runs.
		/// </summary>
		public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
		{
			lock (Alarms)
			{
				Alarms.Add(new KeyValuePair<long, PendingIntent>(triggerAtMillis, operation));
			}
			if (triggerAtMillis <= Java.Lang.JavaSystem.CurrentTimeMillis())
			{
				operation.Send();
			}
		}
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 134217728,
		CancelCurrent = 268435456
	}

	public class PendingIntent : Java.Lang.Object
	{
		readonly Context context;
		readonly Intent intent;
		readonly bool broadcast;

		PendingIntent(Context context, Intent intent, bool broadcast)
		{
			this.context = context;
			this.intent = intent;
			this.broadcast = broadcast;
		}

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, intent, true);
		}

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, intent, false);
		}

		/// <summary>
		/// Delivers a broadcast to its receiver, or starts an activity.
		/// </summary>
		public void Send()
		{
			if (broadcast)
			{
				((BroadcastReceiver)Activator.CreateInstance(intent.Component)).OnReceive(context, intent);
			}
			else
			{
				context.StartActivity(intent);
			}
		}
	}

	public class Notification : Java.Lang.Object
	{
		public string ContentTitle { get; set; }
		public string ContentText { get; set; }
		public string BigText { get; set; }
		public int SmallIcon { get; set; }
		public long When { get; set; }
		public bool AutoCancel { get; set; }
		public PendingIntent ContentIntent { get; set; }
	}
}
