/*
 * Android entry activity. On creation it registers itself with the current-activity plugin, forces
 * a fullscreen window, leaves unhandled Android exceptions unhandled, runs its base setup and then
 * creates and runs the game. Afterwards it forwards start, stop and activity-result events to the
 * engine singleton.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Views;

using Microsoft.Xna.Framework;

using VerticesEngine;
using ChaoticWorkshop.BaseGame;
using Plugin.CurrentActivity;

namespace Game3
{
    /// <summary>
    /// Declaring orientation, keyboard and screen-size changes keeps Android from recreating the
    /// activity when those change, and SingleInstance gives the activity a task of its own.
    /// </summary>
    [Activity(Label = "The Chaotic Workshop",
        MainLauncher = true,
        Icon = "@drawable/icon",
        Theme = "@style/Theme.Splash",
        AlwaysRetainTaskState = true,
        LaunchMode = LaunchMode.SingleInstance,
        ScreenOrientation = ScreenOrientation.Landscape,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard | ConfigChanges.ScreenSize)]
    public class Activity1 : AndroidGameActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
   
            CrossCurrentActivity.Current.Init(this, bundle);
            Window.AddFlags(WindowManagerFlags.Fullscreen);      
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            AndroidEnvironment.UnhandledExceptionRaiser += delegate (object sender, RaiseThrowableEventArgs args)
            {
                // Setting Handled to false leaves the runtime's default handling of the exception
                // in place.
                args.Handled = false;
            };

            base.OnCreate (bundle);

            var g = new CartoonSandboxGame();
            g.Run();
        }

        protected override void OnStart()
        {
            base.OnStart();
            VerticesEngine.vxEngine.Instance.OnStart();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            VerticesEngine.vxEngine.Instance.OnActivityResult(requestCode, resultCode, data);
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnStop()
        {
            VerticesEngine.vxEngine.Instance.OnStop();
            base.OnStop();
        }
    }
}
