/*
 * An empty StackLayout subclass whose constructor adds no children and sets no properties.
 */
using Xamarin.Forms;

namespace RendaTia
{
    public class AdMobInterstitialAdView : StackLayout
    {
        public AdMobInterstitialAdView()
        {            
            
        }
    }
}
