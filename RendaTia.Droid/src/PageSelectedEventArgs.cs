/*
 * Event data and handler delegate reporting which page position became selected.
 */
using System;

namespace RendaTia.Droid
{
	public class PageSelectedEventArgs : EventArgs
	{
		public PageSelectedEventArgs () { }
		public int Position { get; set; }
	}
	public delegate void PageSelectedEventHandler (object sender, PageSelectedEventArgs args);
}
