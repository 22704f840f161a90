using System.Linq;
using Android.Gms.Ads;
using Xamarin.Forms;
using Xunit;

namespace RendaTia.Tests
{
	public class RankTests
	{
		[Fact]
		public void AColourIsSavedShownOnTheTileAndTheAppGoesBackToTheList()
		{
			Device.Start();
			var quiz = QuizTests.OpenQuiz();
			var drag = QuizTests.ToDragQuiz(quiz);
			foreach (var source in QuizTests.Sources(drag))
			{
				QuizTests.Drag(source, QuizTests.Slot(drag, QuizTests.Words[source.Text]));
			}
			var done = Device.Find<Button>(quiz, "btnDone");
			done.SendClicked();
			done.SendClicked();
			var rank = Assert.IsType<AppRankView>(Device.Shown);
			int shown = InterstitialAd.Shown;

			Device.Tap(Device.Find<StackLayout>(rank, "stkOrange"));

			Assert.Equal("rd_orange_select.png", ((FileImageSource)Device.Find<Image>(rank, "imgOrange").Source).File);
			Assert.Equal("rd_green_deselect.png", ((FileImageSource)Device.Find<Image>(rank, "imgGreen").Source).File);
			using (var data = new Lessons_Data())
			{
				Assert.Equal("Orange", data.GetLesson("101").app_rank);
			}
			Assert.Equal("rd_orange_deselect", ((FileImageSource)Device.Find<Image>(CommonLib.lessonCell, "imgResult").Source).File);
			Assert.True(Device.Find<ActivityIndicator>(rank, "loader").IsVisible);
			Assert.Equal(shown + 1, InterstitialAd.Shown);

			Device.Until(() => Device.Shown is DisplayLessonList);
			Assert.Equal(new[] { "HomePage", "DisplayLessonList" }, Device.Shown.Navigation.NavigationStack.Select(p => p.GetType().Name));
			Assert.False(CommonLib.IsAddDismissed);
		}
	}
}
