/*
 * Downloads lessons for at most the first 20 ids in CommonLib.lessonIDList and stores the new ones
 * both in SQLite and in the lessons list kept in settings. StartSync runs Start on a long-running
 * task and waits for it to finish. Start turns any exception from StartForLevel into false. For
 * each id that returns lessons, the stored list is read through GetLessonsData and the new lessons
 * are merged into it. Each lesson whose id is not yet in the list is added, saved through
 * Lessons_Data, and has its words saved through Content_Data. The whole list is then written back
 * through IExtensionMethods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RendaTia
{
    public class SyncData
    {
        public async Task<bool> StartSync(int level_id)
        {    
            CancellationTokenSource cts = new CancellationTokenSource();
            // Awaiting StartNew only gives back the inner task from the async lambda, so t2 is
            // awaited too: StartSync returns once the sync has finished.
            Task<bool> t2 = await Task.Factory.StartNew((state) => Start(level_id), TaskCreationOptions.LongRunning, cts.Token);
            return await t2;
        }

        public async Task<bool> Start(int level_id)
        {
            try
            {
                 await StartForLevel(level_id);
            }
            catch (Exception)
            {
                // On failure the flag is cleared and false is returned.
                CommonLib.IsSyncRunning = false;
                return false;
            }         
            return true;
        }

        
       
        private async Task<bool> StartForLevel(int level_id)
        {
            // Each repository opens its connection when it is constructed, and both are used for
            // every lesson saved below.
            Lessons_Data _lessons = new Lessons_Data();
            Content_Data _content = new Content_Data();
           
            LessonsApi gApi = new LessonsApi();

            #region Lessons


            #region GetLessonsIds

            List<int> list = CommonLib.lessonIDList;
            // This caps one sync at twenty lesson requests: with 35 ids, only the first 20 are
            // fetched, and an empty list goes straight to returning true.
            list = list.Take(20).ToList();

            #endregion
            if (list.Count > 0)
            {
                foreach (var id in list)
                {
                    var _lesson = await gApi.GetLessonsById(id);
                    // A null reply skips only this id, and the loop goes on with the rest.
                    if (_lesson == null)
                    {
                        continue;
                    }
                    if (_lesson.lessons.Count > 0)
                    {
                        GetLessonsData getLessonsData = new GetLessonsData();
                        // A fresh list is read for each id that returned lessons, and that list is
                        // merged into and saved at the end of this id's pass.
                        LessonsList lessonsList = await getLessonsData.deserializedContentResult();

                        var extensionMethods = DependencyService.Get<IExtensionMethods>();
                        // The theme step runs on the stored list before merging, and only when the
                        // service is registered.
                        if (extensionMethods != null)
                        {
                            extensionMethods.AddPlaceOfThemeInLessonsList(lessonsList.lessons);
                        }
                        foreach (Lessons _l in _lesson.lessons)
                        {
                            // Lessons are matched by id, so a lesson already in the list is
                            // skipped along with its words. If the list holds two lessons with
                            // this id, SingleOrDefault throws, and Start turns that into false.
                            if (lessonsList.lessons.SingleOrDefault(l => l.id == _l.id) == null)
                            {
                                lessonsList.lessons.Add(_l);
                                _lessons.SaveLesson(_l.GetLessonDb());
                                foreach (LessonsContent content in _l.contents)
                                {
                                    #region Save lesson 

                                    // Every row keeps the word's own id, so a word saved again
                                    // is updated.
                                    _content.SaveContent(new Content_db
                                    {
                                        id = content.id,
                                        lesson_id = content.lesson_id,
                                        from_text = content.from_text,
                                        to_text = content.to_text,
                                        sound = content.sound,
                                        picture = content.picture,
                                        created_at = content.created_at,
                                        updated_at = content.updated_at,
                                    });

                                    #endregion
                                }
                            }
                        }
                        DependencyService.Get<IExtensionMethods>().SaveLessonsToSetting(lessonsList);
                    }
                }
            }

            #endregion

            // Reaching this line means no step threw, and true is returned even when every id was
            // skipped.
            return true;
        }
    }
}
