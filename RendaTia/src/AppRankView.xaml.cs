/*
 * A ranking page where the user picks one of four colour ranks for the current lesson, or closes
 * without ranking. Picking a rank highlights its circle, stores the colour on the lesson's
 * database record, refreshes the shared lesson cell, shows the loader and then shows an
 * interstitial ad. When that ad is dismissed, the page sets CommonLib.IsAdDismissed and pops
 * itself. Closing also shows the ad, but it pops the page 1.5 seconds after dismissal and leaves
 * the flag alone, so pages beneath stay open.
 */
using System;
using System.Linq;
using Xamarin.Forms;
namespace RendaTia
{
    public partial class AppRankView : ContentPage
    {
        /// <summary>
        /// BindEvents must run after InitializeComponent, because it reaches the XAML-named stacks
        /// and the close button.
        /// </summary>
        public AppRankView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindEvents();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The screen name is reported each time the page appears, and a tracker failure is
                // swallowed so the page still shows.
                CommonLib.GA_Tracker.SetScreenOnGoogleAnalytics("App Ranking");
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Once the ad is dismissed the rank page closes; the quiz and lesson pages then close
        /// themselves as they appear again, and the lesson list clears the flag.
        /// </summary>
        public async void OnAdDismissed()
        {
            try
            {
                // DependencyService.Get returns a shared global instance by default, so this
                // unsubscribe acts on the same event that ImageClicked subscribed to.
                DependencyService.Get<IAdmobInterstitial>().Dismissed -= OnAdDismissed;
                // The flag is set before the pop so that it is already true when
                // QuizeListView.OnAppearing runs for the page underneath.
                CommonLib.IsAdDismissed = true;
                await Navigation.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Example: tapping stkOrange resets all four images, selects orange, saves "Orange", shows
        /// the loader and shows the ad. Only the four colour stacks carry this recognizer, so one
        /// branch always matches.
        /// </summary>
        protected void ImageClicked(object sender, EventArgs e)
        {
            string rankName = string.Empty;
            try
            {
                // All four circles are reset first, so only the tapped one ends up selected.
                imgGreen.Source = ImageSource.FromFile("rd_green_deselect.png"); imgOrange.Source = ImageSource.FromFile("rd_orange_deselect.png"); imgYellow.Source = ImageSource.FromFile("rd_yellow_deselect.png"); imgRed.Source = ImageSource.FromFile("rd_red_deselect.png");
                if (sender == stkGreen)
                {
                    imgGreen.Source = ImageSource.FromFile("rd_green_select.png");
                    rankName = "Green";
                }
                else if (sender == stkOrange)
                {
                    imgOrange.Source = ImageSource.FromFile("rd_orange_select.png");
                    rankName = "Orange";
                }
                else if (sender == stkYellow)
                {
                    imgYellow.Source = ImageSource.FromFile("rd_yellow_select.png");
                    rankName = "Yellow";
                }
                else if (sender == stkRed)
                {
                    imgRed.Source = ImageSource.FromFile("rd_red_select.png");
                    rankName = "Red";
                }


                // The rank is saved before the ad appears, so it is stored even if the ad is never
                // dismissed.
                SetLessonResult(rankName);
                // No code in this class hides the loader again; it covers the page until the page
                // is popped.
                DisplayLoader(true);

                IAdmobInterstitial admbInter = DependencyService.Get<IAdmobInterstitial>();
                // A handler is attached on every tap; each one removes itself when the ad is
                // dismissed.
                admbInter.Dismissed += OnAdDismissed;
                admbInter.Show(DependencyServicesAccess.AdMobInterstitial_AppRank);

              
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // These run from finally, so the events are sent even after a failure, and
                // rankName is then whatever was assigned before the throw.
                CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("App Ranking",rankName, string.Empty);
                CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("App Ranking","Load Admob", string.Empty);


            }

        }





        /// <summary>
        /// Looks up the lesson whose id equals CommonLib.CurrentLessonId. If no lesson matches,
        /// nothing is saved, but the lesson cell is still refreshed; any exception skips the
        /// remaining steps.
        /// </summary>
        public void SetLessonResult(string rankColor)
        {
            Lessons_Data lessonData = new Lessons_Data();
            try
            {
                Lessons lesson = CommonLib.lessonsList.lessons.Where(f => f.id == CommonLib.CurrentLessonId).FirstOrDefault();
                if (lesson != null)
                {
                    Lessons_db lessondb = lesson.GetLessonDb();
                    lessondb.app_rank = rankColor;
                    lessonData.SaveLesson(lessondb);
                }

                // This runs whether or not a lesson was found and saved.
                if (CommonLib.lessonCell != null)
                {
                    CommonLib.lessonCell.SetLessonRank();
                }
            }
            catch (Exception e) { }
            finally
            {
              // The data object is disposed on every path, including after a swallowed exception.
              lessonData.Dispose();
            }
        }


        /// <summary>
        /// Nothing here sets IsAdDismissed, so once this page closes, the quiz page it returns to
        /// stays open.
        /// </summary>
        protected async void  btnClose_Clicked(object sender, EventArgs e)
        {
            try
            {
                
                    DisplayLoader(true);
                    IAdmobInterstitial admbInter = DependencyService.Get<IAdmobInterstitial>();
                    admbInter.Dismissed += delay;
                    admbInter.Show(DependencyServicesAccess.AdMobInterstitial_AppRank);
                
                
            }
            catch (Exception ex)
            {
                // If showing the ad throws, the page closes at once without waiting for the pop to
                // finish.
                Navigation.PopAsync(true);
            }
            finally
            {
                CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("App Ranking", "App Ranking Close", string.Empty);
            }

        }

        /// <summary>
        /// Removes itself from Dismissed, waits 1500 ms, then closes this page.
        /// </summary>
        async public void delay()
        {
            DependencyService.Get<IAdmobInterstitial>().Dismissed -= delay;
            await System.Threading.Tasks.Task.Delay(1500);
            await Navigation.PopAsync(true);
        }

        /// <summary>
        /// Add Tap Events on Controls
        /// </summary>
        private void BindEvents()
        {
            try
            {

                //Color Buttons
                TapGestureRecognizer tapres = new TapGestureRecognizer();
                // One recognizer is shared by the four stacks; ImageClicked tells them apart by
                // sender.
                tapres.Tapped += ImageClicked;
                stkGreen.GestureRecognizers.Add(tapres);
                stkOrange.GestureRecognizers.Add(tapres);
                stkYellow.GestureRecognizers.Add(tapres);
                stkRed.GestureRecognizers.Add(tapres);

                //Close Button
                tapres = new TapGestureRecognizer();
                tapres.Tapped += btnClose_Clicked;
                btnClose.GestureRecognizers.Add(tapres);


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shows or hides the XAML loader overlay.
        /// </summary>
        public void DisplayLoader(bool IsDisplay)
        {
            loader.IsVisible = IsDisplay;
        }
    }
}
