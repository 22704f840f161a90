/*
 * These tests cover the lesson page, an EventListCarouselPage with one LessonView per word.
 * Opening a lesson downloads each word's image and sound and starts playing the first word. Each
 * word's two CircularProgressbar controls play the word and record and replay the learner's voice,
 * and they are clicked through their Android renderer's native view. Open reuses a lesson list
 * that is already shown, so a test can go back and open the same lesson again.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace RendaTia.Tests
{
	public class LessonPageTests
	{
		/// <summary>
		/// Taps the tile of the first level's first lesson (cat, dog, bird, fish), choosing the
		/// level first when the home page is shown, and waits for the lesson's words.
		/// </summary>
		internal static EventListCarouselPage Open()
		{
			// After PopAsync from a lesson, the list is still shown and is reused; only from the
			// home page is the first level chosen again.
			var list = Device.Shown as DisplayLessonList ?? LessonListTests.Choose("stackFirst");
			Device.Tap(LessonListTests.Tiles(LessonListTests.RowViews(list)[0]).First());
			Device.Until(() => Device.Shown is EventListCarouselPage);
			return (EventListCarouselPage)Device.Shown;
		}

		internal static LessonView Word(EventListCarouselPage lesson, string english)
		{
			return lesson.Children.OfType<LessonView>().Single(v => Device.Find<Label>(v, "lblFrom").Text == english);
		}

		/// <summary>
		/// Clicks the control's view on the device.
		/// </summary>
		internal static void Click(CircularProgressbar control)
		{
			((Android.Views.ViewGroup)Platform.GetRenderer(control).View).GetChildAt(0).PerformClick();
		}

		[Fact]
		public void OpeningALessonDownloadsItsWordsAndPlaysTheFirst()
		{
			Device.Start();
			var lesson = Open();

			// The words are children in reverse order, yet the current page after opening is cat,
			// the first word.
			Assert.Equal(new[] { "fish", "bird", "dog", "cat" }, lesson.Children.OfType<LessonView>().Select(v => Device.Find<Label>(v, "lblFrom").Text));
			var cat = Word(lesson, "cat");
			Assert.Same(cat, lesson.CurrentPage);
			Assert.Equal("قطة", Device.Find<Label>(cat, "lblTo").Text);
			string image = ((FileImageSource)Device.Find<Image>(cat, "imgLesson").Source).File;
			Assert.EndsWith(Path.Combine("Image", "101", "cat.jpg"), image);
			Assert.True(File.Exists(image));
			// Sounds are stored under the Personal folder, which Device.Start points at a fresh
			// temporary home, so this file was downloaded by this test.
			Assert.True(File.Exists(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Sound", "101", "cat.wav")));
			Assert.Equal("pause.png", Device.Find<CircularProgressbar>(cat, "btnFrom").ImageName);
			Assert.Contains(Device.Hits, h => h["type"] == "event" && h["action"] == "Content Select" && h["label"] == "cat");

			// Turning to the first child, fish, the last word, shows the QuizeListView while the
			// carousel keeps fish as its current page.
			lesson.CurrentPage = lesson.Children[0];
			Assert.IsType<QuizeListView>(Device.Shown);
			Assert.Same(Word(lesson, "fish"), lesson.CurrentPage);
		}

		[Fact]
		public void AWordPlaysAndARecordingIsMadeAndPlayedBack()
		{
			Device.Start();
			var cat = Word(Open(), "cat");
			var play = Device.Find<CircularProgressbar>(cat, "btnFrom");
			var record = Device.Find<CircularProgressbar>(cat, "btnTo");
			// This waits for the automatic playing of cat to end before clicking, because clicks
			// during playing are ignored.
			Device.Until(() => play.ImageName == "play.png");

			Click(play);
			Assert.Equal("pause", ((Android.Views.ViewGroup)Platform.GetRenderer(play).View).GetChildAt(0).Background.ToString());
			Device.Until(() => play.Progress > 0);
			// Playing has ended once the progress is back at 0 and the icon shows play.png again.
			Device.Until(() => play.ImageName == "play.png" && play.Progress == 0);

			Click(record);
			Assert.Equal("stop.png", record.ImageName);
			// The recorder writes silence for the time it ran: 400 ms at 8000 samples a second
			// gives a WAV of 3200 samples, long enough to play back with progress above 0.
			Thread.Sleep(400);
			Click(record);
			Assert.Equal("play.png", record.ImageName);
			// The third click plays the recording back.
			Click(record);
			Device.Until(() => record.Progress > 0);
			Device.Until(() => record.ImageName == "play.png" && record.Progress == 0);

			Device.Shown.Navigation.PopAsync();
			var again = Word(Open(), "cat");
			// A new page for the same word shows play.png on the record button, so the recording
			// outlives the page.
			Assert.Equal("play.png", Device.Find<CircularProgressbar>(again, "btnTo").ImageName);
		}

		[Fact]
		public void ClicksWhileAWordPlaysAreIgnored()
		{
			Device.Start();
			var cat = Word(Open(), "cat");
			var play = Device.Find<CircularProgressbar>(cat, "btnFrom");
			var record = Device.Find<CircularProgressbar>(cat, "btnTo");

			// The first click starts playing the word, and the second, made while it plays, leaves
			// the record button at mike.png.
			Click(play);
			Click(record);

			Assert.Equal("pause.png", play.ImageName);
			Assert.Equal("mike.png", record.ImageName);
		}
	}
}
