/*
 * Checks the model rules that need no device: the file names and addresses built from a content's
 * picture and sound paths, the shuffle extension on content lists, and the copying between Lessons
 * or LessonsContent and their _db forms in both directions. The conversion tests compare JSON
 * serializations, so each serialized column is checked at once without naming properties one by
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RendaTia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RendaTia.Tests
{
	public class RulesTests
	{
		[Fact]
		public void FileNamesAndAddressesComeFromPictureAndSound()
		{
			// Names drop the folder and the picture's .png is expected back as .jpg while the
			// sound keeps .wav; addresses keep the folder, so "3/cat.png" must become ImageUrl +
			// "3/cat.jpg".
			var content = new LessonsContent { picture = "3/cat.png", sound = "3/cat.wav" };
			Assert.Equal("cat.jpg", content.ImageName());
			Assert.Equal("cat.wav", content.SoundName());
			Assert.Equal(CommonLib.ImageUrl + "3/cat.jpg", content.ImageUrl());
			Assert.Equal(CommonLib.ImageThumbUrl + "3/cat.jpg", content.ImageThumbUrl());
			Assert.Equal(CommonLib.SoundUrl + "3/cat.wav", content.SoundUrl());

			var flat = new LessonsContent { picture = "dog.png", sound = "dog.wav" };
			Assert.Equal("dog.jpg", flat.ImageName());
			Assert.Equal("dog.wav", flat.SoundName());

			// With no picture or sound set, both names must come back empty rather than throwing.
			var none = new LessonsContent();
			Assert.Equal(string.Empty, none.ImageName());
			Assert.Equal(string.Empty, none.SoundName());
		}

		[Fact]
		public void RandomListHoldsEveryElementOnceAndKeepsDuplicates()
		{
			var a = new LessonsContent { id = "1" };
			var b = new LessonsContent { id = "2" };
			// Counting by reference, with a twice and b three times, fails if the shuffle drops or
			// merges duplicates; empty and null lists must both give an empty result.
			var shuffled = new List<LessonsContent> { a, b, a, b, b }.GetRandomList();
			Assert.Equal(2, shuffled.Count(c => c == a));
			Assert.Equal(3, shuffled.Count(c => c == b));
			Assert.Empty(new List<LessonsContent>().GetRandomList());
			Assert.Empty(((List<LessonsContent>)null).GetRandomList());
		}

		[Fact]
		public void LessonConversionsCopyEveryColumnButTheRank()
		{
			var lesson = new Lessons { id = "7", level_id = "14", headline = "Animals", lessonname = "1.2", lessontitle = "Pets", updated_at = "u", created_at = "c", app_rank = "Green" };
			// The expected JSON comes from a Lessons_db with no app_rank, so every comparison
			// fails if the rank leaks into the db form.
			var expected = JsonConvert.SerializeObject(new Lessons_db { id = "7", level_id = "14", headline = "Animals", lessonname = "1.2", lessontitle = "Pets", updated_at = "u", created_at = "c" });

			Assert.Equal(expected, JsonConvert.SerializeObject(lesson.GetLessonDb()));
			Assert.Equal(expected, JsonConvert.SerializeObject(lesson.GetLessondb()));
			Assert.Equal(expected, JsonConvert.SerializeObject(new List<Lessons> { lesson }.GetLessondbList().Single()));

			// Adding a content before the round trip checks that contents are not carried through
			// the db form, so the lesson comes back with an empty list.
			lesson.contents.Add(new LessonsContent());
			var back = lesson.GetLessonDb().GetLesson();
			Assert.Empty(back.contents);
			Assert.Equal(expected, JsonConvert.SerializeObject(back.GetLessonDb()));
			// The collection initializer relies on lesson being accepted as a Lessons_db.
			Assert.Equal(expected, JsonConvert.SerializeObject(new List<Lessons_db> { lesson }.GetLessonList().Single().GetLessonDb()));
		}

		[Fact]
		public void ContentConversionsCopyEveryColumn()
		{
			var content = new LessonsContent { id = "3", lesson_id = "7", from_text = "cat", to_text = "قطة", sound = "3/cat.wav", picture = "3/cat.png", updated_at = "u", created_at = "c" };
			// Here the expected JSON is serialized from the source itself, so every db form and
			// round trip must serialize field for field like LessonsContent, including the
			// non-ASCII to_text.
			var expected = JsonConvert.SerializeObject(content);

			Assert.Equal(expected, JsonConvert.SerializeObject(content.GetContentDb()));
			Assert.Equal(expected, JsonConvert.SerializeObject(content.GetContentdb()));
			Assert.Equal(expected, JsonConvert.SerializeObject(new List<LessonsContent> { content }.GetContentdbList().Single()));
			Assert.Equal(expected, JsonConvert.SerializeObject(content.GetContentDb().GetContent()));
			Assert.Equal(expected, JsonConvert.SerializeObject(new List<Content_db> { content }.GetContentList().Single()));
		}
	}
}
