/*
 * Builds one quiz question page from the lesson and content ids given to the constructor, looked
 * up in CommonLib.lessonsList. The constructor fills the title, header and option list according
 * to the quiz type, then wires the done button. Tapping an option focuses it and plays its sound.
 * The first done click grades the focused option and raises OnAnswered, and the next click raises
 * OnDone. For the sound-list type, the header play button starts playback and Timer_Tick polls the
 * player to drive the progress ring until the sound ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RendaTia
{
	public partial class QuizeView : ContentPage
	{
		/// <summary>
		/// After an answer the done button shows this text, which differs from the literal checked
		/// in btnDone_Clicked, so later clicks take the OnDone branch.
		/// </summary>
		string strContinue = "استمر";
		IPlaySound playSound;
		ImageButton HeaderButton;
		CircularProgressbar MediaButton;
		/// <summary>
		/// Set when playback starts, and cleared by Timer_Tick when the sound ends. It blocks
		/// replays and keeps the polling loop alive.
		/// </summary>
		bool IsSoundPlaying;
		int lesson_id, content_id, quizieType_index;
		Lessons CurrentLessons;
		LessonsContent CurrentContent;
		/// <summary>
		/// Sent back through OnDone and OnAnswered so a listener can tell which question page
		/// raised them.
		/// </summary>
		int currentIndex;
		public QuizeView(int _lesson_id, int _content_id, int _quizieType_index,int _index)
		{
			InitializeComponent();
			currentIndex = _index;
			lesson_id = _lesson_id;  content_id = _content_id;  quizieType_index = _quizieType_index;
			// Ids are compared as strings, so lesson id 5 matches "5". If nothing matches,
			// CurrentLessons is null and the next line throws out of the constructor.
			CurrentLessons = CommonLib.lessonsList.lessons.Where(L => L.id == lesson_id.ToString()).FirstOrDefault();
			CurrentContent = CurrentLessons.contents.Where(C => C.id == content_id.ToString()).FirstOrDefault();
			// The Bind methods read CurrentLessons and CurrentContent, so they must run after the
			// lookups.
			BindData();
			BindEvents();

			// Runs after BindData because lblTitle.Text is set by BindTitle.
			CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Quize Screen", lblTitle.Text, CurrentContent.from_text);
		}
		public event Action<int> OnDone;
		public event Action<int,bool> OnAnswered;
		private void btnDone_Clicked(object sender, EventArgs e)
		{
			try {
				if (btnDone.Text == "تحقق")
				{
					foreach (var item in StkBody.Children)
					{
						var option = item as ImageButtons;
						// Only the focused option is graded. If none is focused, the button keeps
						// its text and nothing is reported.
						if (option.IsFocused)
						{
							option.Select();
							btnDone.Text = strContinue;
							btnDone.BackgroundColor = Color.Green;
							// Correctness is decided by equal from_text, not by object identity.
							if (option.content.from_text == CurrentContent.from_text)
							{
								option.IsTrue();
								OnAnswered?.Invoke(currentIndex,true);
								CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Quize Screen", CurrentContent.from_text,"true");
							}
							else
							{
								option.IsFalse();
								OnAnswered?.Invoke(currentIndex, false);
								CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Quize Screen", CurrentContent.from_text, "false");
							}
							break;
						}
					}
				}
				else
				{
					OnDone?.Invoke(currentIndex);
				}
			}
			catch (Exception exp){

			}
		}
		private async void btnPlayClicked(object sender)
		{
			try {
				if (IsSoundPlaying)
					return;

				CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Quize Screen", "Play Sound", CurrentContent.from_text);

				MediaButton.ImageName = "pause.png";
				playSound.PlaySound(CurrentContent.SoundFilePath());
				IsSoundPlaying = true;
				// Timer_Tick is async void, so this await finishes at Timer_Tick's first await
				// rather than when playback ends.
				await Task.Run(() => Timer_Tick());
			}
			catch (Exception exp) { }
		}
		private void OnOptionSelected(object sender)
		{
			try
			{
				foreach (var item in StkBody.Children)
				{
					var option = item as ImageButtons;
					// An option that is already selected means the answer was graded. Other
					// options are then only unfocused, so the choice cannot change.
					if (option.IsSelected)
					{
						foreach (var item2 in StkBody.Children)
						{
							var option2 = item2 as ImageButtons;
							if (option != option2)
							{
								option2.UnFocus();
							}
						}
						return;
					}
				}


				// The sender is the ImageButtons whose OnTapped fired.
				var selectedOption = (ImageButtons)sender;
				foreach (var item2 in StkBody.Children)
				{
					var option2 = item2 as ImageButtons;
					if (selectedOption != option2)
					{
						option2.UnFocus();
					}
				}

				selectedOption.SetFocus();
				selectedOption.content.PlaySound();
			}
			catch (Exception exp) { }
		}

		void BindEvents()
		{
			try
			{		btnDone.Clicked += btnDone_Clicked;
			}
			catch (Exception exp) { }
		}
		void BindData()
		{
			try
			{	BindTitle();
				BindHeader();
				BindBody();
			}
			catch (Exception exp) { }
		}
		void BindTitle()
		{
			try
			{	switch (quizieType_index)
				{
					 case (int)RendaTia.QuizieType.selectFromEnglishList:
						lblTitle.Text = "اختر الإجابة الصحيحة";
						break;
					case (int)RendaTia.QuizieType.selectFromArabicList:
						lblTitle.Text = "اختر الإجابة الصحيحة";
						break;
					case (int)RendaTia.QuizieType.selectFromWavList:
						lblTitle.Text = "استمع واختر الإجابة الصحيحة";
						break;
					case (int)RendaTia.QuizieType.staggeredPosition:
						lblTitle.Text = "طابق الكلمة مع الاجابة الصحيحة";
						break;
					default:
						break;
				}
			}
			catch (Exception exp) { }
		}
		void BindHeader()
		{
			try {
				// English-list shows from_text and Arabic-list shows to_text. Only the sound-list
				// type creates MediaButton and fetches playSound, which Timer_Tick depends on.
				switch (quizieType_index)
				{
					case (int)RendaTia.QuizieType.selectFromEnglishList:
						HeaderButton  = new ImageButton { BackgroundColor = Color.FromRgb(236,235,242),BorderWidth = 1, Text = CurrentContent.from_text, TextColor = Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, WidthRequest = 300, BorderRadius = 20, BorderColor = Color.Gray };
						this.StkHeader.Children.Add(HeaderButton);
						break;
					case (int)RendaTia.QuizieType.selectFromArabicList:
						HeaderButton = new ImageButton { BackgroundColor = Color.FromRgb(236, 235, 242), BorderWidth = 1, Text = CurrentContent.to_text,TextColor=Color.Black, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, WidthRequest = 300, BorderRadius = 20, BorderColor = Color.Gray };
						this.StkHeader.Children.Add(HeaderButton);
						break;
					case (int)RendaTia.QuizieType.selectFromWavList:
						MediaButton = new CircularProgressbar {  VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, WidthRequest = 80, HeightRequest = 80, ImageName = "play.png",Progress=0 };
						this.playSound = DependencyService.Get<IPlaySound>(DependencyFetchTarget.GlobalInstance);
						MediaButton.Clicked += btnPlayClicked;
						this.StkHeader.Children.Add(MediaButton);
						break;
					default:
						break;
				}
			}
			catch (Exception exp) { }
		}
		void BindBody()
		{
			try
			{
				var randomIndexList = new List<int>();
				var FinalList = new List<int>();
				var random = new Random();
				// Stays 0 if CurrentContent is not found by reference in the list.
				int correctIndex = 0;
				for (int i = 0; i < CurrentLessons.contents.Count; i++)
				{
					if (CurrentLessons.contents[i] == CurrentContent)
					{ correctIndex = i; break;}
				}
				FinalList.Add(correctIndex);
				// Shows at most four options, or every content item when a lesson has fewer than
				// four.
				var length = CurrentLessons.contents.Count < 4 ? CurrentLessons.contents.Count : 4;
				// Draws random indexes and skips duplicates until length distinct ones exist. The
				// loop ends because length never exceeds the content count.
				while (FinalList.Count < length)
				{
					int index = random.Next(0, CurrentLessons.contents.Count);
					if (!FinalList.Contains(index))
						FinalList.Add(index);
				}

				// Shuffles by picking random FinalList slots and skipping values already taken.
				// For example, FinalList [2,5,0,3] might become [0,3,2,5].
				while (randomIndexList.Count < FinalList.Count)
				{
					int index = random.Next(0, FinalList.Count);
					if (!randomIndexList.Contains(FinalList[index]))
						randomIndexList.Add(FinalList[index]);
				}

				for (int i = 0; i < randomIndexList.Count; i++)
				{
					// The option height is 70 on iOS and 80 elsewhere.
					var optionButton = new ImageButtons(CurrentLessons.contents[randomIndexList[i]],quizieType_index) { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, WidthRequest = 300, HeightRequest = Device.OS == TargetPlatform.iOS ? 70 : 80 };
					optionButton.OnTapped += OnOptionSelected;
					StkBody.Children.Add(optionButton);
				}
			}
			catch (Exception exp) { }
		}
		public async void Timer_Tick()
		{
			try {
				while (IsSoundPlaying)
				{
					var TimeDuration = playSound.GetSoundTotalTime();
					var currentTime = playSound.GetSoundCurrentTime();
					var isPlay = playSound.IsMediaPlaying();

					// A duration of zero or less ends the loop and keeps the progress division
					// from dividing by zero.
					if (TimeDuration <= 0)
					{
						IsSoundPlaying = false;
					}
					else
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							// The progress is the elapsed percentage. For example, current 3 of
							// duration 12 gives 25.
							MediaButton.Progress = Convert.ToInt32((currentTime * 100) / TimeDuration);
						});
					}
					// When the end is reached or the player reports it is no longer playing, the
					// button resets to play and the sound is stopped.
					if (currentTime >= TimeDuration || !isPlay)
					{
						IsSoundPlaying = false;
						Device.BeginInvokeOnMainThread(() =>
						{
							MediaButton.Progress = 0;
							MediaButton.ImageName = "play.png";
						});
						playSound.StopSound();
					}
					// The player is polled every 200 ms.
					await Task.Delay(200);
				}
			}
			catch (Exception exp) { }

		}
	}
}
