/*
 * A quiz page where the user matches words by dragging them, with one button that first checks the
 * answer and then moves on. The constructor finds the lesson by id in CommonLib.lessonsList and
 * gives its contents to stkBody twice, as the source side and as the destination side, each from
 * its own GetRandomList call. stkBody calls MatchComplete to enable or disable the button, and
 * calls SetResult to report the outcome. The first press of the button asks stkBody to check the
 * result. Once OnSetResult has set IsResultCheck, the next press raises Done.
 */
using System;
using System.Linq;
using Xamarin.Forms;


namespace RendaTia
{
    public partial class DragableQuizView : ContentPage
    {
        private int lesson_id;
        /// <summary>
        /// This is set to true only in OnSetResult, and it switches the button from checking to
        /// continuing.
        /// </summary>
        private bool IsResultCheck = false;

        string strContinue = "استمر";

        public DragableQuizView(int _lesson_id)
        {
            InitializeComponent();
            lesson_id = _lesson_id;
            stkBody.lesson_id = lesson_id;
            // The lesson must already be in CommonLib.lessonsList, because FirstOrDefault gives
            // null for an unknown id and .contents would then throw.
            stkBody.SourceContents = CommonLib.lessonsList.lessons.Where(x => x.id == lesson_id.ToString()).FirstOrDefault().contents.GetRandomList();
            stkBody.DestinationContents = CommonLib.lessonsList.lessons.Where(x => x.id == lesson_id.ToString()).FirstOrDefault().contents.GetRandomList();
            stkBody.MatchComplete += new Action<bool>(this.MatchComplete);
            stkBody.SetResult += new Action<bool>(this.OnSetResult);
           
           


             
                CommonLib.GA_Tracker.SetScreenOnGoogleAnalytics("Draggable Quiz");
                     
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        public void btnDone_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!IsResultCheck)
                {
                    stkBody.checkResult();
                    // The label changes at once, but the next press raises Done only if stkBody
                    // has reported a result through SetResult by then; otherwise it checks again.
                    btnDone.Text = strContinue;
                    btnDone.BackgroundColor = Color.Green;
                }
                else
                {
                    if (Done != null)
                    {
                        Done();
                    }
                }
            }
            catch (Exception)
            {
            }          
        }

        public void MatchComplete(bool IsMatchComplete)
        {
            try
            {
                btnDone.IsEnabled = IsMatchComplete;
            }
            catch (Exception)
            {
            }
        }


        public void OnSetResult(bool result)
        {
            try
            {
                CommonLib.GA_Tracker.SetEventOnGoogleAnalytics("Draggable Quiz", "Answer", result.ToString());
                // Listeners get the answer before IsResultCheck is set, and exceptions from them
                // are swallowed along with any others here.
                if (OnAnswered != null)
                {
                    OnAnswered(result);
                }
                IsResultCheck = true;
            }
            catch (Exception)
            {
            }
        }

        public void SetViews()
        {
            stkBody.SetViews();
        }

        public event Action Done;

        public event Action<bool> OnAnswered;       
       
    }
}
