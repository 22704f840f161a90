/*
 * Event data and handler delegate for pager scroll progress, holding a page position plus
 * fractional and pixel offsets.
 */
using System;

namespace RendaTia.Droid
{
	public class PageScrolledEventArgs : EventArgs
	{
		public PageScrolledEventArgs () { }
		public int Position { get; set; }
		public float PositionOffset { get; set; }
		public int PositionOffsetPixels { get; set; }
	}

	public delegate void PageScrolledEventHandler (object sender, PageScrolledEventArgs args);
}
