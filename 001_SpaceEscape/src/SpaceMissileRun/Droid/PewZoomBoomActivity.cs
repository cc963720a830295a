/*
 * Shared Android activity that sets up analytics, full-screen mode, crash logging, the
 * Xamarin.Essentials platform and push notifications, then creates and runs MainGame. Subclasses
 * set MainGame.IsTV before calling this OnCreate. Lifecycle callbacks forward start, stop,
 * activity results and permission results to the engine and to Xamarin.Essentials. Unhandled
 * exceptions dump the console log and go to vxEngine.OnCrash, and exceptions thrown out of
 * MainGame.Run go there too.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Plugin.PushNotification;
using VerticesEngine.Stats;
using Xamarin.Essentials;
using VerticesEngine;
using System.Collections.Generic;
using SpaceEscape;

namespace SpaceMissileRun.Droid
{
	public class PewZoomBoomActivity : Microsoft.Xna.Framework.AndroidGameActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			vxAnalytics.Init();
			

			Window.AddFlags(global::Android.Views.WindowManagerFlags.Fullscreen);
			Window.ClearFlags(global::Android.Views.WindowManagerFlags.ForceNotFullscreen);

			// Registered before base.OnCreate, so failures during the rest of start-up are also
			// logged.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

			base.OnCreate(bundle);

			Platform.Init(this, bundle);

			// Notification channels exist from API level 26, so the channel list is only set up on
			// those devices.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
			{
				
				PushNotificationManager.DefaultNotificationChannelId = "DefaultChannel";
				PushNotificationManager.DefaultNotificationChannelName = "General";

				var channels = new List<NotificationChannelProps>();
				channels.Add(new NotificationChannelProps("infoMessagesId", "Informations", global::Android.App.NotificationImportance.Default));
				channels.Add(new NotificationChannelProps("warningMessagesId", "Warnings", global::Android.App.NotificationImportance.High));
				channels.Add(new NotificationChannelProps("reminderMessagesId", "Reminders", global::Android.App.NotificationImportance.Min));

				PushNotificationManager.NotificationChannels = channels;
			}

			// The plugin is told about the icons and default importance before Initialize runs.
			PushNotificationManager.IconResource = Resource.Drawable.ic_stat_ic_notification;
			PushNotificationManager.IconResource = Resource.Drawable.ic_launcher_round;
			PushNotificationManager.LargeIconResource = Resource.Drawable.ic_launcher_round;
			PushNotificationManager.DefaultNotificationChannelImportance = global::Android.App.NotificationImportance.High;
			PushNotificationManager.Initialize(this, false, true, true);


			CrossPushNotification.Current.OnTokenRefresh += (s, p) =>
			{
				vxConsole.WriteLine($"OnTokenRefresh");
			};
			CrossPushNotification.Current.OnNotificationReceived += (s, p) =>
			{
				vxConsole.WriteLine("OnNotificationReceived");
			};
			CrossPushNotification.Current.OnNotificationOpened += (s, p) =>
			{
				vxConsole.WriteLine("OnNotificationOpened");
				foreach (var data in p.Data)
				{
				}
			};

			CrossPushNotification.Current.OnNotificationAction += (s, p) =>
			{
				vxConsole.WriteLine("OnNotificationAction");
			};
			// Passes the launching intent to the push plugin, so a notification that opened the
			// app is handled.
			PushNotificationManager.ProcessIntent(this, Intent, true);

			// The game is created only after every platform service above is ready.
			var g = new MainGame();




			// Exceptions escaping Run go straight to the engine's crash handler.
			try
			{
				g.Run();
			}
			catch (Exception ex)
			{
				vxEngine.OnCrash(ex);
			}
		}

		void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			vxConsole.WriteError("CurrentDomain_UnhandledException");
			vxConsole.WriteError(e.ToString());
			vxConsole.WriteException(((Exception)e.ExceptionObject), "CurrentDomain_UnhandledException");
			// Flagging and dumping the log here keeps the console output of the crash.
			vxConsole.DumpLogsOnClose = true;
			vxConsole.DumpLog();
			vxEngine.OnCrash((Exception)e.ExceptionObject);
		}

		protected override void OnStart()
		{
			base.OnStart();
			vxEngine.Instance.OnStart();
		}
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// Results are handed to the engine first, then to the base activity.
			vxEngine.Instance.OnActivityResult(requestCode, resultCode, data);
			base.OnActivityResult(requestCode, resultCode, data);
		}
		public override void OnRequestPermissionsResult(
	int requestCode,
	string[] permissions,
	[global::Android.Runtime.GeneratedEnum] Permission[] grantResults)
		{
			Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		protected override void OnStop()
		{
			// Logs are dumped on every stop, before the engine and the base activity are told.
			vxConsole.DumpLogsOnClose = true;
			vxConsole.DumpLog();
			vxEngine.Instance.OnStop();
			base.OnStop();
		}

	}
}
