/*
 * Runs a six-step quiz for one lesson. PrepareTitle adds six grey progress dots to stkTitle, and
 * DisplayByIndex swaps stkBody's content for the view of each step. Steps 0–4 are QuizeViews built
 * on a randomly chosen content item of the lesson; their answer events colour the matching dot,
 * and their done events advance the quiz. Step 5 is a draggable quiz whose completion pushes
 * AppRankView. When the page reappears after the rank page's ad is dismissed, it waits and then
 * pops itself.
 */
using RendaTia;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Forms;

namespace RendaTia
{
    public partial class QuizeListView : ContentPage
    {
        /// <summary>
        /// Matched against each lesson's id (converted with Convert.ToInt32) to find this quiz's
        /// contents.
        /// </summary>
        private int lesson_id;
        private int selectedindex;
        /// <summary>
        /// PrepareTitle runs before any answer can arrive, because the answer handlers index into
        /// the dots it creates.
        /// </summary>
        public QuizeListView(int _lesson_id)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            lesson_id = _lesson_id;
            BindEvents();
            PrepareTitle();
            LoadContentView();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                CommonLib.GA_Tracker.SetScreenOnGoogleAnalytics("Quize Screen");
                if (CommonLib.IsAdDismissed)
                {
                    // The page waits the 1.5 seconds of delay() before it closes.
                    await System.Threading.Tasks.Task.Run(() => delay());
                    // The flag is not cleared here, so the next page down also sees it when it
                    // appears.
                    Navigation.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
            }

        }



        /// <summary>
        /// Raised by the step-5 draggable view; after the rank page closes with the flag set,
        /// OnAppearing closes this page too.
        /// </summary>
        public void DragableQuizDone()
        {
            Navigation.PushAsync(new AppRankView());
        }

        /// <summary>
        /// Colours the last dot, which is index 5 with six dots, green for a correct answer or red
        /// for a wrong one; this overload serves the draggable step.
        /// </summary>
        private void setAnswer(bool answer)
        {

            {
                if (answer)
                {

                    Image imgcontrol = (Image)stkTitle.Children[stkTitle.Children.Count - 1];
                    imgcontrol.Source = "rd_green_deselect.png";
                }
                else
                {

                    Image imgcontrol = (Image)stkTitle.Children[stkTitle.Children.Count - 1];
                    imgcontrol.Source = "rd_red_deselect.png";

                }
            }
        }
        /// <summary>
        /// Colours the dot for the given step index; steps 0–4 report their own index, set when
        /// GetNewQuizView built them.
        /// </summary>
        private void setAnswer(int currentIndex,bool answer)
        {

            {
                if (answer)
                {

                    Image imgcontrol = (Image)stkTitle.Children[currentIndex];
                    imgcontrol.Source = "rd_green_deselect.png";

                }
                else
                {

                    Image imgcontrol = (Image)stkTitle.Children[currentIndex];
                    imgcontrol.Source = "rd_red_deselect.png";

                }
            }
        }

        /// <summary>
        /// Example: when step 2 finishes, step 3 is displayed and dot 3 becomes the control image,
        /// marking it as current. From step 4 this loads the draggable step and marks dot 5.
        /// </summary>
        private void SelectNext(int currentIndex)
        {
            DisplayByIndex(currentIndex + 1); //Load Next Content
            // The dot that gets marked is the one for the newly displayed step, one past the
            // finished step.
            currentIndex++;

            Image imgcontrol = (Image)stkTitle.Children[currentIndex];
            imgcontrol.Source = "rd_control_deselect.png";
        }

