/*
 * Drives the running game through GameHarness as a player would, one scenario per test. Each test
 * taps buttons or screen points, steps frames until a state is reached, then reads GameScreen's
 * private fields, the stored settings line or the console output. A new harness clears stored data
 * unless keepStorage is set, so a second harness can read back what the first stored. A harness
 * given an installed-activities string lets the rate and share taps start that activity, and the
 * tests expect no message overlay in that case.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Views;
using Drawing;
using FingaNinja;
using GameObjects;
using Managers;
using Overlays;
using Xunit;

namespace FingaNinja.Tests
{
	/// <summary>
	/// What a player does, one test each, through the game as Game1 and GameScreen join it.
	/// </summary>
	public class GameplayTests
	{
		/// <summary>
		/// Each entry names an activity, then the intent action it answers after "="; the browser
		/// entry also carries the https scheme after ":", which the rate link uses. GameHarness
		/// passes the chosen entry on, so that activity counts as installed.
		/// </summary>
		const string Browser = "com.android.browser/.BrowserActivity=android.intent.action.VIEW:https";
		const string Twitter = "com.twitter.android/.ComposerActivity=android.intent.action.SEND";
		const string Facebook = "com.facebook.katana/.ComposerActivity=android.intent.action.SEND";

		/// <summary>
		/// Opens with FileMode.Open, so this throws if the game has not written the settings file
		/// yet. The tests read the first line as six semicolon-separated numbers, with the sound
		/// setting first.
		/// </summary>
		static string StoredLine()
		{
			using var store = IsolatedStorageFile.GetUserStoreForApplication();
			using var reader = new StreamReader(store.OpenFile("FingaNinjaData.txt", FileMode.Open));
			return reader.ReadLine();
		}

		[Fact]
		public void SoundButtonTogglesTheSettingAndANewStartReadsItBack()
		{
			// This harness clears the stored file, so sound starts on and the first stored value
			// turns to 0 after the tap.
			using (var game = new GameHarness())
			{
				Assert.True(Game1.SettingSound);
				game.TapButton("_btnSoundOn");
				Assert.False(Game1.SettingSound);
				Assert.True(game.Field<Sprite>("_btnSoundOff").Visible);
				Assert.Equal("0;0;0;0;0;0", StoredLine());
			}
			// keepStorage leaves the first game's line in place, so this game starts muted and
			// shows only the off button.
			using (var game = new GameHarness(keepStorage: true))
			{
				Assert.False(Game1.SettingSound);
				Assert.False(game.Field<Sprite>("_btnSoundOn").Visible);
				game.TapButton("_btnSoundOff");
				Assert.True(Game1.SettingSound);
				Assert.Equal("1;0;0;0;0;0", StoredLine());
			}
		}

		[Fact]
		public void RateShowsAMessageWithoutAStoreAndOpensTheBrowserWhenOneIsInstalled()
		{
			// The tests see a launch as a printed startActivity line, so the absence of that text
			// means nothing was started.
			using (var game = new GameHarness())
			{
				game.TapButton("_btnRate");
				Assert.True(game.Field<MessageOverlay>("_messageOverlay").Visible);
				Assert.DoesNotContain("startActivity", game.Output.ToString());
			}
			using (var game = new GameHarness(Browser))
			{
				game.TapButton("_btnRate");
				Assert.False(game.Field<MessageOverlay>("_messageOverlay").Visible);
				Assert.Contains("act=android.intent.action.VIEW dat=https://play.google.com/store/apps/details?id=com.fensanex.finganinja",
					game.Output.ToString());
			}
		}

		[Fact]
		public void FirstGameGoesThroughTheHelpAndGetReadyIntoPlay()
		{
			using var game = new GameHarness();
			game.TapButton("_btnPlay");
			Assert.Equal(GameHarness.StateShowHelp, game.State);
			game.RunUntil(() => game.Field<Sprite>("_btnPlayFromHelp").Visible);
			// The extra frames let the help button's scale animation finish, which PlayFirstGame
			// waits for through TweenScale; TapButton itself waits only 20 frames, and only after
			// the tap.
			game.Frames(50);
			game.TapButton("_btnPlayFromHelp");
			Assert.Equal(GameHarness.StateGetReady, game.State);
			game.RunUntil(() => game.State == GameHarness.StatePlaying);
			Ninja ninja = game.Field<Ninja>("_ninja");
			Assert.Equal(ninja.FIGHTING_Y, ninja.Y);
		}

		[Fact]
		public void AStrikeFromTheMatchingQuarterDestroysAnEnemyAndAnUnstruckOneCostsALife()
		{
			using var game = new GameHarness();
			// The first enemy comes from the bottom-left corner (the left foot's quarter), the
			// second from the bottom right, which is left alone.
			game.PlayFirstGame("2*", "3*", "EOL");
			Enemy[] enemies = game.Field<Enemy[]>("_enemies");
			game.RunUntil(() => enemies.Any(e => e.IsActive()));
			Enemy first = enemies.Single(e => e.IsActive());
			Assert.Equal(0, first.GetCurrentSpritePosition().X);
			// Each try takes 8 frames: Tap runs 2 (pressed, then released) and 6 more follow. At
			// most 60 tries, about 480 frames, are spent before the check below.
			for (int i = 0; i < 60 && first.IsActive(); i++)
			{
				// (60, 760) lies near the bottom-left corner of the 480x800 screen, in the quarter
				// the first enemy comes from.
				game.Tap(60, 760);
				game.Frames(6);
			}
			Assert.False(first.IsActive());
			Assert.Equal(1, game.Field<int>("_score"));
			Assert.Equal(3, game.Field<int>("_numLives"));

			// The second enemy is never struck, so it costs a life, yet the score still rises by
			// one when it reaches the ninja.
			game.RunUntil(() => game.Field<int>("_numLives") == 2);
			Assert.Equal(2, game.Field<int>("_score"));
		}

		[Fact]
		public void ALevelsPointsLeadThroughTheLevelUpToTheNextBeltAndPlayResumes()
		{
			using var game = new GameHarness();
			// A single-enemy level is enough to reach the level-up, since the points needed for it
			// are checked elsewhere.
			game.PlayFirstGame("0*", "EOL");
			game.RunUntil(() => game.State == GameHarness.StateLevelUp);
			Ninja ninja = game.Field<Ninja>("_ninja");
			// The bandana index moves from 0 to 1 only across the level-up, and the best-level
			// record follows it.
			Assert.Equal(0, ninja.BandanaColorIdx);
			game.RunUntil(() => game.State == GameHarness.StatePlaying);
			Assert.Equal(1, ninja.BandanaColorIdx);
			Assert.Equal(1, game.Field<int>("_bestBandanaLevel"));
			Assert.Equal("yellow", ninja.GetBandanaColorName());
			// Play resumes on the next level's sequences.
			game.RunUntil(() => game.Field<int>("_currSequenceCharIdx") > 0);
		}

		[Fact]
		public void ATapAboveTheButtonsPausesAndATapResumesTheSameState()
		{
			using var game = new GameHarness();
			game.PlayFirstGame("0*", "EOL");
			// The same point both pauses and resumes play, so a tap there toggles between the
			// playing and paused states.
			game.Tap(240, 200);
			Assert.Equal(GameHarness.StatePaused, game.State);
			Assert.True(game.Field<MessageOverlay>("_messageOverlay").Visible);
			// The board stands still while paused.
			Enemy enemy = game.Field<Enemy[]>("_enemies").Single(e => e.IsActive());
			var position = enemy.GetCurrentSpritePosition();
			game.Frames(30);
			Assert.Equal(GameHarness.StatePaused, game.State);
			Assert.Equal(position, enemy.GetCurrentSpritePosition());
			game.Tap(240, 200);
			Assert.Equal(GameHarness.StatePlaying, game.State);
			Assert.False(game.Field<MessageOverlay>("_messageOverlay").Visible);
		}

		[Fact]
		public void TheThirdHitEndsTheGameStoresTheStatsAndTheTitleShowsThem()
		{
			using var game = new GameHarness();
			game.PlayFirstGame("0*", "EOL");
			// Passing the level-up first means the stored stats describe a game that reached the
			// second belt.
			game.RunUntil(() => game.State == GameHarness.StateLevelUp);
			game.RunUntil(() => game.State == GameHarness.StatePlaying);
			game.LoseGame();

			// Two hits score before the third ends the game.
			Assert.Equal(2, game.Field<int>("_score"));
			string[] stored = StoredLine().Split(';');
			Assert.Equal(new[] { "1", "1", "2", "2", "1" }, stored.Take(5));
			// The sixth value depends on how long the run took, so only its range is checked.
			Assert.InRange(int.Parse(stored[5]), 8, 30);

			game.TapButton("_btnResultClose");
			Assert.Equal(GameHarness.StateTitle, game.State);
			Assert.Equal("2", game.Field<Components.TextSprite>("_txtBestScore").Text);
			Assert.Equal("1", game.Field<Components.TextSprite>("_txtStat").Text);
			Assert.Equal(2, game.Field<Sprite>("_titlePillarUnlocksLeft").CurrentFrame);
		}

		[Fact]
		public void ResultsCloseToTheTitleOrPlayANewGameWithoutHelp()
		{
			using var game = new GameHarness();
			game.PlayFirstGame();
			game.LoseGame();
			// Unlike Play on the title, this path skips the help screen and goes straight to get
			// ready.
			game.TapButton("_btnResultPlay");
			Assert.Equal(GameHarness.StateGetReady, game.State);
			Assert.Equal(0, game.Field<int>("_score"));
			Assert.Equal(3, game.Field<int>("_numLives"));
			game.RunUntil(() => game.State == GameHarness.StatePlaying);

			// A second loss shows the results buttons still respond after a replay.
			game.LoseGame();
			game.TapButton("_btnResultClose");
			Assert.Equal(GameHarness.StateTitle, game.State);
		}

		[Fact]
		public void FacebookShowsAMessageWithoutTheAppAndSharesBeltAndScoreWithIt()
		{
			using (var game = new GameHarness())
			{
				// Without the app installed, the share tap falls back to the message overlay.
				game.PlayFirstGame();
				game.LoseGame();
				game.TapButton("_btnResultFacebook");
				Assert.True(game.Field<MessageOverlay>("_messageOverlay").Visible);
			}
			using (var game = new GameHarness(Facebook))
			{
				game.PlayFirstGame();
				game.LoseGame();
				game.TapButton("_btnResultFacebook");
				Assert.False(game.Field<MessageOverlay>("_messageOverlay").Visible);
				// The whole printed share line is compared, so any change to the belt name or
				// score wording fails this test.
				Assert.Contains("Facebook share: name=WHITE belt achieved, link=http://www.fensanex.com/finga-ninja, " +
					"description=I scored 2 points and reached the white YIN-YANG belt.", game.Output.ToString());
			}
		}

		[Fact]
		public void TweetShowsAMessageWithoutTheAppAndSendsTextAndAPngWithIt()
		{
			using (var game = new GameHarness())
			{
				game.PlayFirstGame();
				game.LoseGame();
				game.TapButton("_btnResultTwitter");
				Assert.True(game.Field<MessageOverlay>("_messageOverlay").Visible);
			}
			using (var game = new GameHarness(Twitter))
			{
				game.PlayFirstGame();
				game.LoseGame();
				game.TapButton("_btnResultTwitter");
				string output = game.Output.ToString();
				Assert.Contains("act=android.intent.action.SEND typ=image/jpeg", output);
				Assert.Contains("android.intent.extra.TEXT=I scored 2 points and achieved the YIN-YANG belt playing #FingaNinja", output);
				Assert.Contains("cmp=com.twitter.android/com.twitter.android.ComposerActivity", output);
				// The image path is taken from the STREAM extra. The file's first four bytes must
				// be the PNG signature, which shows a real image was written to disk.
				string png = Regex.Match(output, "android.intent.extra.STREAM=file://(\\S+\\.png)").Groups[1].Value;
				byte[] header = File.ReadAllBytes(png).Take(4).ToArray();
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, header);
			}
		}

		[Fact]
		public void TheBannerAdIsRequestedWhenTheResultsShowAndHiddenWhenTheyClose()
		{
			using var game = new GameHarness();
			game.PlayFirstGame();
			// The ad request is only printed once the results show. The banner layout is read
			// through GameScreen's private BannerAdLayout property.
			Assert.DoesNotContain("AdView.LoadAd", game.Output.ToString());
			game.LoseGame();
			Assert.Contains("AdView.LoadAd: ad unit YOUR_ADMOB_AD_UNIT_ID", game.Output.ToString());
			Assert.Equal(ViewStates.Visible, game.Property<View>("BannerAdLayout").Visibility);
			game.TapButton("_btnResultClose");
			Assert.Equal(ViewStates.Invisible, game.Property<View>("BannerAdLayout").Visibility);
		}
	}
}
