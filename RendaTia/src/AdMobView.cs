using System;
using Xamarin.Forms;

namespace RendaTia
{
    /// <summary>
    /// StackLayout whose Dispose only raises IsDispose for subscribers to handle.
    /// </summary>
    public class AdMobView :StackLayout
    {
		public AdMobView()
		{}
		public event Action IsDispose;
		public void Dispose()
		{
			IsDispose?.Invoke();
		}

	}
}
