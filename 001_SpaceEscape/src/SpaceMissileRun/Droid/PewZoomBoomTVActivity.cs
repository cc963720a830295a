/*
 * Launcher entry for TV devices, listed in the leanback launcher category. It is a landscape,
 * single-instance activity that marks the game as running on TV before the shared start-up.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Plugin.PushNotification;
using VerticesEngine.Stats;
using Xamarin.Essentials;
using VerticesEngine;
using SpaceEscape;

namespace SpaceMissileRun.Droid
{
	[Activity(
				Name = "com.zentero.spacemisslerunlite.TvActivity",
				Label = "Pew Zoom Boom TV",
				Icon = "@drawable/icon",
				Theme = "@style/Theme.SplashTV",
				AlwaysRetainTaskState = true,
				LaunchMode = Android.Content.PM.LaunchMode.SingleInstance,
				ScreenOrientation = ScreenOrientation.Landscape,
				ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize
			)]
	[IntentFilter(new[] { Intent.ActionMain },
		AutoVerify = true,
		Categories = new[] { "android.intent.category.LEANBACK_LAUNCHER" })]
	public class PewZoomBoomTVActivity : PewZoomBoomActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			// Set before base.OnCreate, because that call creates MainGame and starts it running.
			MainGame.IsTV = true;
			base.OnCreate(bundle);
		}

	}

}
