/*
 * Builds and animates a ninja figure. The body is this sprite, and the head, eyes, bandana, sword
 * and swinging sword scarf are child sprites that Update places relative to it on each call. Timed
 * sequences (the get-ready entry, the level-up show and the game-over fall) are built by chaining
 * tween Ended handlers, and each reports back through a GameScreen callback when it finishes.
 * BandanaColorIdx is the shared state: it picks the bandana, scarf and badge frames, the star and
 * flash tints, and the belt sound. Draw renders the figure, and DrawTopLevelElements renders the
 * level-up overlay after it.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNATweener;
using FingaNinja;
using Drawing;
using Screens;
using Components;
using Managers;

namespace GameObjects
{
	/// <summary>
	/// The torso is this sprite's own frame. Every other part is a separate sprite that this class
	/// creates, positions and draws.
	/// </summary>
	public class Ninja: Sprite
	{
		/// <summary>
		/// These are frame indices into the eye sprite sheet, passed to GotoFrame and Animate.
		/// </summary>
		public const int EYE_FRAME_NORMAL 						= 0;
		public const int EYE_FRAME_ATTACK 						= 1;
		public const int EYE_FRAME_HIT 							= 2;
		public const int EYE_FRAME_DEAD							= 3;

		/// <summary>
		/// Range of the scarf swing amplitude in degrees. Body-part triggers pick a random value in
		/// this range, and level-up uses its midpoint, 20.
		/// </summary>
		private const int SWORD_SCARF_MOVE_DEGREES_MIN			= 15;
		private const int SWORD_SCARF_MOVE_DEGREES_MAX			= 25;
		/// <summary>
		/// Per Update call, SPEED times the amplitude is added to the scarf angle, and FRICTION is
		/// taken off the amplitude. With amplitude 20 the angle moves 5 degrees per call, and the
		/// swing decays in about (20-0.1)/0.15 ≈ 133 calls.
		/// </summary>
		private const float SWORD_SCARF_MOVE_SPEED				= 0.25f;
		private const float SWORD_SCARF_MOVE_FRICTION			= 0.15f;

		/// <summary>
		/// This index is shared by the three parallel arrays below and used as a sprite frame, so
		/// all the arrays and the bandana, scarf and badge sheets must keep the same six-entry
		/// order.
		/// </summary>
		private int _bandanaColorIdx							= 0;
		private Color[] BANDANA_COLORS							= { new Color(255,255,255), 
																	new Color(253,254,000), 
																	new Color(102,204,000), 
																	new Color(051,102,255), 
																	new Color(204,051,204), 
																	new Color(255,051,000) };
		private string[] BANDANA_COLOR_NAMES					= { "white", "yellow", "green", "blue", "purple", "red" };
		private string[] BANDANA_SYMBOL_NAMES					= { "YIN-YANG", "LIGHTNING", "EARTH", "WATER", "WIND", "FIRE"};

		/// <summary>
		/// This is the body's resting Y during play. The constructor also uses it as the centre of
		/// the star ring, so changing it later does not move the stars.
		/// </summary>
		public float FIGHTING_Y;
		private GameScreen _gameScreen;
		private Sprite _head;
		private Sprite _eyes;
		private Sprite _bandana;
		private Sprite _sword;
		private Sprite _swordScarf;
		/// <summary>
		/// The scarf swing state is the current angle in degrees, the decaying amplitude, and a ±1
		/// direction.
		/// </summary>
		private Vector2 _swordScarfPos;
		private float _swordScarfAngle;
		private float _swordScarfAngleBase;
		private int _swordScarfRotationDirection				= 1;

		/// <summary>
		/// Targets for the short nudge tweens started by AnimateOnBodyPartTrigger.
		/// </summary>
		private Vector2 _bodyMoveTo								= new Vector2(0,0);
		private Vector2 _headMoveTo								= new Vector2(0,0);
		/// <summary>
		/// This flips between 1 and -1 on each TweenSword call so the sword rocks back and forth.
		/// It also seeds the scarf's swing direction.
		/// </summary>
		private int _swordRotationDirection                     = 1;

		private Sprite[] _levelUpSwords;
		private Sprite _levelUpSwordFlash;
		private Vector2 _levelUpSwordFlashPos;
		private Sprite _levelUpBadge;
		/// <summary>
		/// These lists hold boxed Vector2 values and are only read in the constructor to set up the
		/// stars.
		/// </summary>
		private ArrayList _levelUpStarPositions;
		private ArrayList _levelUpStarVelocities;
		private Star[] _levelUpStars;

		private float _headHeight;
		private float _headHalfHeight;
		private float _swordHalfHeight;
		private float _levelUpSwordHeight;
		/// <summary>
		/// Both start at (0,0) and are captured on the first body-part trigger, where an X of 0
		/// means not yet set.
		/// </summary>
		private Vector2 _headBasePosition;
		private Vector2 _bodyBasePosition;

		private TextSprite _txtLevelUp;
		/// <summary>
		/// While true, the scarf hangs from the first level-up sword instead of the normal sword.
		/// The scarf and swords are then drawn by DrawTopLevelElements and not by Draw.
		/// </summary>
		public bool _levelUpSwordActive							= false;
		private Star _levelUpStarToActivate;
		/// <summary>
		/// Scratch fields reused by ActivateStarsUpToIdx and TweenSword.
		/// </summary>
		private float _newSwordRotation;

		public int BandanaColorIdx
		{
			get
			{
				return _bandanaColorIdx;
			}
			// The setter also moves the bandana to the matching frame.
			set 
			{
				_bandanaColorIdx = value;
				_bandana.GotoFrame(_bandanaColorIdx);
			}
		}

		/// <summary>
		/// Creates every child sprite once. The star start points and velocities are fixed here
		/// from FIGHTING_Y and the level-up sword height.
		/// </summary>
		public Ninja(GameScreen gameScreen, Texture2D spriteSheet, int width, int height): base(spriteSheet, width, height)
		{
			_gameScreen = gameScreen;

			FIGHTING_Y = 400f;

			_head = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_HEAD), 240, 140);
			_head.Origin = new Vector2(_head.Width/2f, 0);
			_head.Visible = true;

			_eyes = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_EYES), 80, 30);
			_eyes.Origin = new Vector2(_eyes.Width/2f, _eyes.Height/2f);
			_eyes.Visible = true;

			_bandana = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_BANDANAS), 240, 96);
			_bandana.Origin = new Vector2(_bandana.Width/2f, 0);
			_bandana.Visible = true;

			_sword = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_SWORD), 70, 256);
			_sword.Origin = new Vector2(_sword.Width/2f, _sword.Height/2f);
			// The sword starts at 70 degrees, the middle of the 60–80 range that TweenSword clamps
			// to.
			_sword.Rotation = Utils.DegreesToRadians(70);
			_sword.Visible = true;

			_swordScarf = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_SWORD_SCARFS), 64, 96);
			// The top-centre origin makes the scarf pivot where it hangs from the sword.
			_swordScarf.Origin = new Vector2(_swordScarf.Width/2f, 0);
			_swordScarf.Visible = true;

			// The six ghost swords get alpha 1, 0.85, 0.7, 0.55, 0.4 and 0.25, so they read as a
			// fading trail.
			float alpha = 1f;
			_levelUpSwords = new Sprite[6];
			for (int i=0; i<_levelUpSwords.Length; i++)
			{
				_levelUpSwords[i] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_LEVEL_UP_SWORD), 86, 256);
				// The bottom-centre origin makes each level-up sword spin around its hilt at the
				// body.
				_levelUpSwords[i].Origin = new Vector2(_levelUpSwords[i].Width/2f, _levelUpSwords[i].Height);
				_levelUpSwords[i].Alpha = alpha;
				_levelUpSwords[i].Visible = false;
				alpha -= 0.15f;
			}

			_levelUpSwordFlash = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_LEVEL_UP_SWORD_FLASH), 194, 96);
			// The left-middle origin lets the flash extend outward from the point set in Update.
			_levelUpSwordFlash.Origin = new Vector2(0, _levelUpSwordFlash.Height/2f);
			_levelUpSwordFlash.Visible = false;

			_levelUpBadge = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_LEVEL_UP_BADGES), 250, 250);
			_levelUpBadge.Origin = new Vector2(_levelUpBadge.Width/2f, _levelUpBadge.Height/2f);
			_levelUpBadge.X = Game1.BASE_DEVICE_CENTER_X;
			_levelUpBadge.Visible = false;

			_headHeight = Utils.GetCorrectlyScaledHeight(_head.Height);
			_headHalfHeight = _headHeight/2;
			_swordHalfHeight = _sword.Height/2f;
			_levelUpSwordHeight = Utils.GetCorrectlyScaledHeight(_levelUpSwords[0].Height);
			_headBasePosition = new Vector2(0, 0);
			_bodyBasePosition = new Vector2(0, 0);

			_txtLevelUp = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_50), Game1.COLOR_TEXT_4);
			_txtLevelUp.Text = "LEVEL UP!";
			_txtLevelUp.Origin = new Vector2(_txtLevelUp.Width/2f, _txtLevelUp.Height/2f);
			_txtLevelUp.Visible = false;

			_levelUpStarPositions = new ArrayList();
			_levelUpStarVelocities = new ArrayList();
			// Degrees runs 0, -20, … -360 inclusive, which gives 19 stars. The first and last
			// start at the same point on a circle of radius 0.75 level-up sword heights. Each
			// star's velocity has magnitude 7 at the point's angle minus 90 degrees.
			for (float degrees=0; degrees >= -360; degrees -= 20)
			{
				_levelUpStarPositions.Add(Utils.GetPointOnCircleEdge_Degrees(Game1.BASE_DEVICE_CENTER_X, FIGHTING_Y, degrees, _levelUpSwordHeight * 0.75f));
				float radians = Utils.DegreesToRadians(degrees - 90);
				_levelUpStarVelocities.Add(new Vector2(7 * (float)Math.Cos(radians), 7 * (float)Math.Sin(radians)));
			}

			Texture2D textureStar = Game1.GetTexture(Game1.TEXTURE_GAME_LEVEL_UP_STAR);
			_levelUpStars = new Star[_levelUpStarPositions.Count];
			for (int i=0; i<_levelUpStars.Length; i++)
			{
				Star star = new Star(textureStar, 50, 50);
				star.StartPosition = (Vector2)_levelUpStarPositions[i];
				star.Velocity = (Vector2)_levelUpStarVelocities[i];
				// Stars stay inactive until the sword swipe turns them on.
				star.Deactivate();
				_levelUpStars[i] = star;
			}
		}

		public void Reset()
		{
			X = Game1.BASE_DEVICE_CENTER_X;
			// Parks the body one sprite height below the bottom of the screen, so the entry tween
			// rises into view.
			Y = Game1.BASE_DEVICE_HEIGHT + Height;
			BandanaColorIdx = 0;
			SetEyeFrame(EYE_FRAME_NORMAL);
			Visible = true;

			ResetLevelUpElements(false);
		}

		/// <summary>
		/// Rotation is zeroed so the next swipe starts from 0. showSwords is true at the start of
		/// level-up and false when it ends.
		/// </summary>
		private void ResetLevelUpElements(bool showSwords)
		{
			_levelUpSwordActive = false;
			foreach (Sprite s in _levelUpSwords)
			{
				s.Rotation = 0;
				s.Visible = showSwords;
			}
			_levelUpBadge.Visible = false;
		}

		public void ActivateGetReadyEntry()
		{
			Game1.SoundManager.PlaySoundEffect(SoundManager.SND_OOH);

			// The entry runs in two stages: the body rises to 60 px above FIGHTING_Y in 1 s, then
			// settles onto FIGHTING_Y in 1 s. Only after that, 2 s in total, is GameScreen
			// notified.
			TweenPosition = new Vector2Tweener(GetPosition(), new Vector2(X, FIGHTING_Y - 60), 1.0f, Quadratic.EaseOut);
			TweenPosition.Ended += delegate
			{
				TweenPosition = new Vector2Tweener(GetPosition(), new Vector2(X, FIGHTING_Y), 1.0f, Sinusoidal.EaseOut);
				TweenPosition.Ended += delegate
				{
					TweenPosition = null;
					_gameScreen.NinjaCallback_GetReadyEntryComplete();
				};
			};

			// The scarf swings to -120 degrees over 1.2 s and back over 0.5 s, and then starts the
			// idle swing at amplitude 15.
			_swordScarf.TweenRotation = new Tweener(0, Utils.DegreesToRadians(-120), 1.2f, Quartic.EaseIn);
			_swordScarf.TweenRotation.Ended += delegate
			{
				_swordScarf.TweenRotation = new Tweener(_swordScarf.Rotation, 0, 0.5f, Linear.EaseNone);
				_swordScarf.TweenRotation.Ended += delegate
				{
					_swordScarf.TweenRotation = null;
					AnimateSwordScarf(SWORD_SCARF_MOVE_DEGREES_MIN, 1);
				};
			};
		}

		public void ActivateLevelUp()
		{
			Game1.SoundManager.PlaySoundEffect(SoundManager.SND_OOH);

			ResetLevelUpElements(true);
			_levelUpSwordActive = true;
			// Sets the scarf swing to the midpoint amplitude of 20 degrees.
			AnimateSwordScarf(Utils.GetMidpoint(SWORD_SCARF_MOVE_DEGREES_MIN, SWORD_SCARF_MOVE_DEGREES_MAX), 1);

			// TweenGeneric from 0 to 1 works only as a 0.5 s timer before the text appears.
			TweenGeneric =  new Tweener(0, 1, 0.5f, Linear.EaseNone);
			TweenGeneric.Ended += delegate
			{
				TweenGeneric = null;
				ActivateLevelUpText();
			};
		}

		/// <summary>
		/// The text sits two text heights below _bodyBasePosition.Y, which stays (0,0) until the
		/// first body-part trigger. It grows from 0 to 1.4 over 1 s, settles to 1 over 0.5 s, fades
		/// over 0.6 s, and then starts the swipe.
		/// </summary>
		public void ActivateLevelUpText()
		{
			_txtLevelUp.X = Game1.BASE_DEVICE_CENTER_X;
			_txtLevelUp.Y = _bodyBasePosition.Y + _txtLevelUp.Height * 2;
			_txtLevelUp.Alpha = 1f;
			_txtLevelUp.Scale = new Vector2(0f,0f);
			_txtLevelUp.Visible = true;
			_txtLevelUp.TweenScale = new Vector2Tweener(_txtLevelUp.Scale, new Vector2(1.4f,1.4f), 1f, Sinusoidal.EaseIn);
			_txtLevelUp.TweenScale.Ended += delegate
			{
				_txtLevelUp.TweenScale = new Vector2Tweener(_txtLevelUp.Scale, new Vector2(1f,1f), 0.5f, Linear.EaseNone);
				_txtLevelUp.TweenScale.Ended += delegate
				{
					_txtLevelUp.TweenScale = null;
					_txtLevelUp.TweenAlpha = new Tweener(1f, 0f, 0.6f, Linear.EaseNone);
					_txtLevelUp.TweenAlpha.Ended += delegate
					{
						_txtLevelUp.TweenAlpha = null;
						_txtLevelUp.Visible = false;
						ActivateSwordSwipe();
					};
				};
			};
		}

		public void ActivateSwordSwipe()
		{
			Game1.SoundManager.PlaySoundEffect(SoundManager.SND_LEVEL_UP_MANGA);

			float dur = 0.6f;
			// Each ghost sword spins one full turn, taking 0.05 s longer than the one before: 0.6
			// s, 0.65 s, … 0.85 s. After the loop dur is 0.9.
			foreach (Sprite s in _levelUpSwords)
			{
				s.TweenRotation = new Tweener(0, Utils.DegreesToRadians(-360), dur, Sinusoidal.EaseIn);
				s.Visible = true;
				dur += 0.05f;
			}

			// The scarf spins for 0.9 × 1.2 = 1.08 s, so it outlasts every sword. Its Ended
			// handler resumes the swing in the -1 direction and starts the badge.
			_swordScarf.TweenRotation = new Tweener(0, Utils.DegreesToRadians(-360), dur*1.2f, Sinusoidal.EaseIn);
			_swordScarf.TweenRotation.Ended += delegate
			{
				_swordScarf.TweenRotation = null;
				AnimateSwordScarf(Utils.GetMidpoint(SWORD_SCARF_MOVE_DEGREES_MIN, SWORD_SCARF_MOVE_DEGREES_MAX), -1);
				ActivateLevelUpBadge();
			};

			_levelUpSwordFlash.Alpha = 0f;
			_levelUpSwordFlash.Visible = true;
			// The flash fades in to 0.8 over 0.4 s and out over 0.3 s. Meanwhile Update keeps it
			// on the tip of the first sword.
			_levelUpSwordFlash.TweenAlpha = new Tweener(0f, 0.8f, 0.4f, Linear.EaseNone);
			_levelUpSwordFlash.TweenAlpha.Ended += delegate
			{
				_levelUpSwordFlash.TweenAlpha = new Tweener(_levelUpSwordFlash.Alpha, 0f, 0.3f, Linear.EaseNone);
				_levelUpSwordFlash.TweenAlpha.Ended += delegate
				{
					_levelUpSwordFlash.TweenAlpha = null;
					_levelUpSwordFlash.Visible = false;
				};
			};

			// This tween runs from 0 to 18 over 0.9 s. On each change its rounded position
			// releases every star whose index is below it, so the stars burst out in order around
			// the ring.
			TweenGeneric = new Tweener(0, _levelUpStars.Length - 1, dur, Sinusoidal.EaseIn);
			TweenGeneric.PositionChanged += delegate(float position)
			{
				ActivateStarsUpToIdx((int)Math.Round(TweenGeneric.Position));
			};
		}

		/// <summary>
		/// Stars that are already active are skipped, so each one starts once per swipe. Each
		/// starts at scale 0.7, fades to 0 over 1.8 s and grows to 1.7 over 1.5 s, tinted with the
		/// next bandana colour.
		/// </summary>
		private void ActivateStarsUpToIdx(int idx)
		{
			for (int i=0; i<idx; i++)
			{
				_levelUpStarToActivate = _levelUpStars[i];
				if (!_levelUpStarToActivate.IsActive())
				{
					_levelUpStarToActivate.Alpha = 1;
					_levelUpStarToActivate.Scale = new Vector2(0.7f, 0.7f);
					_levelUpStarToActivate.Activate(0.2f, GetNextBandanaColor());
					_levelUpStarToActivate.TweenAlpha = new Tweener(_levelUpStarToActivate.Alpha, 0, 1.8f, Linear.EaseNone);
					_levelUpStarToActivate.TweenScale = new Vector2Tweener(_levelUpStarToActivate.Scale, new Vector2(1.7f, 1.7f), 1.5f, Linear.EaseNone);
				}
			}
		}

		private void ActivateLevelUpBadge()
		{
			// The sound index rises with the bandana index, so each level up plays its own belt
			// speech, starting at the lightning belt.
			Game1.SoundManager.PlaySoundEffect(SoundManager.SND_SPEECH_BELT_LIGHTNING + BandanaColorIdx);

			// The badge frame and the sound above both read BandanaColorIdx before it is
			// incremented. The badge therefore shows the belt just earned, and the increment also
			// changes the bandana frame.
			_levelUpBadge.X = Game1.BASE_DEVICE_CENTER_X;
			_levelUpBadge.Y = _bodyBasePosition.Y;
			_levelUpBadge.Scale = new Vector2(0,0);
			_levelUpBadge.Alpha = 0.8f;
			_levelUpBadge.GotoFrame(BandanaColorIdx);
			_levelUpBadge.Visible = true;
			BandanaColorIdx++;

			// The badge pops from scale 0 to 1 over 1.5 s with overshoot. It then grows to 5 while
			// fading out over 1 s, and when the fade ends the level-up elements reset and
			// GameScreen is told.
			_levelUpBadge.TweenScale = new Vector2Tweener(_levelUpBadge.Scale, new Vector2(1,1), 1.5f, Back.EaseOut);
			_levelUpBadge.TweenScale.Ended += delegate
			{
				_levelUpBadge.TweenScale = null;
				_levelUpBadge.TweenScale = new Vector2Tweener(_levelUpBadge.Scale, new Vector2(5,5), 1, Quartic.EaseIn);
				_levelUpBadge.TweenScale.Ended += delegate
				{
					_levelUpBadge.TweenScale = null;
				};
				_levelUpBadge.TweenAlpha = new Tweener(_levelUpBadge.Alpha, 0, 1, Linear.EaseNone);
				_levelUpBadge.TweenAlpha.Ended += delegate
				{
					_levelUpBadge.TweenAlpha = null;
					_levelUpBadge.Visible = false;

					ResetLevelUpElements(false);
					_gameScreen.NinjaCallback_LevelUpSequenceComplete();
				};
			};
		}

		public void ActivateGameOverFall()
		{
			Game1.SoundManager.PlaySoundEffect(SoundManager.SND_NINJA_DEAD, 250L);

			// The eyes show the hit frame for 0.8 s and then settle on the dead frame.
			EyesHit(EYE_FRAME_DEAD);
			// Back.EaseIn makes the body dip before it drops to below the screen over 1.5 s.
			// GameScreen is notified when the fall lands.
			TweenPosition = new Vector2Tweener(GetPosition(), new Vector2(X, Game1.BASE_DEVICE_HEIGHT + Height), 1.5f, Back.EaseIn);
			TweenPosition.Ended += delegate
			{
				TweenPosition = null;
				_gameScreen.NinjaCallback_GameOverFallComplete();
			};

			_swordScarf.TweenRotation = new Tweener(0, Utils.DegreesToRadians(-150), 1, Quartic.EaseIn);
			_swordScarf.TweenRotation.Ended += delegate
			{
				_swordScarf.TweenRotation = null;
			};
		}

		public void Update(GameTime gameTime)
		{
			// The base update runs first so the tweened body position is current before the
			// children are placed from it.
			base.Update(gameTime);

			_head.X = X;
			// The head's top edge sits 1.2 scaled head heights above the body's Y.
			_head.Y = Y - _headHeight*1.2f;
			_head.Update(gameTime);

			_eyes.X = _head.X;
			// The eyes sit half a head height plus 3 px below the head's top edge.
			_eyes.Y = _head.Y + _headHalfHeight + 3;
			_eyes.Update(gameTime);

			_bandana.X = _head.X;
			_bandana.Y = _head.Y;

			_sword.X = X;
			_sword.Y = Y;
			_sword.Update(gameTime);

			UpdateSwordScarf(gameTime);

			foreach (Sprite s in _levelUpSwords)
			{
				s.X = X;
				// The ghost swords share a hilt point a tenth of their height below the body's Y.
				s.Y = Y + _levelUpSwordHeight*0.1f;
				s.Update(gameTime);
			}

			if (_levelUpSwordFlash.Visible)
			{
				// Places the flash 0.8 sword heights along the first sword's rotation and turns it
				// to match, so it follows the blade tip through the spin.
				_levelUpSwordFlashPos = Utils.GetPointOnCircleEdge_Radians(_levelUpSwords[0].X, _levelUpSwords[0].Y, _levelUpSwords[0].Rotation, _levelUpSwordHeight*0.8f);
				_levelUpSwordFlash.X = _levelUpSwordFlashPos.X;
				_levelUpSwordFlash.Y = _levelUpSwordFlashPos.Y;
				_levelUpSwordFlash.Rotation = _levelUpSwords[0].Rotation;
				_levelUpSwordFlash.Update(gameTime);
			}

			foreach (Star star in _levelUpStars)
			{
				// Inactive stars are not updated.
				if (star.IsActive())
				{
					star.Update(gameTime);
				}
			}

			_txtLevelUp.Update(gameTime);
			_levelUpBadge.Update(gameTime);
		}

		private void UpdateSwordScarf(GameTime gameTime)
		{
			if (_levelUpSwordActive)
			{
				_swordScarfPos = _levelUpSwords[0].GetPosition();
			}
			else
			{
				// Because the sword's origin is its centre, half its height along its rotation is
				// the sword's end. That is where the scarf hangs.
				_swordScarfPos = Utils.GetPointOnCircleEdge_Degrees(_sword.X, _sword.Y, Utils.RadiansToDegrees(_sword.Rotation), _swordHalfHeight);
			}

			_swordScarf.X = _swordScarfPos.X;
			_swordScarf.Y = _swordScarfPos.Y;
			// Copying the bandana frame keeps the scarf colour in step with the bandana.
			_swordScarf.GotoFrame(_bandana.CurrentFrame);

			// Example with amplitude 15: the step is 3.75, so the angle goes 0, 3.75, … 15. At
			// 18.75 it clamps to 15 and the direction flips. Once the amplitude falls to 0.1 or
			// below, the rotation stays at its last value.
			if (_swordScarfAngleBase > 0.1f)
			{
				_swordScarfAngle += _swordScarfAngleBase * SWORD_SCARF_MOVE_SPEED * _swordScarfRotationDirection;
				if (Math.Abs(_swordScarfAngle) > _swordScarfAngleBase)
				{
					_swordScarfAngle = _swordScarfAngleBase * _swordScarfRotationDirection;
					_swordScarfRotationDirection *= -1;
				}
				_swordScarf.Rotation = Utils.DegreesToRadians(_swordScarfAngle);
				_swordScarfAngleBase -= SWORD_SCARF_MOVE_FRICTION;
			}
			_swordScarf.Update(gameTime);
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Drawn before the body, so the scarf and sword appear behind it outside level-up.
			if (!_levelUpSwordActive)
			{
				_swordScarf.Draw(gameTime, spriteBatch);
				_sword.Draw(gameTime, spriteBatch);
			}

			base.Draw(gameTime, spriteBatch);
			_head.Draw(gameTime, spriteBatch);
			_eyes.Draw(gameTime, spriteBatch);
			_bandana.Draw(gameTime, spriteBatch);
		}

		public void DrawTopLevelElements(GameTime gameTime, SpriteBatch spriteBatch)
		{
			if (_levelUpSwordActive)
			{
				_swordScarf.Draw(gameTime, spriteBatch);
				foreach (Sprite s in _levelUpSwords)
				{
					s.Draw(gameTime, spriteBatch);
				}
				// The flash is tinted with the colour the ninja is about to earn.
				_levelUpSwordFlash.DrawBlended(gameTime, spriteBatch, GetNextBandanaColor());
			}

			foreach (Star star in _levelUpStars)
			{
				star.Draw(gameTime, spriteBatch);
			}
			_txtLevelUp.Draw(gameTime, spriteBatch);
			_levelUpBadge.Draw(gameTime, spriteBatch);
		}

		public void AnimateOnBodyPartTrigger(int bodyPart)
		{
			// Base positions are taken on the first trigger, when the ninja is already at its
			// fighting spot. Each nudge tweens out from there and snaps back to it.
			if (_bodyBasePosition.X == 0)
			{
				_bodyBasePosition = new Vector2(X, Y);
			}
			if (_headBasePosition.X == 0)
			{
				_headBasePosition = new Vector2(_head.X, _head.Y);
			}

			// Each limb pushes the body 10 px toward it and the head 5 px the other way. For the
			// left hand, the body target is base + (-10,-10) and the head target is base + (5,5).
			// An unknown value reuses the previous targets.
			switch (bodyPart)
			{
				case GameScreen.BODY_PART_HAND_LEFT:
					_bodyMoveTo.X = _bodyBasePosition.X - 10;
					_bodyMoveTo.Y = _bodyBasePosition.Y - 10;
					_headMoveTo.X = _headBasePosition.X + 5;
					_headMoveTo.Y = _headBasePosition.Y + 5;
					break;
				case GameScreen.BODY_PART_HAND_RIGHT:
					_bodyMoveTo.X = _bodyBasePosition.X + 10;
					_bodyMoveTo.Y = _bodyBasePosition.Y - 10;
					_headMoveTo.X = _headBasePosition.X - 5;
					_headMoveTo.Y = _headBasePosition.Y + 5;
					break;
				case GameScreen.BODY_PART_FOOT_LEFT:
					_bodyMoveTo.X = _bodyBasePosition.X - 10;
					_bodyMoveTo.Y = _bodyBasePosition.Y + 10;
					_headMoveTo.X = _headBasePosition.X + 5;
					_headMoveTo.Y = _headBasePosition.Y - 5;
					break;
				case GameScreen.BODY_PART_FOOT_RIGHT:
					_bodyMoveTo.X = _bodyBasePosition.X + 10;
					_bodyMoveTo.Y = _bodyBasePosition.Y + 10;
					_headMoveTo.X = _headBasePosition.X - 5;
					_headMoveTo.Y = _headBasePosition.Y - 5;
					break;
			}
			TweenBody();
			TweenHead();
			TweenSword();

			// The scarf is only restarted once its swing has mostly decayed, so rapid triggers do
			// not keep snapping it back to angle 0.
			if (_swordScarfAngleBase < 1)
			{
				AnimateSwordScarf(Utils.GetRandomRangeInt(SWORD_SCARF_MOVE_DEGREES_MIN, SWORD_SCARF_MOVE_DEGREES_MAX), _swordRotationDirection);
			}
		}

		public void AnimateSwordScarf(float angleBase, int rotationDirection)
		{
			_swordScarfAngleBase = angleBase;
			_swordScarfRotationDirection = rotationDirection;
			// Resetting the angle starts the swing from centre, outward in the given direction.
			_swordScarfAngle = 0;
		}

		private void TweenBody()
		{
			// KillAllTweens also stops any entry or fall tween on the body. The nudge starts from
			// the base position, not from wherever the body is.
			KillAllTweens();
			TweenPosition = new Vector2Tweener(_bodyBasePosition, _bodyMoveTo, 0.3f, Linear.EaseNone);
			TweenPosition.Ended += delegate
			{
				TweenPosition = null;
				X = _bodyBasePosition.X;
				Y = _bodyBasePosition.Y;
			};
		}

		private void TweenHead()
		{
			_head.KillAllTweens();
			_head.TweenPosition = new Vector2Tweener(_headBasePosition, _headMoveTo, 0.3f, Linear.EaseNone);
			_head.TweenPosition.Ended += delegate
			{
				_head.TweenPosition = null;
				_head.X = _headBasePosition.X;
				_head.Y = _headBasePosition.Y;
			};
		}

		private void TweenSword()
		{
			_sword.KillAllTweens();
			// Adds 6–10 degrees in the current direction, clamps the result to 60–80, then flips
			// the direction. For example, 70 + 8 = 78, and the next call takes 6–10 off.
			_newSwordRotation = Utils.RadiansToDegrees(_sword.Rotation) + (Utils.GetRandomRangeFloat(6, 10) * _swordRotationDirection);
			if (_newSwordRotation > 80)
			{
				_newSwordRotation = 80;
			}
			else if (_newSwordRotation < 60)
			{
				_newSwordRotation = 60;
			}
			_swordRotationDirection *= -1;
		
			_sword.TweenRotation = new Tweener(_sword.Rotation, Utils.DegreesToRadians(_newSwordRotation), 0.3f, Linear.EaseNone);
			_sword.TweenRotation.Ended += delegate
			{
				_sword.TweenRotation = null;
			};
		}

		public float GetBandanaY()
		{
			return _bandana.Y;
		}

		public Color GetBandanaColor()
		{
			return BANDANA_COLORS[BandanaColorIdx];
		}

		public Color GetNextBandanaColor()
		{
			// At the last index, 5, there is no next colour, so the current one is returned.
			if (BandanaColorIdx < BANDANA_COLORS.Length-1)
			{
				return BANDANA_COLORS[BandanaColorIdx+1];
			}
			return BANDANA_COLORS[BandanaColorIdx];
		}

		public string GetBandanaColorName()
		{
			return BANDANA_COLOR_NAMES[BandanaColorIdx];
		}

		public string GetBandanaSymbolName()
		{
			return BANDANA_SYMBOL_NAMES[BandanaColorIdx];
		}

		public void EyesAttack()
		{
			// Any running eye animation and tweens are stopped first, so this flip is not
			// overridden by an earlier one.
			_eyes.StopAnimation();
			_eyes.KillAllTweens();
			// The eyes show the attack frame for 0.25 s, then flip back to the normal frame.
			_eyes.Animate(Ninja.EYE_FRAME_NORMAL, Ninja.EYE_FRAME_ATTACK, 0.25f, 0, Sprite.ANIMATION_TYPE_TWO_FRAME_FLIP_BACK);
		}

		public void EyesHit(int endFrame)
		{
			_eyes.StopAnimation();
			_eyes.KillAllTweens();
			_eyes.GotoFrame(Ninja.EYE_FRAME_HIT);
			// TweenGeneric serves only as a 0.8 s timer that holds the hit frame before the eyes
			// switch to endFrame.
			_eyes.TweenGeneric =  new Tweener(0, 1, 0.8f, Linear.EaseNone);
			_eyes.TweenGeneric.Ended += delegate
			{
				_eyes.TweenGeneric = null;
				_eyes.GotoFrame(endFrame);
			};
		}

		public void SetEyeFrame(int frame)
		{
			_eyes.StopAnimation();
			// Killing the eye tweens also stops a pending EyesHit timer.
			_eyes.KillAllTweens();
			_eyes.GotoFrame(frame);
		}
	}
}
