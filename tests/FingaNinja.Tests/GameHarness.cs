using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using FingaNinja;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Screens;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FingaNinja.Tests
{
	/// <summary>
	/// Starts the game as MainActivity does (an activity through AndroidGameActivity.OnCreate, then
	/// new Game1()), steps it with RunOneFrame and touches through TouchPanel's own event entry,
	/// as Android's view does. Storage and shared pictures go to a fresh folder per harness.
	/// </summary>
	public sealed class GameHarness : IDisposable
	{
		public const int StateShowHelp = 1, StateGetReady = 2, StatePlaying = 3, StateLevelUp = 4,
			StatePaused = 5, StateDying = 6, StateGameOver = 7, StateTitle = 8;

		static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
			new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
		static int _touchId;
		/// <summary>
		/// Every game stays referenced and undisposed: disposing or collecting one shuts down
		/// MonoGame's OpenAL and clears the touch panel's window for the whole process.
		/// </summary>
		static readonly System.Collections.Generic.List<Game1> Started = new();

		public static readonly string Home = Path.Combine(Path.GetTempPath(), "finganinja-tests-" + Environment.ProcessId);

		[ModuleInitializer]
		internal static void IsolateStorage()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "data"));
			Environment.SetEnvironmentVariable("ANDROID_EXTERNAL_STORAGE", Path.Combine(Home, "storage"));
		}

		public Game1 Game { get; }
		public GameScreen Screen => Game.GameScreen;
		public StringWriter Output { get; } = new StringWriter();

		public GameHarness(string installedActivities = null, bool keepStorage = false)
		{
			Environment.SetEnvironmentVariable("ANDROID_INSTALLED_ACTIVITIES", installedActivities);
			if (!keepStorage)
			{
				using var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();
				if (store.FileExists("FingaNinjaData.txt")) store.DeleteFile("FingaNinjaData.txt");
			}
			Console.SetOut(Output);
			new TestActivity().Create();
			Game = new Game1();
			Started.Add(Game);
			Game.RunOneFrame();
		}

		public int State => Screen.GetState();

		public T Field<T>(string name) => (T)typeof(GameScreen).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Screen);

		public T Property<T>(string name) => (T)typeof(GameScreen).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Screen);

		public void SetField(string name, object value) =>
			typeof(GameScreen).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Screen, value);

		public T Call<T>(string name, params object[] args) =>
			(T)typeof(GameScreen).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, args);

		public void Frames(int count)
		{
			for (int i = 0; i < count; i++) Game.RunOneFrame();
		}

		/// <summary>
		/// Steps until the condition holds, failing after the given number of game seconds.
		/// </summary>
		public void RunUntil(Func<bool> condition, double seconds = 15)
		{
			for (int i = 0; i < seconds * 30 && !condition(); i++) Game.RunOneFrame();
			Assert.True(condition(), "condition not reached in " + seconds + " s");
		}

		/// <summary>
		/// A tap at a point in screen pixels: pressed for one frame, released the next.
		/// </summary>
		public void Tap(float x, float y)
		{
			int id = ++_touchId;
			AddEvent.Invoke(null, new object[] { id, TouchLocationState.Pressed, new Vector2(x, y) });
			Game.RunOneFrame();
			AddEvent.Invoke(null, new object[] { id, TouchLocationState.Released, new Vector2(x, y) });
			Game.RunOneFrame();
		}

		/// <summary>
		/// Taps the centre of a screen button and waits out its press animation.
		/// </summary>
		public void TapButton(string field)
		{
			Drawing.Sprite button = Field<Drawing.Sprite>(field);
			Tap((button.CollisionRectX1 + button.CollisionRectX2) / 2 * Game1.DeviceScale.X,
				(button.CollisionRectY1 + button.CollisionRectY2) / 2 * Game1.DeviceScale.Y);
			Frames(20);
		}

		/// <summary>
		/// A first game from the title: Play, the help, play from help, get ready, playing. Given
		/// sequences replace the first level's, which the game otherwise draws at random.
		/// </summary>
		public void PlayFirstGame(params string[] firstLevelSequences)
		{
			TapButton("_btnPlay");
			RunUntil(() => Field<Drawing.Sprite>("_btnPlayFromHelp").Visible && Field<Drawing.Sprite>("_btnPlayFromHelp").TweenScale == null);
			TapButton("_btnPlayFromHelp");
			if (firstLevelSequences.Length > 0) Field<string[][]>("_sequences")[0] = firstLevelSequences;
			RunUntil(() => State == StatePlaying);
		}

		/// <summary>
		/// Lets enemies reach the ninja until the third hit, then waits for the results' buttons.
		/// </summary>
		public void LoseGame()
		{
			RunUntil(() => State == StateGameOver && Field<Drawing.Sprite>("_btnResultClose").Visible, 30);
		}

		public void Dispose()
		{
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}

		class TestActivity : Microsoft.Xna.Framework.AndroidGameActivity
		{
			public void Create() => OnCreate(new Android.OS.Bundle());
		}
	}
}
