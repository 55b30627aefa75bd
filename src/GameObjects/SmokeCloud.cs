/*
 * Launches a smoke puff from a given position. It picks a random frame, sends the puff drifting
 * 800 units along a slightly jittered heading, grows it from zero scale, fades it in and then out,
 * and hides it when the fade-out ends. Each tween's Ended handler clears its own property, and
 * Update adds a constant spin on top of the base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNATweener;
using FingaNinja;
using Drawing;

namespace GameObjects
{
	public class SmokeCloud : Sprite
	{
		private float _rotationSpeed;

		public SmokeCloud(Texture2D spriteSheet, int width, int height)
			: base(spriteSheet, width, height)
		{
			this.Origin = new Vector2(this.Width/2f, this.Height/2f);

			this.Visible = false;
		}

		public void Activate(Vector2 pos, float angleDegrees)
		{
			this.GotoFrame(Utils.GetRandomRangeInt(0, 2));

			this.X = pos.X;
			this.Y = pos.Y;

			// Jitters the heading by 3 to 7 degrees either way, so a call with 90 ends up between
			// 83 and 87 or between 93 and 97.
			angleDegrees += Utils.GetRandomRangeFloat(3f, 7f) * (Utils.GetRandomBoolean() ? 1 : -1);

			Vector2 endPos = Utils.GetPointOnCircleEdge_Degrees(this.X, this.Y, angleDegrees, 800f);

			this.TweenPosition = new Vector2Tweener(pos, endPos, Utils.GetRandomRangeFloat(7.5f, 11.5f), Linear.EaseNone);
			this.TweenPosition.Ended += () =>
			{
				this.TweenPosition = null;
			};

			this._rotationSpeed = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(0.4f, 0.8f));
			this._rotationSpeed *= Utils.GetRandomBoolean() ? 1 : -1;

			this.Alpha = 0f;
			this.Scale = new Vector2(0f, 0f);

			this.Visible = true;

			var scale = Utils.GetRandomRangeFloat(1f, 2.5f);

			this.TweenScale = new Vector2Tweener(this.Scale, new Vector2(scale, scale), Utils.GetRandomRangeFloat(0.4f, 0.7f), Linear.EaseNone);
			this.TweenScale.Ended += () =>
			{
				this.TweenScale = null;
			};

			this.TweenAlpha = new Tweener(0f, Utils.GetRandomRangeFloat(0.5f, 0.6f), 1.5f, Linear.EaseNone);
			this.TweenAlpha.Ended += () =>
			{
				// The fade-out starts from whatever Alpha holds when the fade-in ends, and Visible
				// only turns false once this second tween has ended.
				this.TweenAlpha = new Tweener(this.Alpha, 0f, 1.4f, Linear.EaseNone);
				this.TweenAlpha.Ended += () =>
				{
					this.TweenAlpha = null;
					this.Visible = false;
				};
			};
		}

		public void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			if (this._rotationSpeed != 0f)
			{
				this.Rotation = Utils.AdjustAngleButKeepWithinBounds_Radians(this.Rotation, this._rotationSpeed);
			}
		}
	}
}
