/*
 * Shows a splat at a given spot with a random rotation and the given scale, alpha and color, then
 * tweens alpha down to zero and hides the splat when that tween ends. IsActive reports only
 * visibility, so a hidden splat counts as free for reuse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNATweener;
using FingaNinja;
using Drawing;

namespace GameObjects
{
	public class Splat : Sprite
	{
		public Color Color { get; set; }

		public Splat(Texture2D spriteSheet, int width, int height)
			: base(spriteSheet, width, height)
		{
		}

		public void Activate(float x, float y, float scale, float alpha, Color color)
		{
			this.X = x;
			this.Y = y;
			this.Rotation = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(0f, 360f));
			this.Scale = new Vector2(scale, scale);
			this.Alpha = alpha;
			this.Color = color;

			this.Visible = true;

			this.TweenAlpha = new Tweener(this.Alpha, 0f, Utils.GetRandomRangeFloat(1.8f, 2.0f), Linear.EaseNone);
			this.TweenAlpha.Ended += () =>
			{
				this.TweenAlpha = null;
				this.Deactivate();
			};
		}

		public void Deactivate()
		{
			this.Visible = false;
		}

		public bool IsActive()
		{
			return this.Visible;
		}
	}
}
