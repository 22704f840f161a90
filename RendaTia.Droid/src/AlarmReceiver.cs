/*
 * Turns a broadcast carrying a title, message and numeric id into a notification that opens
 * MainActivity when tapped. OnReceive reads the extras, wraps the MainActivity intent in a
 * PendingIntent keyed by the id, builds an expandable, auto-cancelling notification with a
 * wearable background, and posts it under that same id.
 */
using Android.Content;
using Android.App;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Support.V7.App;
using NotificationCompat = Android.Support.V7.App.NotificationCompat;
using Java.Lang;

namespace RendaTia.Droid 
{
	[BroadcastReceiver]
	public class AlarmReceiver : BroadcastReceiver 
	{
		public AlarmReceiver ()
		{
			
		}
		public override void OnReceive (Context context, Intent intent)
		{
			var message = intent.GetStringExtra("message");
			var title = intent.GetStringExtra("title");
			// A broadcast without an "Id" extra gets 0, so all such broadcasts share one
			// notification slot and replace each other.
			var id = intent.GetIntExtra ("Id", 0); //default value

			var MainPage = new Intent (context, typeof(MainActivity));

			// Each reminder's id is its request code, so CancelCurrent cancels only the PendingIntent
			// of an earlier notification with the same id, which this one replaces.
			PendingIntent pd = PendingIntent.GetActivity(context, id, MainPage, 
				PendingIntentFlags.CancelCurrent);
			
			NotificationManagerCompat notificationManager =
				NotificationManagerCompat.From(context);

			var bigTextStyle = new Android.Support.V4.App.NotificationCompat.BigTextStyle();
			// The big-text style shows the full message when the notification is expanded, not
			// just the single collapsed line.
			bigTextStyle.BigText(message);

			var wearableExtender = new Android.Support.V4.App.NotificationCompat.WearableExtender();
			wearableExtender.SetBackground(BitmapFactory.DecodeResource(context.Resources, 
				Resource.Drawable.ic_evergreen));

			var builder = new NotificationCompat.Builder(context)
				.SetContentIntent(pd)
				.SetSmallIcon(Resource.Drawable.ic_evergreen)
				.SetContentTitle(title)
				.SetContentText(message)
				.SetStyle(bigTextStyle)
				.SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
				.SetAutoCancel(true).Extend (wearableExtender);

			var notification = builder.Build();
			// Posting under an id that is already shown replaces that notification.
			notificationManager.Notify(id, notification);
		}
	}
}
