using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNATweener;

namespace Drawing
{
	/// <summary>
	/// Contains basic sprite properties such as position, width, height, scale, rotation, etc
	/// </summary>
	public class DisplayObject
	{
		public float X;
		public float Y;
		public int Width;
		public int Height;
		public float Alpha;
		public float Rotation;
		public Vector2 Origin;
		public Vector2 Scale;
		public bool Visible;
		public Vector2Tweener TweenPosition { get; set; }
		public Vector2Tweener TweenScale { get; set; }
		public Tweener TweenAlpha { get; set; }
		public Tweener TweenRotation { get; set; }
		public Tweener TweenGeneric { get; set; }

		/// <summary>
		/// Returns the horizontal center of this object
		/// </summary>
		public int CenterX
		{
			get
			{
				return this.Width / 2;
			}
		}
		/// <summary>
		/// Returns the vertical center of this object
		/// </summary>
		public int CenterY
		{
			get
			{
				return this.Height / 2;
			}
		}

		public void Update(GameTime gameTime)
		{
			// update the base display object
			this.UpdateTweens(gameTime);
		}

		public void UpdateTweens(GameTime gameTime)
		{
			// update sprite positions, scale, alpha and rotation tweening accordingly
			if (this.TweenPosition != null)
			{
				// The property is set from the tween's current value before stepping it, so what
				// is shown lags the tween by one update.
				this.X = this.TweenPosition.Position.X;
				this.Y = this.TweenPosition.Position.Y;

				this.TweenPosition.Update(gameTime);
			}

			if (this.TweenScale != null)
			{
				this.Scale = this.TweenScale.Position;

				this.TweenScale.Update(gameTime);
			}

			if (this.TweenAlpha != null)
			{
				this.Alpha = this.TweenAlpha.Position;

				this.TweenAlpha.Update(gameTime);
			}

			if (this.TweenRotation != null)
			{
				this.Rotation = this.TweenRotation.Position;

				this.TweenRotation.Update(gameTime);
			}

			if (this.TweenGeneric != null)
			{
				// The generic tween only advances; nothing reads its value here, so the owner
				// reacts through its events.
				this.TweenGeneric.Update(gameTime);
			}
		}

		// pauses all tweening on the sprite, a good idea to call this when the app is exiting
		public void PauseAllTweens()
		{
			if (this.TweenPosition != null)
				this.TweenPosition.Pause();

			if (this.TweenScale != null)
				this.TweenScale.Pause();

			if (this.TweenAlpha != null)
				this.TweenAlpha.Pause();

			if (this.TweenRotation != null)
				this.TweenRotation.Pause();

			if (this.TweenGeneric != null)
				this.TweenGeneric.Pause();
		}

		// resumes all tweening on the sprite
		public void ResumeAllTweens()
		{
			if (this.TweenPosition != null)
				this.TweenPosition.Play();
			if (this.TweenScale != null)
				this.TweenScale.Play();
			if (this.TweenAlpha != null)
				this.TweenAlpha.Play();
			if (this.TweenRotation != null)
				this.TweenRotation.Play();
			if (this.TweenGeneric != null)
				this.TweenGeneric.Play();
		}

		// removes all tweening from the sprite
		public void KillAllTweens()
		{
			// Pausing before clearing stops the tweens even where something else still holds a
			// reference to them.
			this.PauseAllTweens();

			this.TweenPosition = null;
			this.TweenScale = null;
			this.TweenAlpha = null;
			this.TweenRotation = null;
			this.TweenGeneric = null;
		}
	}
}
