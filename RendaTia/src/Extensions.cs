/*
 * Extension helpers that derive file names, remote URLs and local paths for lesson content media,
 * play sounds, load images, shuffle content lists, and copy lessons and content between their two
 * record shapes. Path helpers strip the folder from the stored picture or sound value and pass the
 * bare name, a FileTypes folder name and the lesson id to the platform IExtensionMethods service.
 * Image loading prefers a stored local file and falls back to the remote URL. Every method
 * swallows its own exceptions and falls back to an empty string, an empty or partial list, a
 * default object or null.
 */
namespace RendaTia
{
	using System;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;
	using Xamarin.Forms;

	public static class Extensions
	{
		/// <summary>
		/// Replaces every "png" substring, not only the extension: "png/cat.png" becomes
		/// "jpg/cat.jpg". On null input the exception is swallowed and null is returned.
		/// </summary>
		public static String ReplacePngToJpg(this String FileName)
		{
			String Response = FileName;

			try
			{
				Response = FileName.Replace ("png", "jpg");
			}
			catch (Exception ex)
			{
			}

			return Response;
		}

		public static String ImageName(this LessonsContent content)
		{
			String ImageName = string.Empty;

			try
			{
				// Keeps the second segment only when there are exactly two: "images/cat.png" gives
				// "cat.png", then "cat.jpg", while "cat.png" or "a/b/cat.png" give their first
				// segment. A null picture ends as an empty string.
				string[] arr = content.picture.Split('/');
				ImageName = arr.Length == 2 ? arr [1] : arr[0];
			}
			catch (Exception ex)
			{

			}

			return ImageName.ReplacePngToJpg ();
		}

		public static String SoundName(this LessonsContent content)
		{
			String SoundName = string.Empty;

			try
			{
				// Same two-segment rule as ImageName but without the jpg rename, so the local
				// sound file keeps its original extension.
				string[] arr = content.sound.Split('/');
				SoundName = arr.Length == 2 ? arr [1] : arr[0];
				 
			}
			catch (Exception ex)
			{

			}

			return SoundName;
		}

		public static String ImageThumbUrl(this LessonsContent content)
		{
			String ImageThumbUrl = string.Empty;

			try
			{
				// Thumbnail and full image URLs append the whole stored picture path, folder
				// included, to the CommonLib base after the jpg rename; a null picture yields an
				// empty string.
				ImageThumbUrl = content.picture == null ? string.Empty : CommonLib.ImageThumbUrl + content.picture.ReplacePngToJpg ();
			}
			catch (Exception ex)
			{

			}

			return ImageThumbUrl;
		}

		public static String ImageUrl(this LessonsContent content)
		{
			String ImageUrl = string.Empty;

			try
			{
				ImageUrl = content.picture == null ? string.Empty : CommonLib.ImageUrl + content.picture.ReplacePngToJpg ();
			}
			catch (Exception ex)
			{

			}

			return ImageUrl;
		}

		public static String SoundUrl(this LessonsContent content)
		{
			String SoundUrl = string.Empty;

			try
			{
				// A null sound concatenates as nothing, leaving just the base URL.
				SoundUrl = CommonLib.SoundUrl + content.sound;
			}
			catch (Exception ex)
			{

			}

			return SoundUrl;
		}

		public static void PlaySound(this LessonsContent content)
		{
			try
			{
				// Plays only from the local file path; nothing is downloaded here, and any failure
				// is swallowed.
				var filePath = content.SoundFilePath ();
				var _player = DependencyService.Get<IPlaySound> ();
				_player.PlaySound (filePath);
			}
			catch (Exception ex)
			{

			}
		}
		public static String ImageFilePath(this LessonsContent content)
		{
			String FilePath = string.Empty;

			try
			{
				// Local images are looked up by ImageName, so the jpg rename applies to the stored
				// file name too.
				FilePath = DependencyService.Get<IExtensionMethods>().GetFilePath (content.ImageName (),FileTypes.Image.ToString(),content.lesson_id);
			}
			catch (Exception)
			{

			}

			return FilePath;
		}

		public static String ThumbImageFilePath(this LessonsContent content)
		{
			String FilePath = string.Empty;

			try
			{
				// Thumbnails use the same file name as full images but the ThumbImage folder type.
				FilePath = DependencyService.Get<IExtensionMethods>().GetFilePath (content.ImageName (),FileTypes.ThumbImage.ToString(),content.lesson_id);
			}
			catch (Exception)
			{

			}

			return FilePath;
		}

