/*
 * A fixed 150 by 150 tile showing a title and the remote thumbnail of a content item, plus a
 * coloured badge for the rank stored on its lesson; a tap raises OnTapped with the tile and its
 * content.
 */
namespace RendaTia
{
	using System;
	using Xamarin.Forms;

	public partial class LessonViewCell : ContentView
	{
		public LessonsContent Content;
		public LessonViewCell(LessonsContent _Content, string title)
		{
			this.InitializeComponent();

			var gr = new TapGestureRecognizer();
			gr.NumberOfTapsRequired = 1;
			gr.Tapped += OnItemTapped;
			this.GestureRecognizers.Add(gr);

			HeightRequest = 150;
			WidthRequest= 150;

			this.Content = _Content;
			txtTitle.Text = title;
			imgSource.Source = this.Content.GetThumbImageSource();

			SetLessonRank();
		}

		public event Action<Object,LessonsContent> OnTapped;
		protected void OnItemTapped(object sender, EventArgs e)
		{
			if (OnTapped != null)
			{
				OnTapped(this, Content);
			}
		}

		public void SetLessonRank()
		{
			Lessons_Data lessonsData = new Lessons_Data();
			try
			{
				// Opens a database connection for each call and disposes it in finally. An unknown
				// or null rank clears the badge; if no lesson has this id, lesson is null, the
				// exception is swallowed and the badge stays as it was.
				var lesson = lessonsData.GetLesson(Content.lesson_id);
				switch(lesson.app_rank)
				{
					case "Green":
						imgResult.Source = "rd_green_deselect";
						break;
					case "Orange":
						imgResult.Source = "rd_orange_deselect";
						break;
					case "Yellow":
						imgResult.Source = "rd_yellow_deselect";
						break;
					case "Red":
						imgResult.Source = "rd_red_deselect";
						break;
					default:
						imgResult.Source = null;
						break;
				}
			}
			catch (Exception ex)
			{
			}
			finally
			{
				lessonsData.Dispose ();
			}
		}
	}
}
