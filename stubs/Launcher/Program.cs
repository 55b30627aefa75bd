// Stand-in for the Android host's launch of the app: it finds the [Activity(MainLauncher = true)]
// class, creates the activity and calls OnCreate, then OnResume, as Android does. On the desktop
// Game.Run() blocks inside OnCreate, so OnResume comes when the window closes. As Android's game
// view does with the finger, MouseTouch hands the mouse's left button to the touch panel; MonoGame
// DesktopGL has no touch screen of its own.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

Type launcher = typeof(FingaNinja.Game1).Assembly.GetTypes()
	.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
// The game is created inside OnCreate; the touch feed joins it as soon as it has its graphics, before it runs.
PropertyInfo instance = typeof(Game).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic);
new Thread(() =>
{
	Game game;
	while ((game = (Game)instance.GetValue(null))?.Services.GetService(typeof(IGraphicsDeviceService)) == null) Thread.Yield();
	game.Components.Add(new MouseTouch(game));
}) { IsBackground = true }.Start();
Activity activity = (Activity)Activator.CreateInstance(launcher);
const BindingFlags Lifecycle = BindingFlags.Instance | BindingFlags.NonPublic;
launcher.GetMethod("OnCreate", Lifecycle).Invoke(activity, new object[] { new Bundle() });
launcher.GetMethod("OnResume", Lifecycle).Invoke(activity, null);

/// <summary>
/// Each frame, turns the left mouse button into one finger: pressed, moved while held, released.
/// </summary>
class MouseTouch : GameComponent
{
	static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
		new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
	int _id;
	bool _down;

	public MouseTouch(Game game) : base(game) { }

	public override void Update(GameTime gameTime)
	{
		MouseState mouse = Mouse.GetState();
		bool down = mouse.LeftButton == ButtonState.Pressed;
		if (down || _down)
		{
			if (down && !_down) _id++;
			TouchLocationState state = !_down ? TouchLocationState.Pressed : down ? TouchLocationState.Moved : TouchLocationState.Released;
			AddEvent.Invoke(null, new object[] { _id, state, new Vector2(mouse.X, mouse.Y) });
		}
		_down = down;
	}
}