		public static String SoundFilePath(this LessonsContent content)
		{
			String FilePath = string.Empty;

			try
			{
				FilePath = DependencyService.Get<IExtensionMethods>().GetFilePath (content.SoundName (),FileTypes.Sound.ToString(),content.lesson_id);
			}
			catch (Exception)
			{

			}

			return FilePath;
		}

		public static String RecordedSoundFilePath(this LessonsContent content)
		{
			String FilePath = string.Empty;

			try
			{
				// Recordings are named by content id plus ".aac", so each content item maps to a
				// single recording path, under the same Sound folder type as downloaded sounds.
				FilePath = DependencyService.Get<IExtensionMethods>().GetFilePath (content.id+".aac",FileTypes.Sound.ToString(),content.lesson_id);
			}
			catch (Exception)
			{

			}

			return FilePath;
		}

		public static bool RecordedSoundFileExists(this LessonsContent content)
		{
			bool isExists = false;
			try
			{
				var _File = DependencyService.Get<IExtensionMethods>();
				var FilePath = content.RecordedSoundFilePath ();

				// Any failure, including a path lookup error, reports false.
				if (_File.IsFileExists (FilePath))
				{
					isExists = true;
				}
			}
			catch (Exception ex)
			{
			}

			return isExists;
		}

		public static List<LessonsContent> GetRandomList(this List<LessonsContent> contentList)
		{
			List<LessonsContent> randomList = new List<LessonsContent> ();
			List<int> numbers = new List<int> ();
			Random _random = new Random();

			try
			{
				// Draws random indices and keeps unseen ones until every index from 0 to Count-1
				// appears once, giving a permutation: for three items the draws 2, 2, 0, 1 yield
				// the order 2, 0, 1. An empty or null list returns an empty list.
				while (numbers.Count < contentList.Count)
				{
					var randomvalue = _random.Next(0,contentList.Count);
					if (!numbers.Contains(randomvalue))
					{
						numbers.Add(randomvalue);
					}
				}
				foreach (var index in numbers)
				{
					randomList.Add(contentList[index]);
				}
			}
			catch (Exception ex)
			{
			}

			return randomList;
		}

		public static ImageSource GetImageSource(this LessonsContent content)
		{
			ImageSource _ImageSource;
			try
			{
				var _File = DependencyService.Get<IExtensionMethods>();
				var FilePath = _File.GetFilePath (content.ImageName(), FileTypes.Image.ToString(),content.lesson_id);

				// A stored local file wins; otherwise the remote URL is used. A null picture gives
				// an empty URL, the Uri constructor throws, and null is returned.
				if (_File.IsFileExists (FilePath))
				{
					_ImageSource = ImageSource.FromFile (FilePath);
				}
				else
				{
					_ImageSource = ImageSource.FromUri (new Uri (content.ImageUrl ()));
				}
			}
			catch (Exception ex)
			{
				
				return null;
			}

			return _ImageSource;
		}

		public static ImageSource GetThumbImageSource(this LessonsContent content)
		{
			ImageSource _ImageSource;
			try
			{
				var _File = DependencyService.Get<IExtensionMethods>();
				var FilePath = _File.GetFilePath (content.ImageName(), FileTypes.ThumbImage.ToString(),content.lesson_id);

				// The thumbnail is always requested from its remote URL; a null picture makes the
				// Uri constructor throw, so null is returned.
				_ImageSource = ImageSource.FromUri (new Uri (content.ImageThumbUrl ()));
			}
			catch (Exception ex)
			{

				return null;
			}

			return _ImageSource;
		}


		// Transform Lesson
		public static Lessons_db GetLessondb(this Lessons lessons)
		{
			// Copies seven fields; app_rank is not set, so the new row keeps its default.
			Lessons_db lessondb = new Lessons_db ();

			try
			{
				lessondb.id = lessons.id;
				lessondb.level_id = lessons.level_id;
				lessondb.headline = lessons.headline;
				lessondb.lessonname = lessons.lessonname;
				lessondb.lessontitle = lessons.lessontitle;
				lessondb.updated_at = lessons.updated_at;
				lessondb.created_at = lessons.created_at;
			}
			catch (Exception ex)
			{
			}

			return lessondb;
		}

