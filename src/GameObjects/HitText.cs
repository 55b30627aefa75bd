/*
 * Shows a short-lived hit label. Activate places it, picks the frame for one of the four hit text
 * constants, records a tint and shows it, then fades alpha from 1 to 0 over 0.7 and hides it when
 * the fade ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input.Touch;

using XNATweener;
using Drawing;

namespace GameObjects
{
    public class HitText : Sprite
    {
        /// <summary>
        /// Frame indexes on the sprite sheet, passed to GotoFrame.
        /// </summary>
        public const int HIT_TEXT_BLOCK = 0;
        public const int HIT_TEXT_BOOM = 1;
        public const int HIT_TEXT_SPLAT = 2;
        public const int HIT_TEXT_OUCH = 3;

        public Color Color { get; set; }

        public HitText(Texture2D spriteSheet, int width, int height) : base(spriteSheet, width, height)
        {
            
        }

        public void Activate(float x, float y, int hitTextType, Color color)
        {
            X = x;
            Y = y;
            GotoFrame(hitTextType);
            Color = color;
            
            Visible = true;
            
            TweenAlpha = new Tweener(1f, 0, 0.7f, Linear.EaseNone);
            TweenAlpha.Ended += () => {
                TweenAlpha = null;
                Visible = false;
            };
        }
    }
}
