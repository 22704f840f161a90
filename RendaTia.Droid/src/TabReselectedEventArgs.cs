/*
 * Event data and handler delegate reporting the position of a reselected tab.
 */
using System;

namespace RendaTia.Droid
{
	public class TabReselectedEventArgs : EventArgs
	{
		public TabReselectedEventArgs () { }
		public int Position { get; set; }
	}
	public delegate void TabReselectedEventHandler (object sender, TabReselectedEventArgs args);
}
