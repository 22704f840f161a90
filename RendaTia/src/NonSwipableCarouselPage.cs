/*
 * A CarouselPage subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace RendaTia
{
    public class NonSwipableCarouselPage:CarouselPage
    {
    }
}
