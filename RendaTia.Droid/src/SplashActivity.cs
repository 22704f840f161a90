using Android.App;
using Android.OS;

namespace RendaTia.Droid
{
    /// <summary>
    /// The launcher's entry: it starts MainActivity and closes itself.
    /// </summary>
    [Activity(Label = "alrero - انجليزية", Icon = "@drawable/Zenmera_Icon", MainLauncher = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
