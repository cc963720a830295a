/*
 * Launcher entry for phones and tablets: a portrait, single-instance activity that marks the game
 * as not running on TV before the shared start-up runs.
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
		Name = "com.zentero.spacemisslerunlite.MainActivity",
		Label = "Pew Zoom Boom",
		Icon = "@mipmap/ic_launcher",
		RoundIcon = "@mipmap/ic_launcher_round",
		Theme = "@style/Theme.Splash",
		AlwaysRetainTaskState = true,
		LaunchMode = Android.Content.PM.LaunchMode.SingleInstance,
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize
	)]
	[IntentFilter(new[] { Intent.ActionMain },
	AutoVerify = true,
	Categories = new[] { Intent.CategoryLauncher })]


	public class PewZoomBoomMobileActivity : PewZoomBoomActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			// IsTV must be set before base.OnCreate, because that call creates and runs MainGame.
			MainGame.IsTV = false;
			base.OnCreate(bundle);
		}
		
	}
}