        /// <summary>
        /// The pop is not awaited, so the close event is logged right after navigation starts.
        /// </summary>
        protected void btnClose_Clicked(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopAsync(true);
                CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Quize Screen", "Quize Screen Close", string.Empty);
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Returns a 1.5-second wait that callers can await.
        /// </summary>
        async public System.Threading.Tasks.Task delay()
        {
            await System.Threading.Tasks.Task.Delay(1500);
        }

        protected void BindEvents()
        {
            try
            {
                TapGestureRecognizer tapres = new TapGestureRecognizer();
                tapres.Tapped += btnClose_Clicked;
                btnClose.GestureRecognizers.Add(tapres);
            }
            catch (Exception ex)
            {

            }
        }

        public void PrepareTitle()
        {
            try
            {
                // The inclusive bound gives six dots, one for each step index 0–5 in
                // DisplayByIndex.
                for (int i = 0; i <= 5; i++)
                {
                    Image imgcontrol = new Image { HeightRequest = 8, WidthRequest = 8, Source = "rd_gray_deselect.png" };

                    stkTitle.Children.Add(imgcontrol);

                }
            }
            catch (Exception ex)
            {

            }
        }

        private void LoadContentView()
        {
            DisplayByIndex(0);
        }

        /// <summary>
        /// Both handlers are attached before the view is returned; callers display only its
        /// Content.
        /// </summary>
        private QuizeView GetNewQuizView(int _lesson_id, int _content_id, int _quizieType_index,int _index)
        {
            QuizeView quizeView = new QuizeView(_lesson_id, _content_id, _quizieType_index, _index);
            quizeView.OnAnswered += setAnswer;
            quizeView.OnDone +=SelectNext;
            
            return quizeView;
        }

        private DragableQuizView GetDragableQuizView(int _lesson_id)
        {
            DragableQuizView dragableQuizeView = new DragableQuizView(_lesson_id);
            dragableQuizeView.OnAnswered += setAnswer;
            dragableQuizeView.Done += DragableQuizDone;

            return dragableQuizeView;
        }

        /// <summary>
        /// If the lesson is missing or has no contents, the exception is swallowed and stkBody
        /// keeps its previous view.
        /// </summary>
        private void DisplayByIndex(int Index)
        {
            try
            {
                View content;
                // A new Random is created on each call, and the five steps pick independently, so
                // the same content item can be quizzed more than once.
                Random r = new Random();
                var values = (from F in CommonLib.lessonsList.lessons where Convert.ToInt32(F.id) == lesson_id select F).FirstOrDefault().contents;

                if (Index == 0)
                {
                    // r.Next's upper bound is exclusive; with 4 contents it returns an index from
                    // 0 to 3.
                    content = GetNewQuizView(lesson_id, Convert.ToInt32(values[r.Next(0, values.Count)].id), (int)QuizieType.selectFromEnglishList, 0).Content;
                }
                else if (Index == 1)
                {
                    content = GetNewQuizView(lesson_id, Convert.ToInt32(values[r.Next(0, values.Count)].id), (int)QuizieType.selectFromEnglishList, 1).Content;
                }
                else if (Index == 2)
                {
                    content = GetNewQuizView(lesson_id, Convert.ToInt32(values[r.Next(0, values.Count)].id), (int)QuizieType.selectFromArabicList, 2).Content;
                }
                else if (Index == 3)
                {
                    content = GetNewQuizView(lesson_id, Convert.ToInt32(values[r.Next(0, values.Count)].id), (int)QuizieType.selectFromArabicList, 3).Content;
                }
                else if (Index == 4)
                {
                    content = GetNewQuizView(lesson_id, Convert.ToInt32(values[r.Next(0, values.Count)].id), (int)QuizieType.selectFromWavList, 4).Content;
                }
                else if (Index == 5)
                {
                    // The step-5 content is placed in stkBody before SetViews is called, and the
                    // method returns early, skipping the shared add below.
                    DragableQuizView DragableQuiz = GetDragableQuizView(lesson_id);
                    stkBody.Children.Clear();
                    stkBody.Children.Add(DragableQuiz.Content);
                    DragableQuiz.SetViews();
                    return;
                }
                else
                {
                    // Any index outside 0–5 leaves the body showing an empty layout.
                    content = new StackLayout();
                }

                stkBody.Children.Clear();
                stkBody.Children.Add(content);
            }
            catch (Exception ex)
            {

            }
        }


    }
}
