/*
 * Frame subclass with a transparent-background flag, true by default, and a color string.
 */
using Xamarin.Forms;

namespace RendaTia
{
	public class CFrame : Frame
	{
		public CFrame()
		{
			IsBackgroundTransperent = true;
		}


		public bool IsBackgroundTransperent 
		{
	        get;
	        set;
	    }

		public string Background_Color 
		{
			get;
			set;
		}
	}
}
