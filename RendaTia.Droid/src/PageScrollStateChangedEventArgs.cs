/*
 * Event data and handler delegate for a pager's scroll-state changes, which carry a State integer.
 */
using System;

namespace RendaTia.Droid
{
	public class PageScrollStateChangedEventArgs : EventArgs
	{
		public PageScrollStateChangedEventArgs () { }
		public int State { get; set; }
	}
	public delegate void PageScrollStateChangedEventHandler (object sender, PageScrollStateChangedEventArgs args);
}
