/*
 * These tests cover the level page: tapping a level on the home page opens a DisplayLessonList
 * whose rows group the lessons under their headlines. Online, a background sync saves the level's
 * lessons, and offline the list is read from the database instead. Each test first calls
 * Device.Start for a new app on a fresh home folder and then drives it through Choose. Saved reads
 * back the lessons the sync has stored, and Rows flattens the shown rows into strings such as
 * "المنزل: الغرف, الأثاث" so that whole pages can be compared at once.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Net;
using Newtonsoft.Json;
using Solretor.Pages.Lessons;
using Xamarin.Forms;
using Xunit;

namespace RendaTia.Tests
{
	public class LessonListTests
	{
		/// <summary>
		/// Taps a level on the home page and waits for its lesson list to load and, online, for
		/// the background sync to finish.
		/// </summary>
		internal static DisplayLessonList Choose(string level)
		{
			Device.Tap(Device.Find<StackLayout>(Device.Shown, level));
			var list = Assert.IsType<DisplayLessonList>(Device.Shown);
			Device.Until(() => !Device.Find<ActivityIndicator>(list, "loader").IsVisible);
			// Online, the sync runs after the list is shown, so the wait goes on until every id in
			// CommonLib.lessonIDList is among the saved lessons. Offline there is no sync, and the
			// same wait would only time out.
			if (ConnectivityManager.NetworkOn)
			{
				var ids = CommonLib.lessonIDList.Select(id => id.ToString()).ToList();
				Device.Until(() => ids.All(Saved().Contains));
			}
			return list;
		}

		static List<string> Saved()
		{
			// Blocks on the task and gives the ids in the order they were saved; an empty saved
			// list gives an empty result.
			return new GetLessonsData().deserializedContentResult().Result.lessons.Select(l => l.id).ToList();
		}

		/// <summary>
		/// The list's rows as the device's list view shows them: each a headline and its tiles.
		/// </summary>
		internal static List<StackLayout> RowViews(DisplayLessonList list)
		{
			// Each row is one ViewCell of the CParallax list view, and its View is the row's
			// StackLayout.
			var cells = ((ITemplatedItemsView<Cell>)Device.Find<CParallax>(list, "cParallax")).TemplatedItems;
			return cells.Select(cell => (StackLayout)((ViewCell)cell).View).ToList();
		}

		internal static IEnumerable<LessonViewCell> Tiles(StackLayout row)
		{
			// A row holds its headline Label as child 0 and a ScrollView as child 1, whose
			// StackLayout holds the LessonViewCell tiles; any other child there makes the Cast
			// throw.
			return ((StackLayout)((ScrollView)row.Children[1]).Content).Children.Cast<LessonViewCell>();
		}

		static List<string> Rows(DisplayLessonList list)
		{
			return RowViews(list).Select(row => ((Label)row.Children[0]).Text + ": " + string.Join(", ", Tiles(row).Select(t => Device.Find<Label>(t, "txtTitle").Text))).ToList();
		}

		[Fact]
		public void ChoosingALevelListsItsLessonsUnderTheirThemes()
		{
			Device.Start();
			var list = Choose("stackSecond");

			Assert.Equal("المتوسّط", list.Title);
			Assert.Equal(new[] { "المنزل: الغرف, الأثاث", "السفر: المواصلات" }, Rows(list));
			Assert.False(Device.Find<ActivityIndicator>(list, "loaderDownload").IsVisible);
			// The second level's lesson ids are kept as numbers, in row order.
			Assert.Equal(new[] { 104, 105, 106 }, CommonLib.lessonIDList);
		}

		[Fact]
		public void TheLessonServiceIsCalledWithoutBlockingTheCaller()
		{
			Device.Start();

			var call = CallApi.CallApiPost(CommonLib.LessonsUrl, new Dictionary<string, string> { { "level_id", "15" } });

			// IsCompleted is still false right after the call, so CallApiPost returns before the
			// service answers; Result then waits for the reply of level 15.
			Assert.False(call.IsCompleted);
			Assert.Equal(new[] { "104", "105", "106" }, JsonConvert.DeserializeObject<LessonsList>(call.Result).lessons.Select(l => l.id));
		}

		[Fact]
		public void SyncSavesTheLevelsLessonsAndWords()
		{
			Device.Start();
			Choose("stackFirst");
			Device.Shown.Navigation.PopAsync();
			Choose("stackThird");

			// The first level's lessons stay saved after the third level is chosen, so the saved
			// list grows across levels rather than being replaced.
			Assert.Equal(new[] { "101", "102", "107", "108", "103", "109" }, Saved());
			using (var lessons = new Lessons_Data())
			using (var contents = new Content_Data())
			{
				Assert.Equal(new[] { "المهن", "المكتب", "الطقس" }, lessons.GetLessonsFromLevelId("16").Select(l => l.lessontitle));
				Assert.Equal(new[] { "doctor", "teacher", "engineer", "farmer" }, contents.GetLessonsFromlessonId("107").Select(c => c.from_text));
			}

			// A caller that awaits the sync finds the level's lessons saved.
			DependencyService.Get<IExtensionMethods>().SaveLessonsToSetting(new LessonsList());
			Assert.True(new SyncData().StartSync(16).Result);
			Assert.Equal(new[] { "107", "108", "109" }, Saved().OrderBy(id => id));
		}

		[Fact]
		public void WithoutNetworkTheListComesFromTheDatabase()
		{
			Device.Start();
			Choose("stackFirst");
			Device.Shown.Navigation.PopAsync();
			using (var data = new Lessons_Data())
			{
				var lesson = data.GetLesson("102");
				// The rank is written straight into the database before the network goes off, so
				// the offline list can only show it by reading lessons from there.
				lesson.app_rank = "Orange";
				data.SaveLesson(lesson);
			}

			ConnectivityManager.NetworkOn = false;
			var list = Choose("stackFirst");

			Assert.Equal(new[] { "الحيوانات: الحيوانات الأليفة, حيوانات المزرعة", "الطعام: الفواكه" }, Rows(list));
			Assert.Equal("cat", CommonLib.lessonsList.lessons[0].contents[0].from_text);
			var badges = RowViews(list).SelectMany(Tiles).Select(t => (Device.Find<Image>(t, "imgResult").Source as FileImageSource)?.File);
			// Tiles of lessons without a rank have no file image, giving null, and only lesson
			// 102, the second tile, shows the orange badge.
			Assert.Equal(new[] { null, "rd_orange_deselect", null }, badges);
		}

		[Fact]
		public void RowsGroupOnlyAdjacentLessonsOfATheme()
		{
			Device.Start();
			var list = Choose("stackFirst");
			CommonLib.lessonsList = new LessonsList();
			foreach (var lesson in new[] { "1.1 A", "1.2 A", "2.1 B", "1.3 C" })
			{
				// The headlines are padded with spaces, and the expected row titles are trimmed
				// ("A", not " A ").
				var l = new Lessons { lessonname = lesson.Split(' ')[0], headline = " " + lesson.Split(' ')[1] + " " };
				l.contents.Add(new LessonsContent { id = lesson });
				CommonLib.lessonsList.lessons.Add(l);
			}

			list.BindLesson();

			var rows = (List<LessonBinding>)Device.Find<CParallax>(list, "cParallax").ItemsSource;
			// "1.3 C" gets a row of its own, although its lessonname starts with 1 like those of
			// the first row, because only neighbouring lessons with the same headline share a row.
			Assert.Equal(new[] { "A:1.1 A,1.2 A", "B:2.1 B", "C:1.3 C" }, rows.Select(r => r.Title + ":" + string.Join(",", r.ContentList.Select(c => c.id))));
		}
	}
}