		public static List<Lessons_db> GetLessondbList(this List<Lessons> lessonsList)
		{
			List<Lessons_db> lessondbList = new List<Lessons_db>();

			try
			{
				// A null list or null item ends the loop in the catch, returning the items
				// converted so far; the other list converters below behave the same way.
				foreach (var item in lessonsList)
				{
					Lessons_db lessondb = new Lessons_db ();
					lessondb.id = item.id;
					lessondb.level_id = item.level_id;
					lessondb.headline = item.headline;
					lessondb.lessonname = item.lessonname;
					lessondb.lessontitle = item.lessontitle;
					lessondb.updated_at = item.updated_at;
					lessondb.created_at = item.created_at;

					lessondbList.Add (lessondb);
				}
			}
			catch (Exception ex)
			{
			}

			return lessondbList;
		}

		public static Lessons GetLesson(this Lessons_db lessonsdb)
		{
			// The row's app_rank is not copied onto the lesson.
			Lessons lesson = new Lessons ();

			try
			{
				lesson.id = lessonsdb.id;
				lesson.level_id = lessonsdb.level_id;
				lesson.headline = lessonsdb.headline;
				lesson.lessonname = lessonsdb.lessonname;
				lesson.lessontitle = lessonsdb.lessontitle;
				lesson.updated_at = lessonsdb.updated_at;
				lesson.created_at = lessonsdb.created_at;
			}
			catch (Exception ex)
			{
			}

			return lesson;
		}

		public static List<Lessons> GetLessonList(this List<Lessons_db> lessonsdbList)
		{
			List<Lessons> lessonList = new List<Lessons>();

			try
			{
				foreach (var item in lessonsdbList)
				{
					Lessons lesson = new Lessons ();
					lesson.id = item.id;
					lesson.level_id = item.level_id;
					lesson.headline = item.headline;
					lesson.lessonname = item.lessonname;
					lesson.lessontitle = item.lessontitle;
					lesson.updated_at = item.updated_at;
					lesson.created_at = item.created_at;

					lessonList.Add (lesson);
				}
			}
			catch (Exception ex)
			{
			}

			return lessonList;
		}



		// Transform Content
		public static Content_db GetContentdb(this LessonsContent content)
		{
			// The raw sound and picture paths are stored unchanged, so the name, URL and path
			// helpers above give the same results for content read back through GetContent.
			Content_db contentdb = new Content_db ();

			try
			{
				contentdb.id = content.id;
				contentdb.lesson_id = content.lesson_id;
				contentdb.from_text = content.from_text;
				contentdb.to_text = content.to_text;
				contentdb.sound = content.sound;
				contentdb.picture = content.picture;
				contentdb.updated_at = content.updated_at;
				contentdb.created_at = content.created_at;
			}
			catch (Exception ex)
			{
			}

			return contentdb;
		}

		public static List<Content_db> GetContentdbList(this List<LessonsContent> contentList)
		{
			List<Content_db> contentdbList = new List<Content_db> ();

			try
			{
				foreach (var item in contentList)
				{
					Content_db contentdb = new Content_db();
					contentdb.id = item.id;
					contentdb.lesson_id = item.lesson_id;
					contentdb.from_text = item.from_text;
					contentdb.to_text = item.to_text;
					contentdb.sound = item.sound;
					contentdb.picture = item.picture;
					contentdb.updated_at = item.updated_at;
					contentdb.created_at = item.created_at;

					contentdbList.Add (contentdb);
				}
			}
			catch (Exception ex)
			{
			}

			return contentdbList;
		}


		public static LessonsContent GetContent(this Content_db contentdb)
		{
			LessonsContent content = new LessonsContent ();

			try
			{
				content.id = contentdb.id;
				content.lesson_id = contentdb.lesson_id;
				content.from_text = contentdb.from_text;
				content.to_text = contentdb.to_text;
				content.sound = contentdb.sound;
				content.picture = contentdb.picture;
				content.updated_at = contentdb.updated_at;
				content.created_at = contentdb.created_at;
			}
			catch (Exception ex)
			{
			}

			return content;
		}

		public static List<LessonsContent> GetContentList(this List<Content_db> contentdbList)
		{
			List<LessonsContent> contentList = new List<LessonsContent>();

			try
			{
				foreach (var item in contentdbList)
				{
					LessonsContent content = new LessonsContent();
					content.id = item.id;
					content.lesson_id = item.lesson_id;
					content.from_text = item.from_text;
					content.to_text = item.to_text;
					content.sound = item.sound;
					content.picture = item.picture;
					content.updated_at = item.updated_at;
					content.created_at = item.created_at;

					contentList.Add (content);
				}
			}
			catch (Exception ex)
			{
			}

			return contentList;
		}

	}
}
