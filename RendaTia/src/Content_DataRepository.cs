/*
 * Stores lesson words in a local SQLite table and reads them back. Content_Data gets its
 * connection from the platform's ISQLite service when it is constructed, and creates the
 * Content_db table there if it is missing. Every method then works on that one connection until
 * Dispose closes it. Saving looks up the id key first and then updates or inserts, so saving the
 * same id twice leaves one row. The two list reads return an empty list instead of throwing when
 * the query fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SQLite;

namespace RendaTia
{
    public class Content_Data : IDisposable
    {
        SQLiteConnection database;
        public Content_Data()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();
            // create the tables
            database.CreateTable<Content_db>();
        }

        /// <summary>
        /// Both branches return the id that was passed in, so the caller gets the same key whether
        /// the row was new or replaced.
        /// </summary>
        public string SaveContent(Content_db content)
        {
            //check if exist
            var item = database.Table<Content_db>().Where(c => c.id == content.id).FirstOrDefault();
            if (item != null)
            {
                //update
                database.Update(content);
                return content.id;
            }
            else
            {
                //insert
                database.Insert(content);
                return content.id;
            }
        }

        public Content_db GetContent(string id)
        {
            // Returns null when no row has this id.
            return database.Table<Content_db>().Where(c => c.id == id).FirstOrDefault();
        }

        public List<Content_db> GetContents()
        {
            try
            {
                return database.Table<Content_db>().Select(c => c).ToList();
            }
            catch (Exception)
            {
                return new List<Content_db>();
            }
        }

        public List<Content_db> GetLessonsFromlessonId(string lesson_id)
        {
            try
            {
                return database.Table<Content_db>().Where(x => x.lesson_id == lesson_id).Select(c => c).ToList();
            }
            catch (Exception)
            {
                return new List<Content_db>();
            }
        }

        public void Dispose()
        {
            database.Dispose();
        }
    }

    public class Content_db
    {
        public Content_db()
        {
        }

        /// <summary>
        /// Because id is the primary key, the lookups in SaveContent and GetContent can match at
        /// most one row.
        /// </summary>
        [PrimaryKey]
        public string id { get; set; }
        public string lesson_id { get; set; }
        public string from_text { get; set; }
        public string to_text { get; set; }
        public string sound { get; set; }
        public string picture { get; set; }
        public string updated_at { get; set; }
        public string created_at { get; set; }
    }
}
