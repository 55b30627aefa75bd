/*
 * Builds a ParticleLayer on the game's PrimitiveBatch with a red triangle emitter on the left and
 * a green square emitter on the right. It renders one frame off-screen, reads the pixels back,
 * then steps the layer until both emitters go inactive.
 */
using System;
using System.Linq;
using Effects.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace FingaNinja.Tests
{
	public class ParticleLayerTests
	{
		[Fact]
		public void EmittersOfBothShapesDrawThroughThePrimitiveBatchAndGoInactiveWhenFaded()
		{
			using var game = new GameHarness();
			GraphicsDevice device = game.Game.GraphicsDevice;
			var layer = new ParticleLayer(game.Screen.PrimitiveBatch);
			Emitter triangles = layer.CreateAndStartEmitter(120, 400, 40, 1, 3, 0, 360, 5, 25, 0, 500, 0, new[] { Color.Red }, Emitter.PARTICLE_TYPE_TRIANGLE, false, true);
			Emitter squares = layer.CreateAndStartEmitter(360, 400, 40, 1, 3, 0, 360, 5, 25, 0, 500, 0, new[] { Color.Lime }, Emitter.PARTICLE_TYPE_SQUARE, false, false);
			var frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(33));
			layer.Update(frame);

			using var target = new RenderTarget2D(device, 480, 800);
			device.SetRenderTarget(target);
			device.Clear(Color.Black);
			layer.Draw(frame);
			device.SetRenderTarget(null);
			var pixels = new Color[480 * 800];
			target.GetData(pixels);
			// Each emitter draws in its own colour around its own point.
			Assert.Contains(pixels.Select((c, i) => (c, x: i % 480)), p => p.c.R > 100 && p.c.G < 50 && p.x < 240);
			Assert.Contains(pixels.Select((c, i) => (c, x: i % 480)), p => p.c.G > 100 && p.c.R < 50 && p.x >= 240);

			Assert.Equal(2, layer._numActiveEmitters);
			// Thirty more 33 ms updates add about 1 s of game time.
			for (int i = 0; i < 30; i++) layer.Update(frame);
			Assert.True(triangles.IsInactive());
			Assert.True(squares.IsInactive());
			Assert.Equal(0, layer._numActiveEmitters);
		}
	}
}
