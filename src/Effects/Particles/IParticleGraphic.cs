using Microsoft.Xna.Framework;
using Drawing;
using Microsoft.Xna.Framework.Graphics;

namespace Effects.Particles
{
	/// <summary>
	/// Interface for the particle graphic used by an emitter.
	/// </summary>
	public interface IParticleGraphic
	{
		/// <summary>
		/// Draws the particle at x, y with a tint through the primitive batch.
		/// </summary>
		void Draw(PrimitiveBatch batch, float x, float y, Color color);
		/// <summary>
		/// Draws at x, y through the sprite batch, given the frame time.
		/// </summary>
		void Draw(GameTime gameTime, SpriteBatch spriteBatch, float x, float y);

		void Rotate(float angle);
	}
}
