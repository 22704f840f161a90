/*
 * Shows one lesson's image and its source and target texts, plays the lesson's sound, and records
 * and replays the learner's own sound through services from DependencyService. Each playback start
 * sets IsSoundPlaying and starts Timer_Tick on a worker task. Timer_Tick polls the player and
 * pushes percentage progress to the button chosen by isPlayingFrom. While IsSoundPlaying is true,
 * both button handlers return at once, so only one playback is tracked at a time. Each button's
 * state is held only in its ImageName.
 */
using System;

using Xamarin.Forms;

namespace RendaTia
{
	public partial class LessonView : TransperentBackgroundContentPage
	{
		LessonsContent content;
		IPlaySound playSound;
		IRecordSound recordSound;

		/// <summary>
		/// Picks the button Timer_Tick updates: true means btnFrom, false means btnTo.
		/// </summary>
		bool isPlayingFrom;
		double SoundDuration;
		/// <summary>
		/// Set when playback starts and cleared only by Timer_Tick.
		/// </summary>
		bool IsSoundPlaying;

		public LessonView (LessonsContent _content)
		{
			InitializeComponent ();
			OnSelect += PageSelect;

			playSound = DependencyService.Get<IPlaySound> ();

			content = _content;

			imgLesson.Source = content.GetImageSource ();
			lblFrom.Text = content.from_text;
			lblTo.Text = content.to_text;

			// An existing recording puts the target button straight into its replay state.
			if (content.RecordedSoundFileExists ()) {
				btnTo.ImageName = "play.png";
			}

			if (Device.OS == TargetPlatform.iOS) {
				stkRoundedLayer.IsVisible = false;
			}
		}

		public async void PageSelect()
		{
			CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Content Select",content.from_text);

			// Native audio autoplays on selection only when CommonLib.IsAdDismissed is false.
			if (!CommonLib.IsAdDismissed)
			{
				try {
					isPlayingFrom = true;
					btnFrom.ImageName = "pause.png";
					playSound.PlaySound(content.SoundFilePath());
						SoundDuration = playSound.GetSoundTotalTime();
						IsSoundPlaying = true;
					// Timer_Tick is async void, so this task completes once the loop reaches its
					// first delay, and the loop keeps running on its own.
					await System.Threading.Tasks.Task.Run(() =>
					{
						Timer_Tick();
					});

				}
				catch (Exception ex)
				{

				}
			}
		}

		protected async void btnFromClicked(object sender)
		{
			try {

				//Stop if Sound is already playing.
				if (IsSoundPlaying)
				{
					return;
				}

				// The pause branch changes only the icon and the logged event and makes no call to
				// the player.
				if (btnFrom.ImageName == "pause.png")
				{
					btnFrom.ImageName = "play.png";
					CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Pause From Sound", content.from_text);
				}
				else
				{
	            	CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Play From Sound",content.from_text);
					isPlayingFrom = true;
					btnFrom.ImageName = "pause.png";
					playSound.PlaySound(content.SoundFilePath());
					SoundDuration = playSound.GetSoundTotalTime();
					IsSoundPlaying = true;
					await System.Threading.Tasks.Task.Run(() =>
					{
						Timer_Tick();
					});
				}

			}
			catch (Exception ex)
			{

			}
		}

		protected async void btnToClicked(object sender)
		{
			try {

				//Stop if Sound is already playing.
				if (IsSoundPlaying)
				{
					return;
				}

				// ImageName acts as the state: mike.png starts recording, stop.png ends it,
				// play.png replays the recording, and pause.png goes back to play.png.
				if (btnTo.ImageName == "mike.png")
				{
					CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Start Recording To Sound",content.from_text);
					// A recorder is fetched each time recording starts and kept so the stop branch
					// reaches that same instance.
					recordSound = DependencyService.Get<IRecordSound>();
					recordSound.Start(content.RecordedSoundFilePath());
					btnTo.ImageName = "stop.png";
				}
				else if (btnTo.ImageName == "stop.png")
				{
					CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Stop Recording To Sound",content.from_text);
					if(recordSound !=null)
					recordSound.Stop();
					btnTo.ImageName = "play.png";
				}
				else if (btnTo.ImageName == "play.png")
				{
					CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Play Recording To Sound",content.from_text);
					isPlayingFrom = false;
					playSound.PlaySound(content.RecordedSoundFilePath());
					SoundDuration = playSound.GetSoundTotalTime();
					IsSoundPlaying = true;
					await System.Threading.Tasks.Task.Run(() =>
						{
							Timer_Tick();
					});
					// Runs only after the awaited task returns, which is once Timer_Tick reaches
					// its first delay.
					btnTo.ImageName = "pause.png";
				}
				else if (btnTo.ImageName == "pause.png")
					{
						CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Lesson Content", "Pause Recording To Sound",content.from_text);
						btnTo.ImageName = "play.png";
					}

			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Loops every 50 ms while IsSoundPlaying is true. For example, 1.5 s played of 6 s gives
		/// progress 25.
		/// </summary>
		public async void  Timer_Tick()
		{
			try
			{
				while (IsSoundPlaying)
				{
					//Get total sound time
					double TimeDuration = playSound.GetSoundTotalTime();
					double currentTime = playSound.GetSoundCurrentTime();

					bool isPlaying = playSound.IsMediaPlaying();

					//If sound total time is not greater than zero then stop tracking
					if (TimeDuration <= 0)
					{
						IsSoundPlaying = false;
					}
					else
					{
						// The loop runs off the main thread, so button changes are queued onto it.
						Device.BeginInvokeOnMainThread(() =>
						{
							if (isPlayingFrom)
							{
								btnFrom.Progress = Convert.ToInt32((currentTime * 100) / TimeDuration);
							}
							else
							{
								btnTo.Progress = Convert.ToInt32((currentTime * 100) / TimeDuration);
							}
						});
					}

					// Reaching the end or the player reporting it has stopped ends the loop and
					// resets the active button to 0 and play.png.
					if (currentTime >= TimeDuration || !isPlaying)
					{
						IsSoundPlaying = false;
						Device.BeginInvokeOnMainThread(() =>
							{
								if (isPlayingFrom)
								{
									btnFrom.Progress = 0;
									btnFrom.ImageName = "play.png";
								}
								else
								{
									btnTo.Progress = 0;
									btnTo.ImageName = "play.png";
								}
						});
					}


					// Sets the polling rate, and the flag is checked again after each wait.
					await System.Threading.Tasks.Task.Delay(50);
				}
			}
			catch (Exception ex)
			{

			}
		}
	}
}
