using Android.Support.V4.View;

namespace RendaTia.Droid
{
	/// <summary>
	/// Interface for a Indicator meant to be linked to a ViewPager widget.
	/// </summary>
	public interface IPageIndicator : ViewPager.IOnPageChangeListener
	{

		/// <summary>
		/// Bind the indicator to a ViewPager.
		/// </summary>
		void SetViewPager (ViewPager view);
		/// <summary>
		/// Bind the indicator to a ViewPager.
		/// </summary>
		void SetViewPager (ViewPager view, int initialPosition);
		/// <summary>
		/// <para>Set the current page of both the ViewPager and indicator.</para>
		/// <para>
		/// This <strong>must</strong> be used if you need to set the page before
		/// the views are drawn on screen (e.g., default start page).
		/// </para>
		/// </summary>
		int CurrentItem {
			get;
			set;
		}
		/// <summary>
		/// Set a page change listener which will receive forwarded events.
		/// </summary>
		void SetOnPageChangeListener (ViewPager.IOnPageChangeListener listener);

		/// <summary>
		/// Notify the indicator that the fragment list has changed.
		/// </summary>
		void NotifyDataSetChanged ();

	}
}
