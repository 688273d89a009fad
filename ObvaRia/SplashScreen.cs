/*
 * Launcher splash that reads the default shared preference "logeado": when it is false, it waits
 * three seconds before opening Login; otherwise it opens MainMenu at once.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace ObvaRia
{
    /// <summary>
    /// NoHistory keeps this screen off the back stack, so Back never returns to it.
    /// </summary>
    [Activity(MainLauncher = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize, NoHistory =true)]
    public class SplashScreen : Activity
    {

        Handler mHandler;

		protected override void OnCreate(Bundle bundle)
		{
			// The window feature must be requested before SetContentView, or Android throws.
			RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.splashScreen);
			
			var preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
			bool logeado = preferences.GetBoolean("logeado", false);
			
			if (logeado == false) {
                mHandler = new Handler();
				// The delay is in milliseconds, so 3000 gives three seconds.
				mHandler.PostDelayed(IniciaNuevaActividad,3000);
				return;
			}
			StartActivity(typeof(MainMenu));
		}

		private void IniciaNuevaActividad()
		{
			StartActivity(typeof(Login));
		}
	}
}
