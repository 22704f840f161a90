using System;
using Xamarin.Forms;

namespace RendaTia
{
    /// <summary>
    /// StackLayout whose Dispose only raises IsDIspose for subscribers to handle.
    /// </summary>
    public class AdMobView :StackLayout
    {
		public AdMobView()
		{}
		public event Action IsDIspose;
		public void Dispose()
		{
			IsDIspose?.Invoke();
		}

	}
}
