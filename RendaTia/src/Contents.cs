/*
 * Data classes for lesson replies. LessonsList is the object LessonsApi deserializes the JSON
 * reply into, and it holds lessons that each hold their content items. Lessons and LessonsContent
 * extend Lessons_db and Content_db, and can copy their inherited fields into plain base instances.
 */
using System;
using System.Collections.Generic;

namespace RendaTia
{
    public class LessonsList
    {
        public List<Lessons> lessons;
        public string code = string.Empty;
        public string user = string.Empty;
        public string pictureZip = string.Empty;
        public string thumbZip = string.Empty;
        public string soundZip = string.Empty;

        public LessonsList()
        {
            // Starting with an empty list means a LessonsList built directly, as LessonsApi does
            // on failure, has lessons to iterate over rather than null.
            lessons = new List<Lessons>();
        }
    }


    public class Lessons : Lessons_db
    {
        public List<LessonsContent> contents;

        public Lessons()
        {
            contents = new List<LessonsContent>();
        }

        /// <summary>
        /// Builds a new Lessons_db from this lesson's inherited fields and leaves out the contents
        /// list; any field not copied keeps its default.
        /// </summary>
        public Lessons_db GetLessonDb()
        {
            var lesson = new Lessons_db();
            try
            {
                lesson.id = id;
                lesson.level_id = level_id;
                lesson.headline = headline;
                lesson.lessonname = lessonname;
                lesson.lessontitle = lessontitle;
                lesson.updated_at = updated_at;
                lesson.created_at = created_at;

            }
            catch (Exception ex)
            { }

            return lesson;
        }


       }
    public class LessonsContent : Content_db
    {

        public LessonsContent()
        {

        }

        /// <summary>
        /// Same copy as GetLessonDb, but for one content item, including its sound and picture
        /// fields.
        /// </summary>
        public Content_db GetContentDb()
        {
            var content = new Content_db();
            try
            {
                content.id = id;
                content.lesson_id = lesson_id;
                content.from_text = from_text;
                content.to_text = to_text;
                content.sound = sound;
                content.picture = picture;
                content.updated_at = updated_at;
                content.created_at = created_at;
            }
            catch (Exception ex)
            { }

            return content;
            
        }


    }
}
