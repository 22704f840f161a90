/*
 * A ContentPage whose Select method only raises OnSelect for any subscribers.
 */
using System;
using Xamarin.Forms;

namespace RendaTia
{
    public class TransperentBackgroundContentPage : ContentPage
    {
		public TransperentBackgroundContentPage()
		{}
		public event Action OnSelect;
		public void Select()
		{
			OnSelect?.Invoke();
		}
	}
}
