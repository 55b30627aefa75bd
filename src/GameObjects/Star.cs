/*
 * Moves a star in a straight line by a fixed Velocity step on each update, turning it by a fixed
 * amount, until it leaves the screen. StartPosition and Velocity must be set before Activate,
 * which copies them into the position and step fields, so later changes to them take effect only
 * on the next activation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNATweener;
using FingaNinja;
using Drawing;

namespace GameObjects
{
	public class Star : Sprite
	{
		private float _dx;
		private float _dy;
		private float _rotationSpeed;
		private float _rotationNew;

		public Vector2 StartPosition { get; set; }
		public Vector2 Velocity { get; set; }
		public Color Color { get; set; }

		public Star(Texture2D spriteSheet, int width, int height)
			: base(spriteSheet, width, height)
		{
		}

		public void Activate(float rotationSpeed, Color color)
		{
			this._rotationSpeed = rotationSpeed;
			this.Color = color;

			this.X = this.StartPosition.X;
			this.Y = this.StartPosition.Y;
			this._dx = this.Velocity.X;
			this._dy = this.Velocity.Y;

			this.Visible = true;
		}

		public void Deactivate()
		{
			this.Visible = false;
		}

		public bool IsActive()
		{
			return this.Visible;
		}

		public void Update(GameTime gameTime)
		{
			if (!this.Visible)
				return;

			// update sprite
			base.Update(gameTime);

			// The on-screen test runs before the move, so the star is deactivated one update after
			// it crosses the edge.
			if (!Utils.IsPositionOnScreen(this.X, this.Y))
				this.Deactivate();
			else
			{
				this.X += this._dx;
				this.Y += this._dy;
			}

			if (this._rotationSpeed != 0f)
			{
				this._rotationNew = this.Rotation + this._rotationSpeed;

				// Wraps in the direction of spin, so 359 plus 2 gives 1; a step larger than 360 is
				// reduced only once.
				if (this._rotationSpeed > 0f && this._rotationNew > 360f)
					this._rotationNew -= 360f;
				else if (this._rotationSpeed < 0f && this._rotationNew < 0f)
					this._rotationNew += 360f;
					
				this.Rotation = this._rotationNew;
			}
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			if (!this.Visible)
				return;

			DrawBlended(gameTime, spriteBatch, this.Color);
		}
	}
}
