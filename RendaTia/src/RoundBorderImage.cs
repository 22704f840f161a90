/*
 * A distinct Image type that adds no members of its own.
 */
namespace RendaTia
{
	using Xamarin.Forms;

	public class RoundBorderImage : Image
	{
		public RoundBorderImage ()
		{}
	}
}
