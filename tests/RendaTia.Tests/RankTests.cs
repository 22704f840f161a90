/*
 * These tests cover the rank page reached after a quiz: OpenRank drags every quiz word onto its
 * slot and clicks Done twice. Both tests count InterstitialAd.Shown after the rank page opens, so
 * only the ad shown by the tap in the test is counted. Choosing a colour saves it, marks the
 * lesson's tile and returns to the list, while Close goes back to the same quiz.
 */
using System.Linq;
using Android.Gms.Ads;
using Xamarin.Forms;
using Xunit;

namespace RendaTia.Tests
{
	public class RankTests
	{
		static AppRankView OpenRank(QuizeListView quiz)
		{
			var drag = QuizTests.ToDragQuiz(quiz);
			foreach (var source in QuizTests.Sources(drag))
			{
				// Words maps each source word's text to the slot it belongs to, so every drop is
				// correct.
				QuizTests.Drag(source, QuizTests.Slot(drag, QuizTests.Words[source.Text]));
			}
			var done = Device.Find<Button>(quiz, "btnDone");
			done.SendClicked();
			done.SendClicked();
			return Assert.IsType<AppRankView>(Device.Shown);
		}

		[Fact]
		public void AColourIsSavedShownOnTheTileAndTheAppGoesBackToTheList()
		{
			Device.Start();
			var rank = OpenRank(QuizTests.OpenQuiz());
			int shown = InterstitialAd.Shown;

			Device.Tap(Device.Find<StackLayout>(rank, "stkOrange"));

			Assert.Equal("rd_orange_select.png", ((FileImageSource)Device.Find<Image>(rank, "imgOrange").Source).File);
			Assert.Equal("rd_green_deselect.png", ((FileImageSource)Device.Find<Image>(rank, "imgGreen").Source).File);
			using (var data = new Lessons_Data())
			{
				Assert.Equal("Orange", data.GetLesson("101").app_rank);
			}
			// The rank page uses file names with ".png", while the tile of the lesson in the list
			// uses the name without it.
			Assert.Equal("rd_orange_deselect", ((FileImageSource)Device.Find<Image>(CommonLib.lessonCell, "imgResult").Source).File);
			Assert.True(Device.Find<ActivityIndicator>(rank, "loader").IsVisible);
			Assert.Equal(shown + 1, InterstitialAd.Shown);

			Device.Until(() => Device.Shown is DisplayLessonList);
			// Only the home page and the list remain, so the quiz and the rank page were both
			// removed from the stack.
			Assert.Equal(new[] { "HomePage", "DisplayLessonList" }, Device.Shown.Navigation.NavigationStack.Select(p => p.GetType().Name));
			Assert.False(CommonLib.IsAdDismissed);
		}

		[Fact]
		public void TheCloseButtonShowsTheAdAndGoesBackToTheQuiz()
		{
			Device.Start();
			var quiz = QuizTests.OpenQuiz();
			var rank = OpenRank(quiz);
			int shown = InterstitialAd.Shown;

			Device.Tap(Device.Find<Label>(rank, "btnClose"));

			Assert.Equal(shown + 1, InterstitialAd.Shown);
			// Close returns to the same quiz instance, not to a new one.
			Device.Until(() => Device.Shown == quiz);
		}
	}
}
