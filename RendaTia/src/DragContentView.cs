/*
 * A StackLayout that holds the source and destination content lists and the quiz pairs for a
 * matching exercise, and does its work through events. Code outside the view subscribes to build
 * the views, check and set results, and react when matching completes. The view only raises each
 * event when something is attached.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RendaTia
{
    public class DragContentView : StackLayout
    {

        public List<LessonsContent> SourceContents { get; set; }
        public List<LessonsContent> DestinationContents { get; set; }
        public DragContentView()
        {


        }

        public event Action SetSourceContents;
        public event Action SetDestinationContents;

        bool _IsMatchComplete = false;

        public List<Tuple<LessonsContent, LessonsContent>> QuizContentsPair { get; set; }
        public int lesson_id = 0;
        public event Action<bool> MatchComplete;
        public bool IsMatchComplete
        {
            get
            {
                return _IsMatchComplete;
            }
            // Every assignment raises MatchComplete with the new value, even when it equals the
            // old one.
            set
            {
                _IsMatchComplete = value;
                if (MatchComplete != null)
                {
                        MatchComplete(_IsMatchComplete);    
                    
                }
            }
        }

        public event Action CheckResult;
        public event Action<bool> SetResult;

        public void checkResult()
        {
            if (CheckResult != null)
            {
                CheckResult();
            }
        }

        public void setResult(bool result)
        {
            if (SetResult != null)
            {
                SetResult(result);
            }
        }
        /// <summary>
        /// Raises SetSourceContents before SetDestinationContents, so destination setup runs after
        /// the source side.
        /// </summary>
        public void SetViews()
        {
            if (SetSourceContents != null)
            {
                SetSourceContents();
            }

            if (SetDestinationContents != null)
            {
                SetDestinationContents();
            }
        }
    }
}
