/*
 * Acts as the launcher activity, showing a splash layout and then opening MainActivity after a
 * three-second timer. NoHistory drops the splash from the back stack, so Back does not return to
 * it.
 */
using System.Timers;
using System.Xml.Serialization;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FFImageLoading.Forms.Platform;

namespace Norraro.Droid
{
    [Activity(Label = "Norraro", Icon = "@mipmap/icon", Theme = "@style/splashscreen",
            NoHistory = true, MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait,
            ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SplashActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_splash);
            // The interval is in milliseconds, so 3000 is three seconds; AutoReset false makes the
            // timer fire only once.
            Timer timer = new Timer() { Interval = 3000, AutoReset = false };
            // System.Timers raises Elapsed on a thread-pool thread rather than the UI thread.
            timer.Elapsed += (s, e) =>
            {
                StartActivity(typeof(MainActivity));  //starts the app if 3 seconds passed
            };
            timer.Start();
        }
    }
}
