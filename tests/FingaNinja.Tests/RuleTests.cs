using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Managers;
using Microsoft.Xna.Framework;
using XNATweener;
using Xunit;

namespace FingaNinja.Tests
{
	/// <summary>
	/// The rules the game rests on: the storage line, level sequences and their points, difficulty
	/// scaling, the Utils arithmetic the game uses and tween timing.
	/// </summary>
	public class RuleTests
	{
		static readonly GameTime Tenth = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1));

		[Fact]
		public void StorageStartsFromDefaultsAndRewritesTheWholeLine()
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				using (var writer = new StreamWriter(store.OpenFile("FingaNinjaData.txt", FileMode.Create))) writer.WriteLine();
			}
			var storage = new StorageManager();
			storage.LoadAllDataFromLocalStorage();
			// An empty line keeps the defaults: sound on, everything else 0.
			Assert.Equal(1, storage.GetStorageItem(StorageManager.STORAGE_SOUND));
			Assert.Equal(0, storage.GetStorageItem(StorageManager.STORAGE_TOTAL_GAME_TIME));

			storage.SetStorageItem(StorageManager.STORAGE_BEST_SCORE, 42);
			storage.SetStorageItem(StorageManager.STORAGE_TOTAL_GAME_TIME, 7);
			var reloaded = new StorageManager();
			reloaded.LoadAllDataFromLocalStorage();
			Assert.Equal(42, reloaded.GetStorageItem(StorageManager.STORAGE_BEST_SCORE));
			Assert.Equal(7, reloaded.GetStorageItem(StorageManager.STORAGE_TOTAL_GAME_TIME));
			Assert.Equal(1, reloaded.GetStorageItem(StorageManager.STORAGE_SOUND));
		}

		[Fact]
		public void EachLevelsSequencesCoverItsPointsAndEndTheLevel()
		{
			using var game = new GameHarness();
			int[] levelPoints = game.Field<int[]>("LEVEL_UP_POINTS");
			for (int run = 0; run < 20; run++)
			{
				game.Call<object>("GenerateSequences");
				string[][] sequences = game.Field<string[][]>("_sequences");
				Assert.Equal(levelPoints.Length + 1, sequences.Length);
				Assert.Equal(new[] { "EOG" }, sequences[levelPoints.Length]);
				for (int level = 0; level < levelPoints.Length; level++)
				{
					string[] levelSequences = sequences[level];
					Assert.Equal("EOL", levelSequences.Last());
					int[] points = levelSequences.SkipLast(1).Select(s => game.Call<int>("GetNumPointsInSequence", s)).ToArray();
					// The last pick may overshoot, but never by a whole sequence.
					Assert.InRange(points.Sum(), levelPoints[level], levelPoints[level] + 29);
					Assert.InRange(points.Sum() - points.Last(), 0, levelPoints[level] - 1);
					if (level == 0) Assert.All(points, p => Assert.Equal(10, p));
					Assert.All(levelSequences.SkipLast(1), s => Assert.Matches("^[0-3|]*\\*$", s));
					// No table hands out the same sequence twice in a row.
					for (int i = 1; i < levelSequences.Length - 1; i++) Assert.NotEqual(levelSequences[i - 1], levelSequences[i]);
				}
			}
			Assert.Equal(10, game.Call<int>("GetNumPointsInSequence", "000111|3210*"));
			Assert.Equal(20, game.Call<int>("GetNumPointsInSequence", "000111|222333|01012323*"));
			Assert.Equal(30, game.Call<int>("GetNumPointsInSequence", "2310013222001133|22333232323230*"));
		}

		[Fact]
		public void DifficultyScalesWithTheScoreAndStopsAtItsLimit()
		{
			// The short pause, 500 ms at score 0, shrinks to 400 at score 250 and stays there.
			Assert.Equal(500, Utils.GetScaledValueInt(0, 0, 250, 500, 400));
			Assert.Equal(450, Utils.GetScaledValueInt(125, 0, 250, 500, 400));
			Assert.Equal(400, Utils.GetScaledValueInt(1000, 0, 250, 500, 400));
			// Enemy flight time runs from 1.6 s down to 0.9 s.
			Assert.Equal(1.25f, Utils.GetScaledValueFloat(125, 0, 250, 1.6f, 0.9f), 4);
			Assert.Equal(0.9f, Utils.GetScaledValueFloat(300, 0, 250, 1.6f, 0.9f), 4);
		}

		[Fact]
		public void UtilsArithmeticKeepsLayoutAndHitsRight()
		{
			Vector2 scale = Game1.DeviceScale;
			try
			{
				Game1.DeviceScale = new Vector2(1, 1.5f);
				// 100 px from the bottom whatever the vertical scale: the gap times scale Y is
				// the offset times scale X.
				Assert.Equal((960 - 100) + (100 * 1.5f - 100) / 1.5f, Utils.GetYRelativeToBottomOfScreen(100), 3);
				Assert.Equal(100 / 1.5f, Utils.GetCorrectlyScaledHeight(100), 3);
				Assert.Equal(new Rectangle(10, 30, 20, 20), Utils.GetScaledRectangle(new Rectangle(10, 20, 20, 20), false));
				Assert.Equal(new Rectangle(10, 30, 20, 30), Utils.GetScaledRectangle(new Rectangle(10, 20, 20, 20), true));
			}
			finally
			{
				Game1.DeviceScale = scale;
			}
			// Touching edges count as hits, and a point on the edge is inside.
			Assert.True(Utils.CheckForCollision(0, 0, 10, 10, 10, 10, 20, 20));
			Assert.False(Utils.CheckForCollision(0, 0, 10, 10, 11, 0, 20, 10));
			Assert.True(Utils.IsPointInRectangle(new Point(10, 10), new Rectangle(0, 0, 10, 10)));
			Assert.False(Utils.IsPointInRectangle(new Point(11, 5), new Rectangle(0, 0, 10, 10)));
			Assert.Equal(350f, Utils.AdjustAngleButKeepWithinBounds_Degrees(10, -20));
			Assert.Equal(10f, Utils.AdjustAngleButKeepWithinBounds_Degrees(350, 20));
			var picks = Enumerable.Range(0, 500).Select(_ => Utils.GetRandomRangeInt(0, 3)).ToHashSet();
			Assert.Equal(new[] { 0, 1, 2, 3 }, picks.OrderBy(p => p));
			// Curves that end where they start: a point stays one point, a loop is still traced.
			Assert.All(Utils.bezier(5, 5, 5, 5, 5, 5, 5, 5), p => Assert.Equal(new Vector2(5, 5), p));
			var loop = Utils.bezier(0, 0, 100, 0, 100, 100, 0, 0);
			Assert.True(loop.Count > 3);
			Assert.Equal(Vector2.Zero, loop.Last());
			Assert.InRange(loop.Max(p => p.X), 70f, 75f);
		}

		[Fact]
		public void TweensEaseToTheirEndAndEndOnceUnlessRestartedOrReversed()
		{
			var tween = new Tweener(0, 10, 1, Linear.EaseNone);
			int ended = 0;
			tween.Ended += () => ended++;
			for (int i = 0; i < 5; i++) tween.Update(Tenth);
			Assert.Equal(5, tween.Position, 3);
			tween.Pause();
			tween.Update(Tenth);
			Assert.Equal(5, tween.Position, 3);
			tween.Play();
			for (int i = 0; i < 8; i++) tween.Update(Tenth);
			Assert.Equal(10, tween.Position);
			Assert.Equal(1, ended);
			Assert.False(tween.Playing);

			var loop = new Tweener(0, 4, 0.4f, Linear.EaseNone);
			loop.Ended += loop.Restart;
			for (int i = 0; i < 6; i++) loop.Update(Tenth);
			Assert.True(loop.Playing);
			Assert.Equal(2, loop.Position, 3);

			var bounce = new Vector2Tweener(Vector2.Zero, new Vector2(4, 8), 0.4f, Quadratic.EaseIn);
			bounce.Ended += bounce.Reverse;
			for (int i = 0; i < 4; i++) bounce.Update(Tenth);
			Assert.Equal(new Vector2(4, 8), bounce.Position);
			bounce.Update(Tenth);
			// On the way back, from (4, 8) toward zero, eased per axis.
			Assert.Equal(4 - 4 * 0.0625f, bounce.Position.X, 3);
			Assert.Equal(8 - 8 * 0.0625f, bounce.Position.Y, 3);
			Assert.True(bounce.Playing);
		}

		[Fact]
		public void KnivesTurnOverTheirFlightAndPulsesKeepTheirArguments()
		{
			using var game = new GameHarness();
			var frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 64.0));
			// The pool's first knife, as TriggerEnemy throws it from corner 0 with a 1 s flight.
			var knife = game.Field<GameObjects.Enemy[]>("_enemies")[0];
			knife.Activate(GameObjects.Enemy.ENEMY_TYPE_KNIFE, 0, 0, new Vector2(240, 400), 0, 1f);
			float start = knife.GetCurrentSprite().Rotation;
			for (int i = 0; i < 20; i++) knife.Update(frame);
			Assert.InRange(knife.GetCurrentSprite().Rotation, start + 0.1f, start + MathHelper.Pi - 0.1f);
			for (int i = 0; i < 30; i++) knife.Update(frame);
			Assert.Equal(start + MathHelper.Pi, knife.GetCurrentSprite().Rotation, 4);

			var sprite = new Drawing.Sprite(Game1.GetTexture("game-enemy-knife"), 100, 100) { Scale = new Vector2(0.5f, 0.5f) };
			sprite.Pulse(2f, 0.5f, 0.25f);
			for (int i = 0; i < 32; i++) sprite.Update(frame);
			Assert.InRange(sprite.Scale.X, 0.95f, 1f);
			for (int i = 0; i < 16; i++) sprite.Update(frame);
			Assert.Equal(new Vector2(0.5f, 0.5f), sprite.Scale);
			// The second pulse starts from the same scale, so nothing drifts.
			for (int i = 0; i < 48; i++) sprite.Update(frame);
			Assert.Equal(new Vector2(0.5f, 0.5f), sprite.Scale);
		}
	}
}
