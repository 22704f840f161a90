using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Android.Gms.Analytics;
using Android.Net;
using Android.Support.V4.App;
using RendaTia.Droid;
using Xamarin.Forms;

namespace RendaTia.Tests
{
	/// <summary>
	/// Starts the app as the launcher does, on a new device whose requests go to the lesson service.
	/// </summary>
	static class Device
	{
		static Process service;

		public static void Start()
		{
			StartService();
			Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("device").FullName);
			ConnectivityManager.NetworkOn = true;
			lock (NotificationManagerCompat.Posted)
			{
				NotificationManagerCompat.Posted.Clear();
			}
			lock (Android.App.AlarmManager.Alarms)
			{
				Android.App.AlarmManager.Alarms.Clear();
			}
			// A new app holds no handlers on the interstitial from an earlier test's pages.
			DependencyService.Register<IAdmobInterstitial, AdmobInterstitial>();
			Android.App.Application.Context.StartActivity(typeof(SplashActivity));
		}

		static void StartService()
		{
			if (service != null)
			{
				return;
			}
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			var output = new DirectoryInfo(AppContext.BaseDirectory);
			var root = output;
			while (!Directory.Exists(Path.Combine(root.FullName, "stubs")))
			{
				root = root.Parent;
			}
			string dll = Path.Combine(root.FullName, "stubs", "LessonService", "bin", output.Parent.Name, output.Name, "LessonService.dll");
			service = Process.Start("dotnet", dll + " 127.0.0.1 " + port);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => service.Kill();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			Until(() =>
			{
				try
				{
					new TcpClient("127.0.0.1", port).Dispose();
					return true;
				}
				catch (SocketException)
				{
					return false;
				}
			});
		}

		/// <summary>
		/// The hits that GAService's tracker has sent since the app last started.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.IDictionary<string, string>> Hits
		{
			get
			{
				var hits = GoogleAnalytics.GetInstance(null).Trackers.Last(t => t.TrackingId == CommonLib.GoogleAnalyticsKey).Hits;
				lock (hits)
				{
					return hits.ToList();
				}
			}
		}

		public static Page Shown
		{
			get { return ((NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage; }
		}

		public static T Find<T>(Element element, string name) where T : Element
		{
			return ((IElementController)element).LogicalChildren.Select(c => c.StyleId == name && c is T ? (T)c : Find<T>(c, name)).FirstOrDefault(c => c != null);
		}

		public static void Tap(View view)
		{
			foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
			{
				tap.SendTapped(view);
			}
		}

		/// <summary>
		/// Waits up to ten seconds for what the app does in the background.
		/// </summary>
		public static void Until(Func<bool> condition)
		{
			var clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.Elapsed.TotalSeconds > 10)
				{
					throw new TimeoutException();
				}
				Thread.Sleep(20);
			}
		}
	}
}
