/*
 * Starts one game and checks it opens on the title, with a 480x800 display, density 1.5 and a Y
 * scale of 800/960.
 */
using FingaNinja;
using Xunit;

namespace FingaNinja.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheTitleWithDeviceConstantsFromTheDisplay()
		{
			using var game = new GameHarness();
			Assert.Equal(GameHarness.StateTitle, game.State);
			Assert.Equal(480, Game1.DEVICE_WIDTH);
			Assert.Equal(800, Game1.DEVICE_HEIGHT);
			Assert.Equal(1.5f, Game1.DEVICE_DENSITY);
			Assert.Equal(0.75f, Game1.DeviceScale.X, 3);
			Assert.Equal(800f / 960f, Game1.DeviceScale.Y, 3);
		}
	}
}
