/*
 * Fetches lessons by POSTing a single key-value parameter to the lessons URL through CallApi. The
 * JSON reply is deserialized into a LessonsList with Newtonsoft.Json.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RendaTia
{
    public class LessonsApi
    {
        public LessonsApi()
        { }

      


        /// <summary>
        /// Posts level_id as a string, so level 15 sends "15". GetLessonsById uses the same URL
        /// with a lesson_id key instead.
        /// </summary>
        public async Task<LessonsList> GetLessons(int level_id)
        {
            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("level_id", Convert.ToString(level_id));

                var result = await CallApi.CallApiPost(CommonLib.LessonsUrl, parameters);
                return JsonConvert.DeserializeObject<LessonsList>(result);
            }
            catch (Exception ex)
            {
                // Any failure in the call or in parsing yields an empty list rather than an
                // exception.
                return new LessonsList();
            }
            
        }

        public async Task<LessonsList> GetLessonsById(int lesson_id)
        {
            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("lesson_id", Convert.ToString(lesson_id));

                var result = await CallApi.CallApiPost(CommonLib.LessonsUrl, parameters);
                return JsonConvert.DeserializeObject<LessonsList>(result);
            }
            catch (Exception ex)
            {
                return new LessonsList();
            }
        }
    }
}
