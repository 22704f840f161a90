using System.Collections.Generic;
using System.Linq;
using Android.Views;
using RendaTia.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Button = Xamarin.Forms.Button;
using View = Xamarin.Forms.View;

namespace RendaTia.Tests
{
	public class QuizTests
	{
		/// <summary>
		/// The first lesson's English words mapped to their Arabic; drag slots are found by the
		/// Arabic value.
		/// </summary>
		internal static readonly Dictionary<string, string> Words = new Dictionary<string, string> { { "cat", "قطة" }, { "dog", "كلب" }, { "bird", "طائر" }, { "fish", "سمكة" } };

		/// <summary>
		/// Opens the first lesson and moves to the carousel's first page, which opens the quiz.
		/// </summary>
		internal static QuizeListView OpenQuiz()
		{
			var lesson = LessonPageTests.Open();
			lesson.CurrentPage = lesson.Children[0];
			return (QuizeListView)Device.Shown;
		}

		/// <summary>
		/// Six dots: one for each of the five questions, then index 5 for the drag quiz.
		/// </summary>
		static List<string> Dots(QuizeListView quiz)
		{
			return Device.Find<StackLayout>(quiz, "stkTitle").Children.Select(d => ((FileImageSource)((Image)d).Source).File).ToList();
		}

		static List<ImageButtons> Options(QuizeListView quiz)
		{
			return Device.Find<StackLayout>(quiz, "StkBody").Children.Cast<ImageButtons>().ToList();
		}

		static void Tap(ImageButtons option)
		{
			Device.Tap(Device.Find<StackLayout>(option, "stkLabel"));
		}

		static Button Check(QuizeListView quiz)
		{
			var check = Device.Find<Button>(quiz, "btnDone");
			check.SendClicked();
			return check;
		}

		/// <summary>
		/// Answers the five questions with their first option and goes on to the drag quiz.
		/// </summary>
		internal static DragContentView ToDragQuiz(QuizeListView quiz)
		{
			// Check clicks once to mark the answer, and the second click moves on to the next
			// question.
			for (int i = 0; i < 5; i++)
			{
				Tap(Options(quiz)[0]);
				Check(quiz).SendClicked();
			}
			// Names are matched exactly: the drag view is "stkBody", while the options sit in
			// "StkBody".
			return Device.Find<DragContentView>(quiz, "stkBody");
		}

		internal static ViewGroup Column(DragContentView drag, int id)
		{
			return (ViewGroup)Platform.GetRenderer(drag).View.FindViewById(id);
		}

		internal static List<Android.Widget.Button> Sources(DragContentView drag)
		{
			var rows = Column(drag, Resource.Id.sourcecontent);
			return Enumerable.Range(0, rows.ChildCount).Select(i => (Android.Widget.Button)((ViewGroup)rows.GetChildAt(i)).GetChildAt(0)).ToList();
		}

		internal static ViewGroup Slot(DragContentView drag, string arabic)
		{
			var slots = Column(drag, Resource.Id.destinationcontent);
			// The slot is picked by its first child's Arabic text, which must be unique among the
			// slots.
			return Enumerable.Range(0, slots.ChildCount).Select(i => (ViewGroup)slots.GetChildAt(i)).Single(s => ((Android.Widget.Button)s.GetChildAt(0)).Text == arabic);
		}

		/// <summary>
		/// Touches the source down and drops it on the target, as Android delivers them.
		/// </summary>
		internal static void Drag(Android.Views.View source, Android.Views.View target)
		{
			// The drag starts from a touch down on the source, followed by Android's order of
			// Entered, Drop, Ended on the target.
			source.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
			target.DispatchDragEvent(new DragEvent(DragAction.Entered));
			target.DispatchDragEvent(new DragEvent(DragAction.Drop));
			target.DispatchDragEvent(new DragEvent(DragAction.Ended));
		}

		[Fact]
		public void FiveQuestionsAreCheckedOneByOne()
		{
			Device.Start();
			var quiz = OpenQuiz();
			Assert.Equal(Enumerable.Repeat("rd_gray_deselect.png", 6), Dots(quiz));

			for (int i = 0; i < 5; i++)
			{
				var header = Device.Find<StackLayout>(quiz, "StkHeader").Children.Single();
				var options = Options(quiz);
				string word;
				// Questions 0 and 1 show the English word, questions 2 and 3 the Arabic one,
				// mapped back to English here, and question 4 only a sound button.
				if (i < 4)
				{
					string text = ((ImageButton)header).Text;
					word = i < 2 ? text : Words.Single(w => w.Value == text).Key;
					Assert.Contains(word, Words.Keys);
				}
				else
				{
					LessonPageTests.Click((CircularProgressbar)header);
					Assert.Equal("pause.png", ((CircularProgressbar)header).ImageName);
					// For the sound question the word is read from the last "Play Sound" hit the
					// tracker received.
					word = Device.Hits.Last(h => h.ContainsKey("action") && h["action"] == "Play Sound")["label"];
				}
				// Options show the Arabic word, except on questions 2 and 3, which show the
				// English one.
				Assert.Equal(options.Select(o => i == 2 || i == 3 ? o.content.from_text : o.content.to_text), options.Select(o => Device.Find<Label>(o, "lblTitle").Text));

				// Question 1 is answered wrong on purpose, so both the red and the green marking
				// are checked.
				bool right = i != 1;
				var chosen = options.First(o => (o.content.from_text == word) == right);
				Tap(chosen);
				Assert.True(chosen.IsFocused);
				Assert.Equal(Color.White, Device.Find<StackLayout>(chosen, "stkOverLay").BackgroundColor);
				// Tapping an option plays its sound.
				Assert.True(DependencyService.Get<IPlaySound>().IsMediaPlaying());

				var check = Check(quiz);
				Assert.Equal(right ? Color.Green : Color.Red, Device.Find<StackLayout>(chosen, "stkOverLay").BackgroundColor);
				Assert.Equal(right ? "rd_green_deselect.png" : "rd_red_deselect.png", Dots(quiz)[i]);
				// After checking, the button reads "continue", and its next click moves on and
				// highlights the next dot.
				Assert.Equal("استمر", check.Text);

				check.SendClicked();
				Assert.Equal("rd_control_deselect.png", Dots(quiz)[i + 1]);
			}
			Assert.NotNull(Device.Find<DragContentView>(quiz, "stkBody"));
		}

