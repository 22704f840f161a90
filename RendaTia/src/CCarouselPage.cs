/*
 * Carousel page whose Close method raises OnClose for any subscriber, and does nothing when none
 * is attached.
 */
using System;
using Xamarin.Forms;

namespace RendaTia
{
    public class CCarouselPage : CarouselPage
    {
        public CCarouselPage()
        {
        }
        public event Action OnClose;

        public void Close()
        {
            if (OnClose != null)
            {
                OnClose();
            }
        }

        
    }
}
