/*
 * Static state shared across the app's pages: service URLs, the analytics tracker and key, sync
 * and ad flags, and the current lesson data. These are plain mutable statics, so any page can read
 * or overwrite them.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace RendaTia
{
    public class CommonLib
    {


        public static string LessonsUrl = "http://admin.lesson-host.example/api/getlessons";
        public static string ImageThumbUrl = "http://admin.lesson-host.example/thumbjpg/";
        public static string ImageUrl = "http://admin.lesson-host.example/photojpg/";
        public static string SoundUrl = "http://admin.lesson-host.example/sound/";


        public static LessonsList lessonsList;
        public static bool IsSyncRunning = false;
        public static bool IsAdDismissed = false;
        /// <summary>
        /// Defaults to true until the App constructor replaces it with the platform's first-load
        /// check.
        /// </summary>
        public static bool IsFirsttimeLoad = true; 
         
        public static IGoogleAnalyticsServices GA_Tracker ;

         public static string GoogleAnalyticsKey="UA-00000000-0";
         public static string CurrentLessonId;

        public static LessonViewCell lessonCell;
        public static List<int> lessonIDList = new List<int>();
    }
}
