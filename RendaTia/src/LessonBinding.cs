using System.Collections.Generic;
using RendaTia;

namespace Solretor.Pages.Lessons
{
	/// <summary>
	/// One row of the lesson list: a theme's headline and the lessons under it.
	/// </summary>
	public class LessonBinding
	{
		public string Title { get; set; }
		public List<LessonsContent> ContentList { get; set; }

		public LessonBinding()
		{
			ContentList = new List<LessonsContent>();
		}
	}
}
