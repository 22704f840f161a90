// Stand-in for the support library types that the app calls: notification builders, the
// notification manager (which keeps the posted notifications by id, as the shade shows them)
// and ViewPager.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Support.V4.App
{
	public class NotificationManagerCompat : Java.Lang.Object
	{
		/// <summary>
		/// The notifications posted, by id (stand-in only: what the notification shade shows).
		/// </summary>
		public static readonly SortedDictionary<int, Notification> Posted = new SortedDictionary<int, Notification>();

		public static NotificationManagerCompat From(Context context)
		{
			return new NotificationManagerCompat();
		}

		public void Notify(int id, Notification notification)
		{
			lock (Posted)
			{
				Posted[id] = notification;
			}
		}
	}

	public class NotificationCompat : Java.Lang.Object
	{
		public abstract class Style : Java.Lang.Object
		{
			internal string Text;
		}

		public class BigTextStyle : Style
		{
			public BigTextStyle BigText(string text)
			{
				Text = text;
				return this;
			}
		}

		public class WearableExtender : Java.Lang.Object
		{
			/// <summary>
			/// The bitmap is ignored in this stub; the support library keeps it as the wearable
			/// background.
			/// </summary>
			public WearableExtender SetBackground(Bitmap background)
			{
				return this;
			}
		}

		public class Builder : Java.Lang.Object
		{
			readonly Notification notification = new Notification();

			public Builder(Context context)
			{
			}

			public Builder SetContentIntent(PendingIntent intent)
			{
				notification.ContentIntent = intent;
				return this;
			}

			public Builder SetSmallIcon(int icon)
			{
				notification.SmallIcon = icon;
				return this;
			}

			public Builder SetContentTitle(string title)
			{
				notification.ContentTitle = title;
				return this;
			}

			public Builder SetContentText(string text)
			{
				notification.ContentText = text;
				return this;
			}

			/// <summary>
			/// This copies only the style's text at this moment and throws on a null style, while
			/// the support library keeps the style itself and accepts null.
			/// </summary>
			public Builder SetStyle(Style style)
			{
				notification.BigText = style.Text;
				return this;
			}

			public Builder SetWhen(long when)
			{
				notification.When = when;
				return this;
			}

			public Builder SetAutoCancel(bool autoCancel)
			{
				notification.AutoCancel = autoCancel;
				return this;
			}

			/// <summary>
			/// The extender is ignored here; the support library's Extend lets it add its options
			/// to the notification.
			/// </summary>
			public Builder Extend(WearableExtender extender)
			{
				return this;
			}

			public Notification Build()
			{
				return notification;
			}
		}
	}
}

namespace Android.Support.V7.App
{
	using Android.Content;

	public class NotificationCompat : Android.Support.V4.App.NotificationCompat
	{
		public new class Builder : Android.Support.V4.App.NotificationCompat.Builder
		{
			public Builder(Context context) : base(context)
			{
			}
		}
	}
}

namespace Android.Support.V4.View
{
	public class ViewPager : Java.Lang.Object
	{
		public interface IOnPageChangeListener
		{
		}
	}
}
