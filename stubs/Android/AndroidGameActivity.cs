// Stand-in for MonoGame's Android-only AndroidGameActivity and its static Game.Activity: OnCreate
// makes this activity the one the game reads, as MonoGame's does.
using Android.App;
using Android.OS;

namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Game.Activity = this;
		}
	}

	public static class AndroidGameExtensions
	{
		static Activity _activity;

		extension(Game)
		{
			public static Activity Activity
			{
				get => _activity;
				set => _activity = value;
			}
		}
	}
}
