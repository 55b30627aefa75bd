/*
 * Android launcher activity that hosts the game: it builds the game, shows the View the game
 * registers as a service, starts it, and on each resume hides the system bars.
 */
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace FingaNinja
{
	[Activity(Label = "Finga Ninja",
		Theme = "@style/Theme.Splash",
		MainLauncher = true,
		Icon = "@drawable/icon")]
	public class MainActivity : Microsoft.Xna.Framework.AndroidGameActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			
			base.OnCreate (bundle);
			Game1 g = new Game1 ();
			// The game's drawing surface comes from its service container under the View type, so
			// it must be registered before this line.
			SetContentView ((View)g.Services.GetService (typeof(View)));
			g.Run ();
			// Blocks the calling thread for 3000 ms after Run returns.
			Thread.Sleep (3000);

		}
		protected override void OnResume ()
		{
			base.OnResume ();
			// The flags are cast because this property is typed as StatusBarVisibility.
			Window.DecorView.SystemUiVisibility=(StatusBarVisibility)(SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.ImmersiveSticky);


		}
			
		public override void OnConfigurationChanged (Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged (newConfig);

		}

	}
}
