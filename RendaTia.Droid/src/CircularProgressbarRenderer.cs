/*
 * Shows the shared CircularProgressbar on Android as a native ProgressBar. When an element is
 * attached, it forwards the bar's clicks to the element, follows the element's image and progress
 * events, and applies both current values once.
 */
using System.IO;
using ProgressBar = Android.Widget.ProgressBar;
using RendaTia;
using RendaTia.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CircularProgressbar), typeof(CircularProgressbarRenderer))]
namespace RendaTia.Droid
{
    /// <summary>
    /// Shows the control's image (the drawable named by ImageName) and its progress, and hands a
    /// click on to the control.
    /// </summary>
    public class CircularProgressbarRenderer : ViewRenderer<CircularProgressbar, ProgressBar>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<CircularProgressbar> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                var progressBar = new ProgressBar(Context);
                progressBar.Click += (sender, args) => Element.OnClicked();
                SetNativeControl(progressBar);

                e.NewElement.OnImageChange += SetImage;
                e.NewElement.OnProgressValueChange += SetProgress;
                SetImage(e.NewElement.ImageName);
                SetProgress(e.NewElement.Progress);
            }
        }

        void SetImage(string imageName)
        {
            // The extension is dropped because drawable resources are named without one, so
            // "star.png" looks up "star". A missing drawable gives id 0, which clears the
            // background.
            Control.SetBackgroundResource(Resources.GetIdentifier(Path.GetFileNameWithoutExtension(imageName), "drawable", Context.PackageName));
        }

        void SetProgress(int progress)
        {
            Control.Progress = progress;
        }
    }
}