		[Fact]
		public void DragQuizMarksEachPairAndOpensTheRankPage()
		{
			Device.Start();
			var quiz = OpenQuiz();
			var drag = ToDragQuiz(quiz);
			var done = Device.Find<Button>(quiz, "btnDone");
			var sources = Sources(drag);
			// The sources come shuffled, so only their sorted texts are compared.
			Assert.Equal(Words.Keys.OrderBy(w => w), sources.Select(s => s.Text).OrderBy(w => w));

			// The first two sources are swapped into each other's slots, and the last two are
			// placed right.
			Drag(sources[0], Slot(drag, Words[sources[1].Text]));
			Drag(sources[1], Slot(drag, Words[sources[0].Text]));
			Drag(sources[2], Slot(drag, Words[sources[2].Text]));
			// Done stays disabled until every slot holds a source.
			Assert.False(done.IsEnabled);
			Drag(sources[3], Slot(drag, Words[sources[3].Text]));
			Assert.True(done.IsEnabled);

			done.SendClicked();
			Assert.Equal(new[] { "custom_button_source_chk_no", "custom_button_source_chk_no", "custom_button_source_chk", "custom_button_source_chk" }, sources.Select(s => s.Background.ToString()));
			// One wrong pair is enough to mark the whole drag quiz red.
			Assert.Equal("rd_red_deselect.png", Dots(quiz)[5]);
			Assert.Equal("استمر", done.Text);

			done.SendClicked();
			Assert.IsType<AppRankView>(Device.Shown);
		}

		[Fact]
		public void CheckingBeforeAnyWordIsPlacedMarksTheDragQuizWrong()
		{
			Device.Start();
			var quiz = OpenQuiz();
			var drag = ToDragQuiz(quiz);
			var done = Device.Find<Button>(quiz, "btnDone");

			done.SendClicked();

			Assert.Equal("rd_red_deselect.png", Dots(quiz)[5]);
			Assert.Equal("استمر", done.Text);
			// Nothing was placed, so no source gets a per-pair mark.
			Assert.All(Sources(drag), s => Assert.Equal("custom_button_source_layout", s.Background.ToString()));
		}

		[Fact]
		public void ASyncedLessonsQuizWorksOffline()
		{
			Device.Start();
			// Choosing the level and popping back loads the lessons before the network is cut.
			LessonListTests.Choose("stackFirst");
			Device.Shown.Navigation.PopAsync();
			Android.Net.ConnectivityManager.NetworkOn = false;
			var quiz = OpenQuiz();

			Assert.Single(Device.Find<StackLayout>(quiz, "StkHeader").Children);
			Assert.Equal(4, Options(quiz).Count);
		}

		[Fact]
		public void AMovedSourceFreesItsSlotAndTheBackgroundSendsItHome()
		{
			Device.Start();
			var quiz = OpenQuiz();
			var drag = ToDragQuiz(quiz);
			var done = Device.Find<Button>(quiz, "btnDone");
			var sources = Sources(drag);
			var homes = sources.Select(s => (ViewGroup)s.Parent).ToList();
			// Slots are looked up before any drop, because the lookup reads each slot's first
			// child.
			var slots = sources.Select(s => Slot(drag, Words[s.Text])).ToList();

			Drag(sources[0], slots[1]);
			// While a source sits in a slot, that slot's first child is hidden.
			Assert.Equal(ViewStates.Gone, slots[1].GetChildAt(0).Visibility);
			Assert.Equal(ViewStates.Visible, homes[0].GetChildAt(0).Visibility);
			Drag(sources[0], slots[0]);
			// Moving the source on to another slot shows the first slot's child again.
			Assert.Equal(ViewStates.Visible, slots[1].GetChildAt(0).Visibility);
			Drag(sources[1], slots[1]);
			Assert.Same(slots[1], sources[1].Parent);

			Drag(sources[2], slots[2]);
			Drag(sources[3], slots[3]);
			Assert.True(done.IsEnabled);
			// Dropping on the area around the source column sends the source back to its home row.
			Drag(sources[1], Column(drag, Resource.Id.sourcecontent).Parent as Android.Views.View);
			Assert.Same(homes[1], sources[1].Parent);
			Assert.Equal(ViewStates.Gone, homes[1].GetChildAt(0).Visibility);
			Assert.Equal(ViewStates.Visible, slots[1].GetChildAt(0).Visibility);
			// Emptying a slot disables done again.
			Assert.False(done.IsEnabled);
		}
	}
}
