/*
 * Provides platform helpers to shared code through the Xamarin.Forms dependency service. Boolean
 * flags and a JSON lesson list are kept in the app's default shared preferences. Files are
 * downloaded and looked up under the Personal folder in a LocalFolder/LessonType_Id subfolder. The
 * class also checks the network and orders lessons by theme. DownloadFile writes to the same path
 * that GetFilePath and IsFileExists build, so the other methods find a file once it has been
 * fetched.
 */
using System;
using System.Net;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Net;
using RendaTia.Droid;
using RendaTia;
using Color = Xamarin.Forms.Color;
using Environment = System.Environment;
using Android.Preferences;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

[assembly: Xamarin.Forms.Dependency(typeof(ExtensionMethods))]
namespace RendaTia.Droid
{
    public class ExtensionMethods : IExtensionMethods
    {
        public ExtensionMethods()
        {
        }

        /// <summary>
        /// Returns false until SetAppFirstTimeLoad has stored a value, because false is the default
        /// passed in.
        /// </summary>
        public bool IsAppFirstTimeLoad()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            return prefs.GetBoolean("IsFirstTimeLoad", false);
        }

        public void SetAppFirstTimeLoad(bool IsAppFirsttimeLoad)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var prefEditor = prefs.Edit();
            prefEditor.PutBoolean("IsFirstTimeLoad", IsAppFirsttimeLoad);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so a later read in this process sees the new value.
            prefEditor.Apply();
        }

        /// <summary>
        /// A file that already exists at the target path is kept and not downloaded again. Any
        /// failure, whether a bad uri, a network error or an IO error, is swallowed and the task
        /// still completes, so callers learn of success only through IsFileExists.
        /// </summary>
        public async Task DownloadFile(string FileName, string uri, string LocalFolder,string LessonType_Id)
        {
            try
            {
                string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string dir_path = System.IO.Path.Combine(documents, LocalFolder, LessonType_Id);

                if (!System.IO.Directory.Exists(dir_path))
                {
                    // CreateDirectory also creates missing parent folders, so the LocalFolder
                    // level needs no separate step.
                    System.IO.Directory.CreateDirectory(dir_path);
                }

                string filePath = Path.Combine(dir_path, FileName);
                if (!File.Exists(filePath))
                {
                    using (var client = new WebClient())
                    {
                        var u = new System.Uri(uri);
                        // Encoding affects only WebClient's string methods; the downloaded bytes
                        // are written exactly as received.
                        client.Encoding = Encoding.UTF8;
                        var data = await client.DownloadDataTaskAsync(u);
                        File.WriteAllBytes(filePath, data);
                        System.Console.WriteLine("Download : " + FileName);
                    }
                }
            }
            catch (Exception ex) {
            }
        }


        /// <summary>
        /// Builds the path without checking that the file exists. A null part makes Path.Combine
        /// throw, and the method then returns an empty string.
        /// </summary>
        public string GetFilePath(string FileName, string LocalFolder, string LessonType_Id)
        {
            try
            {
                string documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                return Path.Combine(documents, LocalFolder, LessonType_Id, FileName);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }


        public bool IsFileExists(string FileName, string LocalFolder, string LessonType_Id)
        {
            try
            {
                string documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string filePath = Path.Combine(documents, LocalFolder, LessonType_Id, FileName);
                // Delegates to the overload below, which returns false both for a missing file and
                // on any exception.
                return IsFileExists(filePath);
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        public bool IsFileExists(string FilePath)
        {
            try
            {
                return File.Exists(FilePath);
            }
            catch (Exception ex)
            {
                return false;
            }

        }


        public bool IsNetworkAvailable()
        {
            try
            {
                // ActiveNetworkInfo is null when there is no default network, and IsConnected
                // tells whether that network can pass data. Any exception, such as a missing
                // network-state permission, gives false.
                var cm = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.App.Application.ConnectivityService);
                var activeNetwork = cm.ActiveNetworkInfo;
                if (activeNetwork != null && activeNetwork.IsConnected)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        public void SetNavigation(string Title, Color BarColor)
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
        }



        public bool IsAppSyncComplete()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            return prefs.GetBoolean("IsAppSyncComplete", false);
        }

        public void SetAppSyncComplete(bool IsAppSynccomplete)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var prefEditor = prefs.Edit();
            prefEditor.PutBoolean("IsAppSyncComplete", IsAppSynccomplete);
            prefEditor.Apply();
        }


        /// <summary>
        /// The synced lesson list is kept as JSON beside the other flags.
        /// </summary>
        public void SaveLessonsToSetting(LessonsList lessonsList)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var prefEditor = prefs.Edit();
            prefEditor.PutString("LessonsList", JsonConvert.SerializeObject(lessonsList));
            prefEditor.Apply();
        }

        public string GetLessonsFromSetting()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            // Returns the JSON written by SaveLessonsToSetting, or an empty string before any
            // save. Deserialising it is left to the caller.
            return prefs.GetString("LessonsList", string.Empty);
        }

        /// <summary>
        /// Orders the list so that each theme's lessons (the lessonname part before '.') stand
        /// together in theme order, keeping their order within a theme.
        /// </summary>
        public void AddPlaceOfThemeInLessonsList(List<Lessons> lessons)
        {
            try
            {
                // Example: names "2.1", "1.3", "1.1" become "1.3", "1.1", "2.1". A null name, or a
                // part before '.' that is not an integer, throws during ToList before Clear runs,
                // so the list is left as it was.
                var ordered = lessons.OrderBy(l => Convert.ToInt32(l.lessonname.Split('.')[0])).ToList();
                lessons.Clear();
                lessons.AddRange(ordered);
            }
            catch (Exception ex)
            {
            }
        }

    }
}
