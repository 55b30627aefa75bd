/*
 * Drives one on-screen hazard at a time, chosen from ten preloaded sprites (one per enemy type
 * constant), with _currSprite pointing at the sprite in use or null when idle. Activate selects
 * the sprite through InitEnemy, sets the flight duration, picks a spin or a turn through
 * InitRotationSpeed, then starts a linear position tween toward the destination. Each frame,
 * Update advances the sprite and adds a constant spin for the types that have one, and Draw
 * renders it. RegisterHit and Deactivate both stop the sprite's tweens and clear _currSprite,
 * which IsActive and the null-guarded getters test.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FingaNinja;
using Managers;
using Screens;

namespace GameObjects
{
    public class Enemy
    {
        /// <summary>
        /// Type ids double as indices into _sprites, so the ten real types must stay 0 through 9;
        /// NONE (-1) marks an idle enemy in _currEnemyType and is not a valid index.
        /// </summary>
        public const int ENEMY_TYPE_NONE = -1;
        public const int ENEMY_TYPE_SHURIKEN_1 = 0;
        public const int ENEMY_TYPE_SHURIKEN_2 = 1;
        public const int ENEMY_TYPE_SHURIKEN_3 = 2;
        public const int ENEMY_TYPE_KNIFE = 3;
        public const int ENEMY_TYPE_FORK = 4;
        public const int ENEMY_TYPE_BOTTLE = 5;
        public const int ENEMY_TYPE_BOMB = 6;
        public const int ENEMY_TYPE_FUGU = 7;
        public const int ENEMY_TYPE_FLAPPY_LEFT = 8;
        public const int ENEMY_TYPE_FLAPPY_RIGHT = 9;

        /// <summary>
        /// One sprite per type, built once and reused across activations; InitEnemy resets
        /// position, alpha, rotation and visibility on reuse but not the animation frame.
        /// </summary>
        private Drawing.Sprite[] _sprites;
        private Drawing.Sprite _currSprite;
        /// <summary>
        /// _speed is the current flight's tween duration, and _rotationSpeed is in radians added
        /// per Update call, staying zero for types that do not spin.
        /// </summary>
        private float _speed;
        private float _rotationSpeed;
        private float _dx, _dy;
        private float _rotationNew;

        private int _currEnemyType = ENEMY_TYPE_NONE;

        /// <summary>
        /// Every Enemy, including each one CloneSprite creates, loads all ten sprites with the
        /// per-type width and height handed to Sprite.
        /// </summary>
        public Enemy()
        {
            _sprites = new Drawing.Sprite[10];
            
            _sprites[ENEMY_TYPE_SHURIKEN_1] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_SHURIKEN_1), 72, 72); 
            _sprites[ENEMY_TYPE_SHURIKEN_2] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_SHURIKEN_2), 72, 72); 
            _sprites[ENEMY_TYPE_SHURIKEN_3] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_SHURIKEN_3), 80, 80); 
            _sprites[ENEMY_TYPE_KNIFE] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_KNIFE), 100, 100); 
            _sprites[ENEMY_TYPE_FORK] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_FORK), 92, 92); 
            _sprites[ENEMY_TYPE_BOTTLE] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_BOTTLE), 36, 100);
            _sprites[ENEMY_TYPE_BOMB] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_BOMB), 100, 100); 
            _sprites[ENEMY_TYPE_FUGU] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_FUGU), 150, 150);
            _sprites[ENEMY_TYPE_FLAPPY_LEFT] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_FLAPPY_LEFT), 115, 90);
            _sprites[ENEMY_TYPE_FLAPPY_RIGHT] = InitSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_FLAPPY_RIGHT), 115, 90);
        }

        /// <summary>
        /// Origin is set to half the width and height, and the sprite starts hidden until InitEnemy
        /// makes it visible.
        /// </summary>
        private Drawing.Sprite InitSprite(Texture2D spriteSheet, int width, int height)
        {
            Drawing.Sprite sprite = new Drawing.Sprite(spriteSheet, width, height);
            sprite.Origin = new Vector2(sprite.Width / 2f, sprite.Height / 2f);
            sprite.ResizeCollisionRect(0.6f);
            sprite.Visible = false;

            return sprite;
        }

        /// <summary>
        /// x and y give the start point and dest the end point; with speed 3, a flappy type flies
        /// for 2 instead. triggerPosIdx 0–3 picks the knife or fork starting angle, and 1 and 3
        /// reverse the spin.
        /// </summary>
        public void Activate(int enemyType, float x, float y, Vector2 dest, int triggerPosIdx, float speed)
        {
            // Runs first because it selects _currSprite, which InitRotationSpeed and the position
            // tween below both use; the rotation stays 0 unless a knife or fork angle is set.
            InitEnemy(enemyType, x, y, 0);

            // if flappy, increase speed
            if (enemyType == ENEMY_TYPE_FLAPPY_LEFT || enemyType == ENEMY_TYPE_FLAPPY_RIGHT)
            {
                speed /= 1.5f; // 1.5x faster
            }

            // _speed is the tween duration passed to Vector2Tweener, so dividing it above makes
            // flappy enemies move faster. InitRotationSpeed reads it for the blade turn.
            _speed = speed;
            InitRotationSpeed(triggerPosIdx);
            // The start point is where InitEnemy just placed the sprite, and this assignment takes
            // the place of any TweenPosition the reused sprite held.
            _currSprite.TweenPosition = new XNATweener.Vector2Tweener(_currSprite.GetPosition(), dest, _speed, XNATweener.Linear.EaseNone);
        }

        /// <summary>
        /// Public so CloneSprite can place a copy without starting movement; enemyType must be 0–9
        /// because it indexes _sprites directly, and existing tweens and frame are left as they
        /// are.
        /// </summary>
        public void InitEnemy(int enemyType, float x, float y, float rotation)
        {
            _currEnemyType = enemyType;
            _currSprite = _sprites[enemyType];

            _currSprite.X = x;
            _currSprite.Y = y;
            _currSprite.Alpha = 1;
            _currSprite.Rotation = rotation;
            _currSprite.Visible = true;
        }

        private void InitRotationSpeed(int triggerPosIdx)
        {
            // Reset first so types without a case below (knives, forks and flappies) keep a zero
            // spin and Update leaves their rotation alone.
            _rotationSpeed = 0;

            switch (_currEnemyType)
            {
                // shurikens and bottles spin at a random rate
                case ENEMY_TYPE_SHURIKEN_1:
                case ENEMY_TYPE_SHURIKEN_2:
                case ENEMY_TYPE_SHURIKEN_3:
                case ENEMY_TYPE_BOTTLE:
                    _rotationSpeed = Utils.GetRandomRangeFloat(0.25f, 0.35f);
                    break;
                // forks & knives turn 180 degrees based on which direction throwing from
                case ENEMY_TYPE_KNIFE:
                case ENEMY_TYPE_FORK:
                    // rotationAmt is in degrees and is converted when the tween is built; with
                    // _speed 2, the half-turn eases in over 1.2 of the 2-long flight.
                    float rotationAmt = 0f;

                    // Each trigger position pairs a start angle with a turn direction; for
                    // example, index 0 starts at 315° and turns +180° to 495°, and index 1 starts
                    // at 45° and turns -180° to -135°. Other indexes leave rotation at 0 and tween
                    // from 0 to 0.
                    switch (triggerPosIdx)
                    {
                        case 0:
                            _currSprite.Rotation = Utils.DegreesToRadians(315);
                            rotationAmt = 180;
                            break;
                        case 1:
                            _currSprite.Rotation = Utils.DegreesToRadians(45);
                            rotationAmt = -180;
                            break;

                        case 2:
                            _currSprite.Rotation = Utils.DegreesToRadians(225);
                            rotationAmt = 180;
                            break;
                        case 3:
                            _currSprite.Rotation = Utils.DegreesToRadians(135);
                            rotationAmt = -180;
                            break;
                    }

                    // The blade turns over 60% of this activation's flight time.
                    _currSprite.TweenRotation = new XNATweener.Tweener(_currSprite.Rotation, _currSprite.Rotation + Utils.DegreesToRadians(rotationAmt), _speed * 0.6f, XNATweener.Sinusoidal.EaseIn);

                    break;
                // bombs spin at random (fast) rate and direction
                case ENEMY_TYPE_BOMB:
                    _rotationSpeed = Utils.GetRandomRangeFloat(0.34f, 0.38f);
                    break;
                // the bigass fish
                case ENEMY_TYPE_FUGU:
                    _rotationSpeed = Utils.GetRandomRangeFloat(0.14f, 0.18f);
                    break;
            }

            // Positions 1 and 3 mirror the spin; a zero speed stays zero, so knives, forks and
            // flappies are unaffected.
            if (triggerPosIdx == 3 || triggerPosIdx == 1)
            {
                _rotationSpeed *= -1f;
            }
        }

        /// <summary>
        /// Returns the enemy to idle with no sound, and leaves the sprite alone when already idle;
        /// this class's Draw goes only through _currSprite, so the released sprite is no longer
        /// drawn here.
        /// </summary>
        public void Deactivate()
        {
            if (_currSprite != null)
            {
                _currSprite.KillAllTweens();
                _currSprite = null;
            }

            _currEnemyType = ENEMY_TYPE_NONE;
            _dx = _dy = 0;
        }

        public bool IsActive()
        {
            return _currSprite != null;
        }

        /// <summary>
        /// Returns false when either side is missing, so callers can test idle enemies without
        /// checking first.
        /// </summary>
        public bool CheckForCollision(Drawing.Sprite sprite)
        {
            if (sprite == null || _currSprite == null) {
                return false;
            }

            return Utils.CheckForCollision(_currSprite, sprite);
        }

        /// <summary>
        /// Plays the per-type sound, then stops tweens and clears the sprite like Deactivate, but
        /// keeps _currEnemyType so GetEnemyType still reports what was hit. Call only while active,
        /// because _currSprite is dereferenced directly.
        /// </summary>
        public void RegisterHit(int bodyPartHitWith)
        {
            switch (_currEnemyType)
            {
                case ENEMY_TYPE_SHURIKEN_1:
                case ENEMY_TYPE_SHURIKEN_2:
                case ENEMY_TYPE_SHURIKEN_3:
                    // Shurikens sound a punch when a hand hits them and a kick otherwise.
                    if (bodyPartHitWith == GameScreen.BODY_PART_HAND_LEFT || bodyPartHitWith == GameScreen.BODY_PART_HAND_RIGHT)
                    {
                        Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_PUNCH);
                    }
                    else
                    {
                        Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_KICK);
                    }
                    break;
                case ENEMY_TYPE_KNIFE:
                case ENEMY_TYPE_FORK:
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_KNIFE);
                    break;
                case ENEMY_TYPE_BOTTLE:
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_SMASH);
                    break;
                case ENEMY_TYPE_BOMB:
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_BOMB);
                    break;
                case ENEMY_TYPE_FUGU:
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_FUGU);
                    break;
                case ENEMY_TYPE_FLAPPY_LEFT:
                case ENEMY_TYPE_FLAPPY_RIGHT:
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_FLAPPY);
                    break;
            }

            _currSprite.KillAllTweens();
            _currSprite = null;
        }

        /// <summary>
        /// Reports the last activated type until Deactivate resets it to NONE, including after
        /// RegisterHit.
        /// </summary>
        public int GetEnemyType()
        {
            return _currEnemyType;
        }

        public Drawing.Sprite GetCurrentSprite()
        {
            return _currSprite;
        }

        /// <summary>
        /// When idle, returns (0,0) here and frame 0 in GetCurrentSpriteFrame instead of failing.
        /// </summary>
        public Vector2 GetCurrentSpritePosition()
        {
            if (_currSprite != null) {
                return _currSprite.GetPosition();
            }

            return new Vector2(0, 0);
        }

        public int GetCurrentSpriteFrame()
        {
            if (_currSprite != null) {
                return _currSprite.CurrentFrame;
            }

            return 0;
        }

        public void SetCurrentSpriteFrame(int frame)
        {
            if (_currSprite != null) {
                _currSprite.GotoFrame(frame);
            }
        }

        /// <summary>
        /// Copies only X and Y, and leaves the given sprite unchanged when this enemy is idle.
        /// </summary>
        public void MoveSpriteToEnemyPos(Drawing.Sprite sprite)
        {
            if (_currSprite != null)
            {
                sprite.X = _currSprite.X;
                sprite.Y = _currSprite.Y;
            }
        }

        /// <summary>
        /// Builds a whole second Enemy, loading all ten sprites, to obtain a separate Sprite with
        /// this enemy's type, position, rotation and frame, visible at alpha 1 and with no tweens.
        /// Requires an active enemy.
        /// </summary>
        public Drawing.Sprite CloneSprite()
        {
            Enemy enemyClone = new Enemy();
            enemyClone.InitEnemy(_currEnemyType, _currSprite.X, _currSprite.Y, _currSprite.Rotation);
            enemyClone._currSprite.GotoFrame(_currSprite.CurrentFrame);

            return enemyClone.GetCurrentSprite();
        }

        public void Update(GameTime gameTime)
        {
            if (_currSprite == null) {
                return;
            }

            _currSprite.Update(gameTime);

            // Knife and fork rotation comes only from the TweenRotation set in InitRotationSpeed.
            if (_rotationSpeed != 0 && _currEnemyType != ENEMY_TYPE_KNIFE && _currEnemyType != ENEMY_TYPE_FORK)
            {
                // For example, 6.2 + 0.3 = 6.5 exceeds 2π (about 6.283) and becomes about 0.217; a
                // negative step that drops below 0 is raised by 2π in the same way.
                _rotationNew = _currSprite.Rotation + _rotationSpeed;

                // Keep the angle within one turn of radians.
                if (_rotationSpeed > 0 && _rotationNew > MathHelper.TwoPi) _rotationNew -= MathHelper.TwoPi;
                else if (_rotationSpeed < 0 && _rotationNew < 0) _rotationNew += MathHelper.TwoPi;

                _currSprite.Rotation = _rotationNew;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // An idle enemy draws nothing.
            if (_currSprite == null) {
                return;
            }

            _currSprite.Draw(gameTime, spriteBatch);
        }
        
    }
}
