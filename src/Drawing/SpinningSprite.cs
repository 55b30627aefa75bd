using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using FingaNinja;
using Drawing;
using XNATweener;

namespace Drawing
{
	/// <summary>
	/// Generic sprite class that extends the Sprite class. This one spins the sprite
	/// by animating its X-scale back and forth.
	/// </summary>
	public class SpinningSprite : Sprite
	{
		/// <summary>
		/// Each Update moves the spin value by 0.1, so a full swing from 1 to -1 takes about 20
		/// frames.
		/// </summary>
		private float _spinSpeed					= 0.1f;
		private float scaleXSpin					= 1f;

		public SpinningSprite(Texture2D spriteSheet, int width, int height) : this(spriteSheet, width, height, -1)
		{
			
		}

		public SpinningSprite(Texture2D spriteSheet, int width, int height, int spriteRow) : base(spriteSheet, width, height, spriteRow)
		{		
			// since we're spinning, this needs to be significantly larger
			SetCollisionRect(Utils.GetRectangleInt(CenterX - (width * 0.75f), CenterY - (height * 0.75f), width * 1.5f, height * 1.5f));
		}

		public void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// Scale.X uses the absolute value of this, so the sprite narrows to zero and widens
			// again, looking like a turn.
			scaleXSpin								= MathHelper.Clamp(scaleXSpin - _spinSpeed, -1, 1);

			if (scaleXSpin < 0) {
				Scale.X								= scaleXSpin * -1;
			}
			else {
				Scale.X								= scaleXSpin;
			}

			// make sure we can only scale between 1 and -1
			if (scaleXSpin <= -1 || scaleXSpin >= 1) {
				_spinSpeed							*= -1;
			}
		}
	}
}
