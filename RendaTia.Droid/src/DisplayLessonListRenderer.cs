/*
 * Android page renderer for DisplayLessonList pages that hides the app icon in the action bar by
 * setting a transparent drawable each time the element changes.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Graphics.Drawables;
using Android.Graphics;
using RendaTia.Droid;

[assembly: ExportRenderer(typeof(RendaTia.DisplayLessonList), typeof(DisplayLessonListRenderer))]

namespace RendaTia.Droid
{
	public class DisplayLessonListRenderer : PageRenderer
	{
		public DisplayLessonListRenderer (){

		}


		protected override void OnElementChanged (ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged (e);
			if (e.OldElement == null) {

			}

			RemoveAppIconFromActionBar ();
		}

		void RemoveAppIconFromActionBar(){
			// If the context is not an Activity, or it has no action bar, the exception is caught
			// and logged, and the page renders unchanged.
			try {
				var actionBar = ((Activity)Context).ActionBar;
				actionBar.SetIcon (new ColorDrawable (Android.Graphics.Color.Transparent));

			} catch (Exception ex) {
				Console.WriteLine ("Exception while initializing action bar:" + ex.ToString ());
			}
		}
	}
}
