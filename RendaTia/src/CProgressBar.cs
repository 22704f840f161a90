/*
 * Empty StackLayout subclass holding private start and end angle fields.
 */
using Xamarin.Forms;

namespace RendaTia
{
	public class CProgressBar : StackLayout
	{
		private float startAngle;
		private float endAngle;

		public CProgressBar()
		{
			
		}
	}
}
