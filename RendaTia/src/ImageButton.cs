using Xamarin.Forms;

namespace RendaTia
{
	/// <summary>
	/// Button that the quiz shows as its question header.
	/// </summary>
	public class ImageButton : Button
	{
	}
}
