using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RendaTia
{
	public class GetLessonsData
	{
		/// <summary>
		/// The lesson list saved in the settings; a new empty list where nothing is saved.
		/// </summary>
		public async Task<LessonsList> deserializedContentResult()
		{
			string result = DependencyService.Get<IExtensionMethods>().GetLessonsFromSetting();
			LessonsList lessonsList = JsonConvert.DeserializeObject<LessonsList>(result);
			return lessonsList ?? new LessonsList();
		}
	}
}
