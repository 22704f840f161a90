using System.Collections.Generic;
using System.Threading.Tasks;

namespace RendaTia
{
	/// <summary>
	/// Device services for files, settings and the network; the platform project implements it.
	/// </summary>
	public interface IExtensionMethods
	{
		bool IsAppFirstTimeLoad();
		bool IsAppSyncComplete();
		bool IsNetworkAvailable();
		string GetFilePath(string FileName, string LocalFolder, string LessonType_Id);
		bool IsFileExists(string FilePath);
		Task DownloadFile(string FileName, string uri, string LocalFolder, string LessonType_Id);
		void SaveLessonsToSetting(LessonsList lessonsList);
		string GetLessonsFromSetting();
		void AddPlaceOfThemeInLessonsList(List<Lessons> lessons);
	}
}
