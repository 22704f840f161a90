// Stand-in for the Google Play Services analytics and ads that the app calls. These services are
// not rebuilt: the trackers keep the hits they are sent; an interstitial loads at once, shows, and
// is closed at once, as when the user closes it straight away.
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Analytics
{
	public class GoogleAnalytics : Java.Lang.Object
	{
		static readonly GoogleAnalytics instance = new GoogleAnalytics();

		/// <summary>
		/// The trackers made, with their hits (stand-in only).
		/// </summary>
		public List<Tracker> Trackers { get; } = new List<Tracker>();

		public static GoogleAnalytics GetInstance(Context context)
		{
			return instance;
		}

		public void SetLocalDispatchPeriod(int dispatchPeriodInSeconds)
		{
		}

		public Tracker NewTracker(string trackingId)
		{
			var tracker = new Tracker(trackingId);
			Trackers.Add(tracker);
			return tracker;
		}
	}

	public class Tracker : Java.Lang.Object
	{
		string screenName;

		internal Tracker(string trackingId)
		{
			TrackingId = trackingId;
		}

		public string TrackingId { get; }

		/// <summary>
		/// The hits sent, each with the screen set at the time (stand-in only).
		/// </summary>
		public List<IDictionary<string, string>> Hits { get; } = new List<IDictionary<string, string>>();

		public void EnableExceptionReporting(bool enable)
		{
		}

		public void EnableAdvertisingIdCollection(bool enable)
		{
		}

		public void EnableAutoActivityTracking(bool enable)
		{
		}

		public void SetScreenName(string screenName)
		{
			this.screenName = screenName;
		}

		public void Send(IDictionary<string, string> hit)
		{
			var sent = new Dictionary<string, string>(hit);
			sent["screen"] = screenName;
			lock (Hits)
			{
				Hits.Add(sent);
			}
		}
	}
}

namespace Android.Gms.Analytics.HitBuilders
{
	public class HitBuilder : Java.Lang.Object
	{
		protected readonly Dictionary<string, string> Hit = new Dictionary<string, string>();

		protected HitBuilder(string type)
		{
			Hit["type"] = type;
		}

		public IDictionary<string, string> Build()
		{
			return new Dictionary<string, string>(Hit);
		}
	}

	public class ScreenViewBuilder : HitBuilder
	{
		public ScreenViewBuilder() : base("screenview")
		{
		}
	}

	public class EventBuilder : HitBuilder
	{
		public EventBuilder() : base("event")
		{
		}

		public EventBuilder SetCategory(string category)
		{
			Hit["category"] = category;
			return this;
		}

		public EventBuilder SetAction(string action)
		{
			Hit["action"] = action;
			return this;
		}

		public EventBuilder SetLabel(string label)
		{
			Hit["label"] = label;
			return this;
		}
	}

	public class ExceptionBuilder : HitBuilder
	{
		public ExceptionBuilder() : base("exception")
		{
		}

		public ExceptionBuilder SetDescription(string description)
		{
			Hit["description"] = description;
			return this;
		}

		public ExceptionBuilder SetFatal(bool fatal)
		{
			Hit["fatal"] = fatal.ToString();
			return this;
		}
	}
}

namespace Android.Gms.Ads
{
	public class AdListener : Java.Lang.Object
	{
		public virtual void OnAdLoaded()
		{
		}

		public virtual void OnAdClosed()
		{
		}

		public virtual void OnAdLeftApplication()
		{
		}
	}

	public class AdRequest : Java.Lang.Object
	{
		public class Builder : Java.Lang.Object
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd : Java.Lang.Object
	{
		/// <summary>
		/// How many interstitials were shown (stand-in only).
		/// </summary>
		public static int Shown;

		public InterstitialAd(Context context)
		{
		}

		public string AdUnitId { get; set; }
		public AdListener AdListener { get; set; }
		public bool IsLoaded { get; private set; }

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			AdListener?.OnAdLoaded();
		}

		public void Show()
		{
			Shown++;
			IsLoaded = false;
			AdListener?.OnAdClosed();
		}
	}
}
