/*
 * Shows a full-screen Google Mobile Ads interstitial through the Xamarin.Forms dependency service
 * and reports when it closes. Show builds the ad and a listener, subscribes to the listener's
 * OnCloseAd and starts loading. When the load finishes, the listener's OnAdLoaded shows the ad.
 * The first close or app-leave raises OnCloseAd, which AdmobInterstitial forwards as Dismissed.
 */
using System;
using Xamarin.Forms;
using RendaTia.Droid;
using Java.Lang;
using Android.Gms.Ads;
using Android.Widget;
using Android.Content;

[assembly: Xamarin.Forms.Dependency(typeof(AdmobInterstitial))]
namespace RendaTia.Droid
{
    public class AdmobInterstitial : IAdmobInterstitial
     {
        private Android.Gms.Ads.InterstitialAd _ad;
 
        public void Show(string adUnit)
        {
            adUnit = "YOUR_ADMOB_AD_UNIT_ID";
           var activity = Android.App.Application.Context;

           // _ad is replaced on each call, so only the latest ad stays referenced here.
           _ad = new Android.Gms.Ads.InterstitialAd(activity) {AdUnitId = adUnit};
    
           var listener = new InterstitialAdListener(_ad);
              listener.OnCloseAd += OnCloseAd;


           listener.OnAdLoaded();

           _ad.AdListener = listener;
    
           var requestbuilder = new Android.Gms.Ads.AdRequest.Builder();
                _ad.LoadAd(requestbuilder.Build());
         }

         /// <summary>
         /// Forwards the listener's close to Dismissed; raised once an ad, when it closes or when the
         /// user leaves the app through it, whichever comes first.
         /// </summary>
         public async void OnCloseAd()
         {
             try
             {
                 if (this.Dismissed != null)
                 {
                     this.Dismissed();
                 }
             }
             catch (System.Exception ex)
             {
             }
         }

         public event System.Action Dismissed;
     }



    public class InterstitialAdListener : Android.Gms.Ads.AdListener    
    {
        private readonly InterstitialAd _ad;

        public InterstitialAdListener(InterstitialAd ad)
        {
            _ad = ad;
        }
        public event System.Action OnCloseAd;

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            // Show is called only when IsLoaded reports a ready ad; otherwise the call does
            // nothing.
            if(_ad.IsLoaded)
            {
                _ad.Show();

            }
        }

		public override void OnAdLeftApplication()
		{
			base.OnAdLeftApplication();
			// For subscribers, leaving the app through the ad counts the same as closing it.
			if (OnCloseAd != null)
			{
                OnCloseAd();
                OnCloseAd = null;
			}
		}

        public override void OnAdClosed()
        {
            try
            {

                 if (OnCloseAd != null)
                {
                    OnCloseAd();
                    OnCloseAd = null;
                }
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
