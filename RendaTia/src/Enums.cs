namespace RendaTia
{
	/// <summary>
	/// The names are the folders that files of each kind are kept in.
	/// </summary>
	public enum FileTypes
	{
		Image,
		ThumbImage,
		Sound
	}

	/// <summary>
	/// The index that QuizeListView passes to each question and ImageButtons reads.
	/// </summary>
	public enum QuizieType
	{
		selectFromEnglishList = 0,
		selectFromArabicList = 1,
		selectFromWavList = 2,
		staggeredPosition = 3
	}
}
