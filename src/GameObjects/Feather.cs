/*
 * Animates a falling feather. Activate gives it a random tilt, rocking limit and rocking step,
 * grows it from zero to a random scale, then chains a downward position tween to the bottom of the
 * screen. Update swings the rotation back and forth between the negative and positive limit each
 * frame until the fall ends and hides the feather. Because Update hides Sprite.Update rather than
 * overriding it, it must be called through a Feather reference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Input.Touch;

using XNATweener;
using Drawing;
using FingaNinja;

namespace GameObjects
{
    public class Feather : Sprite
    {
        /// <summary>
        /// Values are in degrees and converted to radians in Activate; the rocking limit is drawn
        /// from 40–50°.
        /// </summary>
        private const float ROTATION_INITIAL_MAX = 30f;
        private const float ROTATION_BOUNDS_MIN = 40f;
        private const float ROTATION_BOUNDS_MAX = 50f;

        private float _rotationMax;
        private float _rotationStep;
        /// <summary>
        /// 1 increases rotation, -1 decreases it, and 0 stops rocking; the field starts at 0, so a
        /// feather that has not been activated does not rock.
        /// </summary>
        private int _rotationDirection;
        private float _rotationNew;

        public Feather(Texture2D spriteSheet, int width, int height) : base(spriteSheet, width, height)
        {
            Origin = new Vector2(Width / 2f, Height / 2f);
            Visible = false;
        }

        public void Activate()
        {
            Rotation = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(0f, ROTATION_INITIAL_MAX));
            _rotationMax = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(ROTATION_BOUNDS_MIN, ROTATION_BOUNDS_MAX));
            _rotationStep = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(0.7f, 1.2f));
            _rotationDirection = Utils.GetRandomBoolean() ? 1 : -1;

            Scale = new Vector2(0, 0);
            Rotation = Utils.DegreesToRadians(Utils.GetRandomRangeInt(0, 45) * (Utils.GetRandomBoolean() ? 1 : -1));
            GotoFrame(Utils.GetRandomRangeInt(0, 1));
            Visible = true;

            float newScale = Utils.GetRandomRangeFloat(0.75f, 1f);
            
            // The fall starts only once the grow-in ends. It keeps X, targets
            // Game1.BASE_DEVICE_HEIGHT as Y and lasts 3–5 at a constant rate. Its end handler sets
            // direction 0 and hides the feather.
            TweenScale = new Vector2Tweener(Scale, new Vector2(newScale, newScale), 0.4f, XNATweener.Linear.EaseNone);
            TweenScale.Ended += () =>
            {
                TweenScale = null;
                
                TweenPosition = new Vector2Tweener(GetPosition(), new Vector2(X, Game1.BASE_DEVICE_HEIGHT), Utils.GetRandomRangeFloat(3f, 5f), Linear.EaseNone);
                TweenPosition.Ended += () => {
                    TweenPosition = null;
                    _rotationDirection = 0;
                    Visible = false;
                };
            };
        }

        public new void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (_rotationDirection == 0) return;
            
            // For example, with rotation 45°, limit 42° and step 1°, the next value 46° passes
            // 42°, so it clamps to 42° and turns back toward -42°.
            if (_rotationDirection == 1)
            {
                _rotationNew = Rotation + _rotationStep;
                if (_rotationNew > _rotationMax)
                {
                    _rotationNew = _rotationMax;
                    _rotationDirection *= -1;
                }
            }
            else
            {
                _rotationNew = Rotation - _rotationStep;
                if (_rotationNew < -_rotationMax)
                {
                    _rotationNew = -_rotationMax;
                    _rotationDirection *= -1;
                }
            }

            Rotation = _rotationNew;
        }
    }
}
