using Xamarin.Forms;

namespace RendaTia
{
    public class DragableButton : Button
    {
        /// <summary>
        /// Empty until a target is assigned.
        /// </summary>
        public string TargetSkinId = string.Empty;
        public DragableButton()
        {
        }
    }
}
