// Stand-in for the Android host's launch of the app: it finds the [Activity(MainLauncher = true)]
// class, creates the activity and calls OnCreate, then OnResume, as Android does, and turns the
// mouse into the touch screen as soon as the game's window exists (MonoGame keeps that setting on
// the window). On the desktop Game.Run() blocks inside OnCreate, so OnResume comes when the window
// closes.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using Microsoft.Xna.Framework.Input.Touch;

Type launcher = typeof(FingaNinja.Game1).Assembly.GetTypes()
	.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
FieldInfo touchWindow = typeof(TouchPanel).GetField("PrimaryWindow", BindingFlags.Static | BindingFlags.NonPublic);
new Thread(() =>
{
	while (touchWindow.GetValue(null) == null) Thread.Sleep(10);
	TouchPanel.EnableMouseTouchPoint = true;
}) { IsBackground = true }.Start();
Activity activity = (Activity)Activator.CreateInstance(launcher);
const BindingFlags Lifecycle = BindingFlags.Instance | BindingFlags.NonPublic;
launcher.GetMethod("OnCreate", Lifecycle).Invoke(activity, new object[] { new Bundle() });
launcher.GetMethod("OnResume", Lifecycle).Invoke(activity, null);
