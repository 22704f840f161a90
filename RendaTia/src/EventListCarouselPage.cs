/*
 * Shows one lesson's content as swipeable pages, built from CommonLib.lessonsList by the
 * constructor's lesson id. Swiping onto the first child opens the quiz list and moves back to the
 * second child, and appearing while CommonLib.IsAdDismissed is set closes the page after 1.5
 * seconds.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using System.Threading.Tasks;

namespace RendaTia
{
	public partial class EventListCarouselPage : CCarouselPage
	{
		int lesson_id;
		/// <summary>
		/// True only until AddChildPage finishes, so setting CurrentPage there does not open the
		/// quiz list.
		/// </summary>
		bool isPageLoad = true;
		public EventListCarouselPage(int _lesson_id)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			lesson_id = _lesson_id;
			AddChildPage();
			var singleTapRecognizer = new TapGestureRecognizer();
			singleTapRecognizer.Tapped += async (sender, e) =>
			{
				await Navigation.PushAsync(new QuizeListView(lesson_id));
			};

		}
		protected override async void OnAppearing()
		{
			try
			{
				CommonLib.GA_Tracker.SetScreenOnGoogleAnalytics("Lesson Content");
				if (CommonLib.IsAdDismissed)
				{
					await Task.Delay(1500);
					Navigation.PopAsync(true);
				}
			}
			catch (Exception e) { }		
		}
		protected override void OnCurrentPageChanged()
		{
			try
			{
				var cpage = (TransperentBackgroundContentPage) CurrentPage;
				cpage.Select();	
				if (Children[0] == cpage && !CommonLib.IsAdDismissed && !isPageLoad)
				{
					Navigation.PushAsync(new QuizeListView(lesson_id));
					CurrentPage = Children[1];	
				}
			}
			catch (Exception e) { }
		}
		public async void delay() {
			await Task.Delay(1500);
		}
		public void Close()
		{
			try
			{
				Navigation.PopAsync(true);
				CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Close", string.Empty);
			}
			catch (Exception e) { }
		}
		void AddChildPage()
		{
			
			foreach (var lesson in CommonLib.lessonsList.lessons.Where(x => x.id == lesson_id.ToString()).FirstOrDefault().contents)
			{
				// Inserting at index 1 keeps Children[0] first and reverses the contents: contents
				// A, B give [first, B, A], so the last child shows A.
				Children.Insert(1, new LessonView(lesson));
			}
			CurrentPage =  Children[Children.Count-1];
			isPageLoad = false;
		}
	}
}
