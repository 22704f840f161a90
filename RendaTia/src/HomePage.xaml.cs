/*
 * Home screen that shows three level choices and opens a lesson list for the one tapped. It hides
 * the navigation bar and attaches one tap recognizer to all three stacks. The tap handler maps the
 * tapped stack to a level number, logs it to Google Analytics and pushes a DisplayLessonList page.
 * A screen view is logged each time the page appears.
 */
using System;
using Xamarin.Forms;

namespace RendaTia
{
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindEvents();

            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Tracking errors are caught, so the page still appears when the analytics call fails.
            try
            {
                CommonLib.GA_Tracker.SetScreenOnGoogleAnalytics("Home Screen");
            }
            catch (Exception ex)
            { }
        }
        protected void OnLabel_Clicked(object sender, EventArgs e)
        {
            DisplayLessonList displaylesson = null;
            try
            {
                
                // sender is the view whose recognizer fired, so comparing it against each stack
                // identifies the tap. Any other sender falls back to level 14.
                if (sender == stackFirst)
                {
                    displaylesson = new DisplayLessonList(14);
                    CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Home Screen", "Select Level", "14");
                }
                else
                    if (sender == stackSecond)
                    {
                        displaylesson = new DisplayLessonList(15);
                        CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Home Screen", "Select Level", "15");
                    }
                    else
                        if (sender == stackThird)
                        {
                            displaylesson = new DisplayLessonList(16);
                            CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Home Screen", "Select Level", "16");
                        }
                        else
                        {
                            displaylesson = new DisplayLessonList(14);
                            CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Home Screen", "Select Level", "14");
                        }
                // The analytics call comes before this in the same try, so an exception from
                // tracking skips the navigation.
                Navigation.PushAsync(displaylesson);
            }
            catch (Exception ex)
            { }
         

        }


        private void BindEvents()
        {
            try
            {
                // One recognizer instance is shared by all three stacks; OnLabel_Clicked tells
                // them apart by sender.
                var imagelevel = new TapGestureRecognizer();
                imagelevel.Tapped += OnLabel_Clicked;
                stackFirst.GestureRecognizers.Add(imagelevel);

                stackSecond.GestureRecognizers.Add(imagelevel);

                stackThird.GestureRecognizers.Add(imagelevel);
            }
            catch (Exception ex)
            { }
           
        }


    }
}
