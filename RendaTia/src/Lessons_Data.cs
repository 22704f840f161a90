/*
 * Local SQLite store for lesson rows keyed by id: each instance opens a connection from the
 * platform ISQLite service, makes sure the Lessons_db table exists, and must be disposed to close
 * that connection.
 */
namespace RendaTia
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using SQLite;
	using Xamarin.Forms;

	public class Lessons_Data: IDisposable
	{
		SQLiteConnection database;
	
		public Lessons_Data()
		{
			database = DependencyService.Get<ISQLite>().GetConnection();

			database.CreateTable<Lessons_db>();
		}

		public String SaveLesson (Lessons_db lesson)
		{
			try
			{
				// Upsert by id: an existing row is overwritten with every column of the given
				// object, app_rank included. Returns the id, or an empty string on any database
				// error.
				if (database.Table<Lessons_db>().Where(c => c.id == lesson.id).FirstOrDefault() != null)
				{
					database.Update(lesson);

					return lesson.id;
				}
				else
				{
					database.Insert(lesson);

					return lesson.id;
				}
			}
			catch (Exception ex)
			{
				return string.Empty;
			}
		}

		public Lessons_db GetLesson(String id)
		{
			// Null when no row has this id.
			return database.Table<Lessons_db>().Where(c => c.id == id).FirstOrDefault();
		}
		
		public List<Lessons_db> GetLessons()
		{
			return database.Table<Lessons_db>().Select(c => c).ToList();
		}

		public List<Lessons_db> GetLessonsFromLevelId(String level_id)
		{
			return database.Table<Lessons_db>().Where(x => x.level_id == level_id).Select(c => c).ToList();
		}

		public void Dispose()
		{
			database.Dispose ();
		}
	}


	public class Lessons_db
	{
		public Lessons_db()
		{}
		[PrimaryKey]
		public String id { get; set; }
		public String level_id { get; set; }
		public String headline { get; set; }
		public String lessonname { get; set; }
		public String lessontitle { get; set; }
		public String updated_at { get; set; }
		public String created_at { get; set; }
		public String app_rank { get; set; }
	}
}
