/*
 * Loads the lessons of one level, groups them into rows of tiles and opens a lesson's carousel
 * page once its files have downloaded. The constructor stores the level id and calls loadData.
 * loadData fills CommonLib.lessonsList through GetLessons on a background task, then calls
 * StartSync and BindLesson. BindLesson sets the rows as the ItemsSource of cParallax, and
 * BindTemplate, run earlier in the constructor, draws them. Tapping a tile goes through
 * OnLessonTapped, which looks the lesson up in the same shared list, downloads its files and then
 * navigates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Solretor.Pages.Lessons;
using System.Threading.Tasks;

namespace RendaTia
{
	public partial class DisplayLessonList : ContentPage
	{
		/// <summary>
		/// Records the tapped lesson id, logs the event and shows the download loader while
		/// downloadFiles runs on a background task. It then hides the loader and pushes the
		/// carousel page for the id converted to an int.
		/// </summary>
		protected async void OnLessonTapped(LessonsContent _Content)
		{
			try
			{
				CommonLib.CurrentLessonId = _Content.lesson_id;
				CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson List", "Select Lesson", _Content.lesson_id);
				DisplayDownloadLoader(true);
				// Matches the content's lesson_id against the ids in the shared list;
				// FirstOrDefault gives null when no id matches.
				var lesson = CommonLib.lessonsList.lessons.Where(f => f.id == _Content.lesson_id).FirstOrDefault();
				await System.Threading.Tasks.Task.Run(() => downloadFiles(lesson));
				DisplayDownloadLoader(false);
       			Navigation.PushAsync(new EventListCarouselPage(Convert.ToInt32(_Content.lesson_id)),true);
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Set in the constructor before loadData, and read by GetLessons and StartSync.
		/// </summary>
		private int level_id;

		public DisplayLessonList(int _level_id)
		{
			try
			{
				InitializeComponent();
				// The template is built before loadData, so it is in place when BindLesson sets
				// ItemsSource.
				BindTemplate();
				NavigationPage.SetBackButtonTitle(this, "13");
				// Three level ids each pick a title; any other id leaves Title unset.
				if (_level_id == 14)
				{
					Title = "الابتدائيّ";
				}
				else if (_level_id == 15)
				{
					Title = "المتوسّط";
				}
				else if (_level_id == 16)
				{
					Title = "فوق المتوسّط";
				}
				
				level_id = _level_id;
				loadData();
			}
			catch (Exception) { }
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			try
			{
				CommonLib.GA_Tracker.SetScreenOnGoogleAnalytics("Lesson List");

				if (CommonLib.IsAdDismissed)
				{
					CommonLib.IsAdDismissed = false;
				}
			}
			catch (Exception) { }

		}






		public async void loadData()
		{
			HideTableView(true);
			DisplayLoader(true);

			SyncData data = new SyncData();

			bool IsAppSyncComplete = true;
			bool IsNetworkAvailable = true;

			// Both flags are read before the background task starts, and GetLessons uses them to
			// choose the lesson source.
			IsAppSyncComplete = DependencyService.Get<IExtensionMethods>().IsAppSyncComplete();
			IsNetworkAvailable = DependencyService.Get<IExtensionMethods>().IsNetworkAvailable();

			// The lessons and their ids are loaded before sync and binding run.
			await System.Threading.Tasks.Task.Run(() => GetLessons(IsNetworkAvailable, IsAppSyncComplete));

			data.StartSync(level_id);

			BindLesson();
			HideTableView(false);
			DisplayLoader(false);
		}


		/// <summary>
		/// true shows imgBackground and hides cParallax; false does the reverse.
		/// </summary>
		public void HideTableView(bool IsDisplay)
		{
			imgBackground.IsVisible = IsDisplay;
			cParallax.IsVisible = !IsDisplay;
		}

		public void DisplayLoader(bool IsDisplay)
		{
			loader.IsVisible = IsDisplay;
		}


		public void DisplayDownloadLoader(bool IsDisplay)
		{
			loaderDownload.IsVisible = IsDisplay;
		}




		/// <summary>
		/// Calls the API only when the network is available and app sync is incomplete; otherwise
		/// it reads the local database. lessonIDList is only updated on the API path.
		/// </summary>
		public async Task GetLessons(bool IsNetworkAvailable, bool IsAppSyncComplete)
		{
			try
			{

				if (IsNetworkAvailable && !IsAppSyncComplete)
				{
					LessonsApi _Api = new LessonsApi();
					LessonsList _lessonsList = await _Api.GetLessons(level_id);
					CommonLib.lessonsList = _lessonsList;
					CommonLib.lessonIDList = _lessonsList.lessons.Select(l => Convert.ToInt32(l.id)).ToList();
				}
				else
				{
					LessonsList _lessonsList = new LessonsList();
					Lessons_Data _lessonsData = new Lessons_Data();
					Content_Data _ContentData = new Content_Data();

					try
					{
						// Reads the lesson rows by the level id as a string, then loads the
						// content rows of each lesson by its id.
						List<Lessons_db> lesson_tables = _lessonsData.GetLessonsFromLevelId(level_id.ToString());
						_lessonsList.lessons = lesson_tables.GetLessonList();
						foreach (var item in _lessonsList.lessons)
						{
							List<Content_db> lesson_content = _ContentData.GetLessonsFromlessonId(item.id);
							item.contents = lesson_content.GetContentList();
						}
						CommonLib.lessonsList = _lessonsList;
					}
					catch (Exception)
					{
						// What was read so far is bound, not the list of the level shown before.
						CommonLib.lessonsList = _lessonsList;
					}
					finally
					{
						// Runs whether or not the read succeeds, so both data objects are disposed
						// on every database path.
						_lessonsData.Dispose();
						_lessonsData = null;
						_ContentData.Dispose();
						_ContentData = null;
					}
				}
			}
			catch (Exception) { }

		}


		/// <summary>
		/// Each row shows a theme's headline and one tile per lesson; a tapped tile opens its lesson.
		/// </summary>
		void BindTemplate()
		{
			cParallax.ItemTemplate = new DataTemplate(() =>
			{
				var row = new StackLayout();
				var cell = new ViewCell { View = row };
				// Clearing the row first keeps tiles from an earlier binding context from piling
				// up when the context changes.
				cell.BindingContextChanged += (sender, e) =>
				{
					row.Children.Clear();
					var lessonBinding = cell.BindingContext as LessonBinding;
					if (lessonBinding == null)
					{
						return;
					}
					var tiles = new StackLayout { Orientation = StackOrientation.Horizontal };
					foreach (var content in lessonBinding.ContentList)
					{
						// Finds the lesson by id in the shared list, so lessonsList must be the
						// list that BindLesson grouped.
						var lesson = CommonLib.lessonsList.lessons.Where(f => f.id == content.lesson_id).FirstOrDefault();
						var tile = new LessonViewCell(content, lesson.lessontitle);
						tile.OnTapped += (tapped, tappedContent) =>
						{
							// Stores the tapped tile in shared state before the tap is handled.
							CommonLib.lessonCell = (LessonViewCell)tapped;
							OnLessonTapped(tappedContent);
						};
						tiles.Children.Add(tile);
					}
					row.Children.Add(new Label { Text = lessonBinding.Title });
					row.Children.Add(new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = tiles });
				};
				return cell;
			});
		}

		public void BindLesson()
		{
			try
			{
				List<LessonBinding> lessonBindingList = new List<LessonBinding>();

				LessonBinding lessonBinding = new LessonBinding();




				// Groups consecutive lessons by the text before the first '.' in lessonname. For
				// example, "3.1", "3.2" and "4.1" give two rows: the headline of 3.1 over the
				// tiles of 3.1 and 3.2, then the headline of 4.1. The order "3.1", "4.1", "3.2"
				// gives three rows.
				string currentHeadline = string.Empty;
				foreach (var item in CommonLib.lessonsList.lessons)
				{
					// A lesson with no contents has no tile and opens no group.
					if (item.contents.Count == 0)
					{
						continue;
					}
					if (currentHeadline == string.Empty)
					{

						lessonBinding = new LessonBinding();
						lessonBinding.Title = item.headline.Trim();

						currentHeadline = item.lessonname.Split('.')[0];
					}
					else if (currentHeadline != item.lessonname.Split('.')[0])
					{
						lessonBindingList.Add(lessonBinding);

						lessonBinding = new LessonBinding();
						lessonBinding.Title = item.headline.Trim();

						currentHeadline = item.lessonname.Split('.')[0];
					}
					// Only the first content of each lesson is shown.
					lessonBinding.ContentList.Add(item.contents[0]);

				
				}
				// When no lesson has contents, the untouched initial binding is not added, so the
				// list is empty.
				if (currentHeadline != string.Empty)
				{
					lessonBindingList.Add(lessonBinding);
				}
				cParallax.ItemsSource = lessonBindingList;

			}
			catch (Exception)
			{

			}
		}


		/// <summary>
		/// Downloads each content's image and then its sound, one after the other and tagged with
		/// the lesson id. An exception stops the remaining downloads without reporting.
		/// </summary>
		public async Task downloadFiles(Lessons lesson)
		{
			try
			{
				IExtensionMethods DownloadManager = DependencyService.Get<IExtensionMethods>();

				foreach (LessonsContent content in lesson.contents)
				{
					await DownloadManager.DownloadFile(content.ImageName(), content.ImageUrl(), FileTypes.Image.ToString(), content.lesson_id);
					await DownloadManager.DownloadFile(content.SoundName(), content.SoundUrl(), FileTypes.Sound.ToString(), content.lesson_id);
				}
			}
			catch (Exception)
			{

			}

		}


	}
}
