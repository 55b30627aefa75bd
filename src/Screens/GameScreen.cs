/*
 * Runs the game's single screen as an XNA drawable component on Android: the title scene, the
 * optional help text, get-ready, play, level-up, pause, dying and result states. SetState runs
 * each state's entry actions and then stores the new value in `_state`, and `Update` and `Draw`
 * branch on that value every frame. LoadContent reads the stored career stats, builds every
 * sprite, pool and Android view once, and then enters the title state. During play, HandleInput
 * turns touches into one of four body-part strikes, CheckForEnemySequence walks pre-generated
 * sequence strings to spawn pooled enemies, and the collision check adds score, costs lives or
 * ends the run. Timed steps are chained through tween `Ended` callbacks, many of them sharing
 * `_tweenPause`, and the `Ninja` calls back through the public NinjaCallback methods to move the
 * state on.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Gms.Ads;

using XNATweener;

using Drawing;
using Overlays;
using Components;
using GameObjects;

using FingaNinja;
using Managers;

using Color = Microsoft.Xna.Framework.Color;
using Point = Microsoft.Xna.Framework.Point;
using Uri = Android.Net.Uri;
using Button = Components.Button;

namespace Screens {
    public class GameScreen : DrawableGameComponent {

        /*
         * Social network integration enable/disable flag
         * Set to FALSE for testing
         */
        private const bool SOCIAL_NETWORKING_ENABLED = true;

        /*
         * Difficulty constants
         */
        private const int DIFFICULTY_MAX_OUT_SCORE = 250;
        /// <summary>
        /// Each BEG/END pair is passed, with the current score and the 0..DIFFICULTY_MAX_OUT_SCORE
        /// range, to a Utils scaling helper. The speed pair becomes the last argument of
        /// Enemy.Activate. The pause pairs are milliseconds added to CurrMillis between sequence
        /// steps: short after a spawned enemy, medium at a '\|' and long at the closing '*'.
        /// </summary>
        private const float ENEMY_SPEED_BEG = 1.6f;
        private const float ENEMY_SPEED_END = 0.9f;
        private const int ENEMY_SEQ_PAUSE_SHORT_BEG = 500;
        private const int ENEMY_SEQ_PAUSE_SHORT_END = 400;
        private const int ENEMY_SEQ_PAUSE_MEDIUM_BEG = 700;
        private const int ENEMY_SEQ_PAUSE_MEDIUM_END = 600;
        private const int ENEMY_SEQ_PAUSE_LONG_BEG = 900;
        private const int ENEMY_SEQ_PAUSE_LONG_END = 700;
        /// <summary>
        /// Size of the enemy pool. When all twelve are active, TriggerEnemy gets no enemy, and the
        /// sequence step is used up without spawning anything.
        /// </summary>
        private const int MAX_ENEMIES = 12;

        /**
         * Title scaling constants
         * */
        private const float TITLE_NINJA_SHADOW_SCALE_X_HIGH = .85f;
        /// <summary>
        /// Horizontal scale of the title ninja's shadow. LOW (1.15) is set while the ninja stands
        /// on the floor and HIGH (0.85) is the target at the top of the hover, so the shadow
        /// narrows as the ninja rises. HIGH also scales the shadow's vertical lift in
        /// InitTitleOverlay.
        /// </summary>
        private const float TITLE_NINJA_SHADOW_SCALE_X_LOW = 1.15f;

        /**
         * In-game body part button constants
         * */

        public const int BODY_PART_HAND_LEFT = 0;
        /// <summary>
        /// These indices, with the left hand as 0, address the matching entries of _bodyParts,
        /// _bodyPartHomeOffsets, _bodyPartAttackOffsets and _bodyPartActive, so all four arrays
        /// must keep this order. ShowHitText also uses them to pick the tilt of the hit text.
        /// </summary>
        public const int BODY_PART_HAND_RIGHT = 1;
        public const int BODY_PART_FOOT_LEFT = 2;
        public const int BODY_PART_FOOT_RIGHT = 3;

        /// <summary>
        /// Minimum gap between two strikes. It equals the 0.1 s outward tween plus the 0.15 s
        /// return tween in TriggerBodyPart, so a finger held on the bar fires a new strike just as
        /// the previous one has come home.
        /// </summary>
        private const int BODY_PART_TRIGGER_SPACING_MILLIS = 250;

        /// <summary>
        /// Degree range for the title sword scarf. UpdateTitleOverlay scales the ninja's Y, from
        /// the hover top down to its standing position, onto 14 down to -3 degrees, so the scarf
        /// tilts most at the top of the hover.
        /// </summary>
        private const int TITLE_NINJA_SWORD_SCARF_ROTATION_MIN = -3;
        private const int TITLE_NINJA_SWORD_SCARF_ROTATION_MAX = 14;

        /*
         * AdMob banner ad unit ID
         */
        private const string AD_MOB_UNIT_ID = "YOUR_ADMOB_AD_UNIT_ID";

        /*
         * Store URLs
         */
        private string GOOGLE_PLAY_MARKET_URL = "market://details?id=com.fensanex.finganinja";
        /// <summary>
        /// The rate button tries these in order: the market scheme first, then the web page if no
        /// activity can handle the first, then an error message.
        /// </summary>
        private string GOOGLE_PLAY_BROWSER_URL = "https://play.google.com/store/apps/details?id=com.fensanex.finganinja";

        /*
         * Game states
         */
        private float PAUSE_ZONE_Y;

        /// <summary>
        /// Values of _state. InPlay covers GET_READY, PLAYING, LEVEL_UP and DYING. PAUSED is drawn
        /// like play but gets no per-frame updates. INACTIVE makes Update return at once until
        /// LoadContent switches to TITLE.
        /// </summary>
        private const int STATE_INACTIVE = 0;
        private const int STATE_SHOW_HELP_TEXT = 1;
        private const int STATE_GET_READY = 2;
        private const int STATE_PLAYING = 3;
        private const int STATE_LEVEL_UP = 4;
        private const int STATE_GAME_PAUSED = 5;
        private const int STATE_DYING = 6;
        private const int STATE_GAME_OVER = 7;
        private const int STATE_TITLE = 8;

        /// <summary>
        /// _returnState holds the state that was running when the pause began. HandleInput writes
        /// it straight back into _state when the pause message is dismissed, so SetState's entry
        /// actions do not run again on resume.
        /// </summary>
        private int _state = STATE_INACTIVE;
        private int _returnState = STATE_INACTIVE;

        // Game platform references
        public GraphicsDevice GraphicsDevice { get; set; }
        public SpriteBatch SpriteBatch { get; set; }
        public PrimitiveBatch PrimitiveBatch { get; set; }

        // Overlays
        private Sprite _titleRoof;
        private Sprite _titlePillarLeft;
        private Sprite _titlePillarRight;
        private Sprite _titlePillarShadowLeft;
        private Sprite _titlePillarShadowRight;
        private Sprite _titlePillarUnlocksLeft;
        private Sprite _titlePillarUnlocksRight;
        private Sprite _titleNinja;
        /// <summary>
        /// _titleNinjaStartPos is captured after layout and restores the ninja on each title entry.
        /// Hover high and low bound the bobbing; high is the smaller Y, so it is higher on screen.
        /// _titleNinjaHoverMoveStep is the per-frame step, where 0 means no bobbing, and
        /// _titleNinjaNewY is scratch space for the next Y.
        /// </summary>
        private Vector2 _titleNinjaStartPos;
        private float _titleNinjaHoverHigh;
        private float _titleNinjaHoverLow;
        private float _titleNinjaHoverMoveStep;
        private float _titleNinjaNewY;
        private Sprite _titleNinjaSwordScarf;
        /// <summary>
        /// Offsets from the title ninja to its sword scarf. They are reapplied every title frame so
        /// the scarf follows the ninja while it hovers.
        /// </summary>
        private float _titleNinjaSwordScarfOffsetX;
        private float _titleNinjaSwordScarfOffsetY;
        /// <summary>
        /// Silhouette copies use the same textures as the coloured sprites and are drawn blended
        /// black on top of them. When the doors open they fade out, revealing the colours beneath.
        /// </summary>
        private Sprite _titleNinjaSilhouette;
        private Sprite _titleNinjaSwordScarfSilhouette;
        private Sprite _titleNinjaShadow;
        private Sprite _titleNinjaBacklight;
        private Sprite _titleDoorLeft;
        private Sprite _titleDoorRight;
        private Sprite _titleDoorFrameTop;
        private Sprite _titleDoorFrameBottom;

        private Button _btnPlay;
        private Button _btnRate;
        /// <summary>
        /// Only one of the two sound buttons is visible at a time. Which one depends on
        /// Game1.SettingSound, and only the visible one takes clicks in RegisterButtonClick.
        /// </summary>
        private Button _btnSoundOn;
        private Button _btnSoundOff;

        private TextSprite _txtBestScoreLabel;
        private TextSprite _txtBestScore;
        /// <summary>
        /// Title stat slot that alternates every 3 s between the number of games and the average
        /// score. _currStat selects which one is shown, and _nextStatChange is the CurrMillis
        /// deadline for the next switch.
        /// </summary>
        private TextSprite _txtStatLabel;
        private TextSprite _txtStat;
        private const int STAT_NUM_GAMES = 0;
        private const int STAT_AVERAGE_SCORE = 1;
        private int _currStat;
        private long _nextStatChange;

        private MultiLineTextSprite _helpText1;
        private TextSprite _helpText2;
        private Sprite[] _helpArrows;
        private Button _btnPlayFromHelp;

        /// <summary>
        /// Single message overlay used for the pause notice and for error notices. While it is
        /// visible, HandleInput sends every touch to it and nothing else reacts.
        /// </summary>
        private MessageOverlay _messageOverlay;

        // Results overlay

        private View _resultView;
        /// <summary>
        /// Android views inflated from the Result layout. They stay invisible on screen and are
        /// used only to render the image attached to a tweet in GetResultImageForTwitterPost.
        /// </summary>
        private Typeface _resultFont;
        private TextView _scoreText;
        private ImageView _levelNameImage;

        private Button _btnResultClose;
        private Button _btnResultPlay;
        private Button _btnResultFacebook;
        private Button _btnResultTwitter;
        /// <summary>
        /// One result overlay per bandana level, indexed by the ninja's BandanaColorIdx in
        /// ShowResult, so that index must stay within 0..5. _currResultOverlay stays null until the
        /// first game over.
        /// </summary>
        private Sprite[] _resultOverlays;
        private Sprite _currResultOverlay;
        private TextSprite _txtResultOverlayScore;
        private Sprite _resultOverlayLevelNames;

        /// <summary>
        /// 
        /// GAME OBJECTS
        /// 
        /// </summary>

        // HUD
        private int _score;
        private TextSprite _txtInGameScore;
        private TextSprite _txtInGameBestScore;
        private TextSprite _txtTapToPause;
        /// <summary>
        /// Three life icons. DrawHUD draws only the first _numLives of them, so the life count must
        /// stay within 0..3.
        /// </summary>
        private Sprite[] _liveIcons;
        private int _numLives;
        /// <summary>
        /// Career values are loaded from storage in LoadContent and written back in UpdateStats.
        /// _gameDurationMillis counts only time spent in an in-play state of the current run; help
        /// and pause time are left out.
        /// </summary>
        private int _bestBandanaLevel;
        private int _bestScore;
        private int _totalScore;
        private int _numGames;
        private int _totalGameTimeSecs;
        private long _gameDurationMillis;

        // Ninja

        private Ninja _ninja;

        /// <summary>
        /// Four strike sprites. Home offsets place them at the ninja's sides, and attack offsets
        /// push each one diagonally outward. _bodyPartActive marks a part whose strike is in flight
        /// and can still register one hit.
        /// </summary>
        private Sprite[] _bodyParts;
        private Vector2[] _bodyPartHomeOffsets;
        private Vector2[] _bodyPartAttackOffsets;
        private bool[] _bodyPartActive = new bool[4];

        // Enemies / attackers

        private Enemy[] _enemies;
        /// <summary>
        /// _enemyToTrigger is scratch space for TriggerEnemy. The start and end tables are indexed
        /// by the digit of a sequence step: 0 is top-left, 1 top-right, 2 bottom-left and 3
        /// bottom-right.
        /// </summary>
        private Enemy _enemyToTrigger;
        private Vector2[] _enemyStartPositions;
        private Vector2[] _enemyEndPositions;
        /// <summary>
        /// Index of the previous fugu colour in FUGU_SPLAT_COLORS and FUGU_HIT_TEXT_COLORS.
        /// TriggerEnemy never gives two fugus in a row the same colour.
        /// </summary>
        private int _lastFuguColor;

        /// <summary>
        /// _enemyThatHitNinja is a clone of the enemy that struck the body. It is kept at a fixed Y
        /// offset from the ninja and drawn with the hit burst until a timer hides it, or until the
        /// next run clears it.
        /// </summary>
        private Sprite _ninjaHitPoint;
        private Sprite _enemyThatHitNinja;
        private float _enemyThatHitNinjaYOffset;

        // Button sequences

        string[] SEQUENCES_10 = new string[]
            {
                "000111|3210*", "333222|0123*",
                "0123|3210|23*", "3210|0123|10*",
                "221|330|0312*", "330|221|1203*"
            };
        /// <summary>
        /// Sequence format: each digit 0–3 spawns one enemy from that start position, '\|' inserts
        /// a medium pause, and the final '*' a long pause before the next sequence. The number in a
        /// pool's name is its point value and equals its digit count. GetNumPointsInSequence
        /// recovers it from the length: the 10-point strings are 12 or 13 characters, the 20-point
        /// ones 23 and the 30-point ones 32.
        /// </summary>
        string[] SEQUENCES_20 = new string[]
            {
                "000111|222333|01012323*", "000333|111222|02021313*",
                "333222|111000|32321010*", "222111|333000|13130202*",
                "00113210|11002301|2233*", "01010001|20310213|0011*",
                "23232223|02132031|2233*"
            };
        string[] SEQUENCES_30 = new string[]
            {
                "2310013222001133|22333232323230*", "0101101032233322|01110012323323*",
                "012321001232100|201310220131022*", "000111222333201|102333222111000*",
                "203102130000111|312013021111000*", "021320312013102|332213020132332*"
            };
        /// <summary>
        /// _sequences[level] lists the sequence strings for that level, ending with "EOL". The
        /// entry after the last level holds only "EOG".
        /// </summary>
        string[][] _sequences;
        /// <summary>
        /// Points per level. Each entry becomes one level in GenerateSequences, and once
        /// BandanaColorIdx reaches this array's length (5), CheckForEnemySequence switches to
        /// endless random sequences.
        /// </summary>
        int[] LEVEL_UP_POINTS = new int[] { 30, 40, 80, 150, 200 };
        /// <summary>
        /// Previous pick of each pool, so that GetRandomSequenceFrom10, From20 and From30 never
        /// return the same string twice in a row.
        /// </summary>
        string _lastRandomSequenceFrom10 = null;
        string _lastRandomSequenceFrom20 = null;
        string _lastRandomSequenceFrom30 = null;

        /// <summary>
        /// _showPauseMessage is set only by the help state, so the tap-to-pause hint appears only
        /// in runs that started with help.
        /// </summary>
        private bool _helpTextHasBeenDisplayed;
        private bool _showPauseMessage;

        /// <summary>
        /// Cursor into the current level. _currSequenceIdx selects the sequence and
        /// _currSequenceCharIdx the step within it. _currSequence is null between sequences, and
        /// _nextEnemySequenceCheck is the CurrMillis time at which the next step may run.
        /// </summary>
        string _currSequence = null;
        int _currSequenceIdx = 0;
        string _currSequenceChar = null;
        int _currSequenceCharIdx = 0;
        long _nextEnemySequenceCheck = 0;

        // Enemy types
        private Sprite _flappyFront;                    // Type 8
        private Feather[] _flappyFeathers;              // Type 8 feathers

        /// <summary>
        /// _forceFugu arms a fugu once the score sits on a positive multiple of 10. _triggerFlappy
        /// makes the next spawned enemy a flappy. _nextBombAllowed keeps bombs at least 4000 ms
        /// apart.
        /// </summary>
        private bool _forceFugu = false;
        private bool _triggerFlappy = false;            // Set to true if next enemy should be a flappy
        private long _nextBombAllowed = 0;              // Bomb is restricted

        // Color values for Fugu hit splats
        Microsoft.Xna.Framework.Color[] FUGU_SPLAT_COLORS = new Microsoft.Xna.Framework.Color[]
            {
                new Microsoft.Xna.Framework.Color(102, 51, 204),
                new Microsoft.Xna.Framework.Color(0, 153, 51),
                new Microsoft.Xna.Framework.Color(255, 204, 0),
                new Microsoft.Xna.Framework.Color(204, 0, 153)
            };

        // Color values for Fugu hit texts
        Microsoft.Xna.Framework.Color[] FUGU_HIT_TEXT_COLORS = new Microsoft.Xna.Framework.Color[]
            { Microsoft.Xna.Framework.Color.Blue, Microsoft.Xna.Framework.Color.Green, Microsoft.Xna.Framework.Color.Orange, Microsoft.Xna.Framework.Color.DeepPink };

        private Sprite _background;
        private Sprite _buttonBackground;
        private Sprite _getReady;
        private Sprite _triggerFootLeft;
        private Sprite _triggerFootRight;
        private Sprite _triggerHandLeft;
        private Sprite _triggerHandRight;
        /// <summary>
        /// Earliest CurrMillis at which another strike may start, pushed forward by
        /// BODY_PART_TRIGGER_SPACING_MILLIS on every strike.
        /// </summary>
        private long _nextBodyPartTrigger;

        /// <summary>
        /// Effect pools. An item is reused only once it is no longer visible or active, and a
        /// request that finds none free is silently skipped.
        /// </summary>
        private HitText[] _hitText;
        private Splat[] _splats;
        private SmokeCloud[] _smokeClouds;
        private FragmentableSprite[] _bottleSmashed;

        /// <summary>
        /// Single shared timer. The help text steps, the title door delay, the post-hit clone
        /// timeout and PauseThenSetState all assign it, so each new assignment drops the pending
        /// Ended callback of the previous tween. Update advances it every frame in every state
        /// except INACTIVE, pause included.
        /// </summary>
        private Tweener _tweenPause;

        // Debug

        public TextSprite _txtDebug;

        // Touch

        private TouchCollection _touches;
        /// <summary>
        /// Position of the first touch this frame, in device pixels. HandleInput fills it in, and
        /// CheckForPause and RegisterButtonClick read it.
        /// </summary>
        private Point _touchPoint = new Point(0, 0);

        // Screen shake

        public RenderTarget2D _shakeRenderTarget;
        /// <summary>
        /// Shake state. _shakeMillis counts down from _shakeMillisInitial and the offsets shrink in
        /// proportion, while the X sign flips every frame so the picture jitters from side to side.
        /// _shakeRenderTarget receives the frame while _shaking is true.
        /// </summary>
        public bool _shaking;
        private long _shakeMillis;
        private long _shakeMillisInitial;
        private int _xShake;
        private int _yShake;
        private int _xShakeInitial;
        private int _yShakeInitial;

        /// <summary>
        /// Presets for ShakeScreen(int): LIGHT is 900 ms at 10 px, MEDIUM 1500 ms at 16 px and
        /// HEAVY 1800 ms at 25 px of horizontal amplitude.
        /// </summary>
        public const int SHAKE_TYPE_LIGHT = 0;
        public const int SHAKE_TYPE_MEDIUM = 1;
        public const int SHAKE_TYPE_HEAVY = 2;

        // Misc

        protected long CurrMillis { get; set; }

        public GameScreen(Game game)
            : base(game) {
            // The graphics device is taken from the game here. LoadContent creates SpriteBatch and
            // PrimitiveBatch only if none were supplied.
            this.GraphicsDevice = game.GraphicsDevice;
            // With no gestures enabled, TouchPanel.GetState returns raw touch locations, which
            // HandleInput reads every frame.
            TouchPanel.EnabledGestures = GestureType.None;
        }

        #region Public Methods

        /// <summary>
        /// Media loading.
        /// Place code to instantiate texture / models / etc here.
        /// </summary>
        public void LoadContent() {
            // The batches are created only when missing, so a caller may assign shared ones before
            // LoadContent runs.
            if (this.SpriteBatch == null) {
                this.SpriteBatch = new SpriteBatch(GraphicsDevice);
            }
            if (this.PrimitiveBatch == null) {
                this.PrimitiveBatch = new PrimitiveBatch(GraphicsDevice);
            }

            // RootLayout must be set before InitResultOverlay, which adds the banner layout and
            // the result view to it.
            RootLayout = ((Activity)Game.Activity).FindViewById<FrameLayout>(Android.Resource.Id.Content);
            // Storage is loaded before the initialisers because InitTitleOverlay sets the sound
            // buttons from Game1.SettingSound. A stored sound value of 1 means on, and any other
            // value means off.
            Game1.StorageManager.LoadAllDataFromLocalStorage();
            Game1.SettingSound = Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_SOUND) == 1;
            _bestBandanaLevel = Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_BANDANA_COLOR);
            _bestScore = Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_BEST_SCORE);
            _totalScore = Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_TOTAL_SCORE);
            _numGames = Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_NUM_GAMES);
            _totalGameTimeSecs = Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_TOTAL_GAME_TIME);

            // Ninja

            InitNinja();

            // Enemies

            InitEnemies();

            // HUD

            InitHUD();

            // PAUSE Help text

            InitHelpText();

            // Title overlay

            InitTitleOverlay();

            // Result overlay

            InitResultOverlay();

            // Debug

            _txtDebug = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_32), Color.White);
            // Debug text with a top-left origin at the screen corner. It starts empty.
            _txtDebug.Text = string.Empty;
            _txtDebug.Origin = new Vector2(0, 0);
            _txtDebug.X = 0;
            _txtDebug.Y = 0;
            _txtDebug.Visible = true;

            // Leaving STATE_INACTIVE here is what lets Update start running, and the title entry
            // also starts the door sequence. The init order above matters: InitHUD must run before
            // InitHelpText, which positions help items from the button bar and the trigger
            // buttons.
            SetState(STATE_TITLE);
        }

        /// <summary>
        /// Dropping the shake target makes DrawShake create a new one at the current DEVICE size
        /// the next time it draws.
        /// </summary>
        public void ClearRenderTargets() {
            _shakeRenderTarget = null;
        }

        #endregion

        #region Private Initializers

        private void InitNinja() {
            // The body is 110x110, and every offset below is computed from its position and size
            // at this moment.
            _ninja = new Ninja(this, Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_BODY), 110, 110);

            _bodyParts = new Sprite[4] {
            new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_HAND_LEFT), 60, 60),
            new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_HAND_RIGHT), 60, 60),
            new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_FOOT_LEFT), 68, 68),
            new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_FOOT_RIGHT), 68, 68)
        };

            // Centred origins make the offsets address the middle of each part. The collision
            // rectangle is resized by the 1.2 factor used for strike hits.
            foreach (Sprite bodyPart in _bodyParts) {
                bodyPart.Origin = new Vector2((bodyPart.Width / 2), (bodyPart.Height / 2));
                bodyPart.ResizeCollisionRect(1.2f);
            }

            // Hands sit half a width to each side and 0.35 of the height above the ninja's
            // position; feet sit half a width out and half a height below. For a 110x110 body that
            // is ±55 and -38.5 for the hands and ±55 and +55 for the feet. The offsets include the
            // ninja's X and Y as read here, and UpdateNinja and GetBodyPartOffset add the current
            // position on top.
            _bodyPartHomeOffsets = new Vector2[4] {
            new Vector2(_ninja.X - (_ninja.Width * 0.5f), _ninja.Y - (_ninja.Height * 0.35f)),
            new Vector2(_ninja.X + (_ninja.Width * 0.5f), _ninja.Y - (_ninja.Height * 0.35f)),
            new Vector2(_ninja.X - (_ninja.Width * 0.5f), _ninja.Y + (_ninja.Height * 0.50f)),
            new Vector2(_ninja.X + (_ninja.Width * 0.5f), _ninja.Y + (_ninja.Height * 0.50f))
        };

            // Strikes travel three quarters of the ninja's width (82.5 for a width of 110) on both
            // axes: the hands go up and outward, the feet down and outward.
            float attackDist = _ninja.Width * 0.75f;

            _bodyPartAttackOffsets = new Vector2[4] {
            new Vector2(_bodyPartHomeOffsets[0].X - attackDist, _bodyPartHomeOffsets[0].Y - attackDist),
            new Vector2(_bodyPartHomeOffsets[1].X + attackDist, _bodyPartHomeOffsets[1].Y - attackDist),
            new Vector2(_bodyPartHomeOffsets[2].X - attackDist, _bodyPartHomeOffsets[2].Y + attackDist),
            new Vector2(_bodyPartHomeOffsets[3].X + attackDist, _bodyPartHomeOffsets[3].Y + attackDist)
        };

            // HIT POINT 

            _ninjaHitPoint = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_NINJA_HIT_POINT), 65, 65);
            // The hit burst is centred on the point it marks and stays hidden until
            // TriggerHitPoint shows it.
            _ninjaHitPoint.Origin = new Vector2(_ninjaHitPoint.Width / 2, _ninjaHitPoint.Height / 2);
            _ninjaHitPoint.Visible = false;
        }

        protected void InitEnemies() {
            // All enemies are built up front and reused. GetNextAvailableEnemy hands out the first
            // one that reports itself inactive.
            _enemies = new Enemy[MAX_ENEMIES];
            for (int i = 0; i < _enemies.Length; i++) {
                Enemy e = new Enemy();
                _enemies[i] = e;
            }

            // Six smoke clouds fire together when a bomb is struck, and TriggerSmokeClouds spreads
            // them 60 degrees apart.
            _smokeClouds = new SmokeCloud[6];
            for (int i = 0; i < _smokeClouds.Length; i++) {
                _smokeClouds[i] = new SmokeCloud(Game1.GetTexture(Game1.TEXTURE_GAME_SMOKE), 200, 180);
                _smokeClouds[i].Visible = false;
            }

            // Up to six smashed bottles can animate at once. A further bottle hit while all six
            // are active shows no shards.
            _bottleSmashed = new FragmentableSprite[6];
            for (int i = 0; i < _bottleSmashed.Length; i++) {
                _bottleSmashed[i] = new FragmentableSprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_BOTTLE_SMASHED), 65, 65, 6);
            }

            // There is only one flappy close-up sprite, so a second flappy hit restarts the same
            // animation from its new start point.
            _flappyFront = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_FLAPPY_FRONT), 500, 300);
            _flappyFront.Origin = new Vector2(_flappyFront.Width / 2, _flappyFront.Height / 2);

            // Three feathers, which TriggerFlappyFeathers places around the close-up when it
            // lands.
            _flappyFeathers = new Feather[3];
            for (int i = 0; i < _flappyFeathers.Length; i++) {
                _flappyFeathers[i] = new Feather(Game1.GetTexture(Game1.TEXTURE_GAME_ENEMY_FLAPPY_FEATHER), 174, 70);
            }
        }

        private void InitHUD() {
            // A 1200-square background centred horizontally at Y 400. DrawBackground stretches it
            // vertically.
            _background = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_BACKGROUND), 1200, 1200);
            _background.Origin = new Vector2(_background.Width / 2, _background.Height / 2);
            _background.X = Game1.BASE_DEVICE_CENTER_X;
            _background.Y = 400;

            // The button bar is anchored to the bottom of the screen. Its Y is the reference for
            // the pause zone, the help arrows and the help play button.
            _buttonBackground = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_BUTTON_BACKGROUND), 640, 180);
            _buttonBackground.Origin = new Vector2(0, 0);
            _buttonBackground.X = 0;
            _buttonBackground.Y = Utils.GetYRelativeToBottomOfScreen(_buttonBackground.Height);
            _buttonBackground.Visible = true;

            // The pause boundary sits 50 base units above the bar and is multiplied by
            // DeviceScale.Y because HandleInput compares it with raw touch Y. Touches at or above
            // it pause, and touches below it strike.
            PAUSE_ZONE_Y = (_buttonBackground.Y - 50) * Game1.DeviceScale.Y;

            // Get-ready banner centred at Y 400. It is scaled and faded in the GET_READY entry.
            _getReady = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_GET_READY), 360, 360);
            _getReady.Origin = new Vector2(_getReady.Width / 2, _getReady.Height / 2);
            _getReady.X = Game1.BASE_DEVICE_CENTER_X;
            _getReady.Y = 400;
            _getReady.Visible = false;

            // The in-game score is centred horizontally. UpdateHUD re-centres its origin every
            // frame as the digits change.
            _txtInGameScore = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_61), Game1.COLOR_TEXT_1);
            _txtInGameScore.X = Game1.BASE_DEVICE_CENTER_X;
            _txtInGameScore.Y = 50;
            _txtInGameScore.Visible = true;

            // Only the Y of the HI text is set here. UpdateBestScore sets its text, origin and
            // right-aligned X.
            _txtInGameBestScore = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_34), Game1.COLOR_TEXT_4);
            _txtInGameBestScore.Y = 10;
            _txtInGameBestScore.Visible = true;

            _txtTapToPause = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_32), Game1.COLOR_TEXT_4);
            _txtTapToPause.Text = "TAP ANYWHERE TO PAUSE";
            // The origin is taken after the text is set, so the centring uses the width of this
            // exact string.
            _txtTapToPause.Origin = new Vector2(_txtTapToPause.Width / 2, _txtTapToPause.Height / 2);
            _txtTapToPause.X = Game1.BASE_DEVICE_CENTER_X;
            _txtTapToPause.Y = Utils.GetYRelativeToBottomOfScreen(_buttonBackground.Height + _txtTapToPause.Height);
            _txtTapToPause.Visible = false;

            // Three life icons, 45 units apart starting at X 30, each shown at 20% scale with a
            // top-centre origin.
            _liveIcons = new Sprite[3];
            _liveIcons[0] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_LIVES_ICON), 200, 200);
            _liveIcons[0].Scale = new Vector2(.2f, .2f);
            _liveIcons[0].Origin = new Vector2(_liveIcons[0].Width / 2, 0);
            _liveIcons[0].X = 30;
            _liveIcons[0].Y = 7;

            _liveIcons[1] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_LIVES_ICON), 200, 200);
            _liveIcons[1].Scale = new Vector2(.2f, .2f);
            _liveIcons[1].Origin = new Vector2(_liveIcons[1].Width / 2, 0);
            _liveIcons[1].X = 75;
            _liveIcons[1].Y = 7;

            _liveIcons[2] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_LIVES_ICON), 200, 200);
            _liveIcons[2].Scale = new Vector2(.2f, .2f);
            _liveIcons[2].Origin = new Vector2(_liveIcons[2].Width / 2, 0);
            _liveIcons[2].X = 120;
            _liveIcons[2].Y = 7;

            // The four buttons sit at X 80, 240, 400 and 560, in the order left foot, left hand,
            // right hand, right foot. These are the centres of four 160-wide columns, matching the
            // quarter-width touch columns HandleInput maps to the same parts.
            _triggerFootLeft = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_BTN_FOOT_LEFT), 160, 160);
            _triggerFootLeft.Origin = new Vector2(_triggerFootLeft.Width / 2, 0);
            _triggerFootLeft.X = 80;
            _triggerFootLeft.Y = Utils.GetYRelativeToBottomOfScreen(_triggerFootLeft.Height + 5);

            _triggerHandLeft = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_BTN_HAND_LEFT), 160, 160);
            _triggerHandLeft.Origin = new Vector2(_triggerHandLeft.Width / 2, 0);
            _triggerHandLeft.X = 240;
            _triggerHandLeft.Y = Utils.GetYRelativeToBottomOfScreen(_triggerHandLeft.Height + 5);

            _triggerHandRight = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_BTN_HAND_RIGHT), 160, 160);
            _triggerHandRight.Origin = new Vector2(_triggerHandRight.Width / 2, 0);
            _triggerHandRight.X = 400;
            _triggerHandRight.Y = Utils.GetYRelativeToBottomOfScreen(_triggerHandRight.Height + 5);

            _triggerFootRight = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_BTN_FOOT_RIGHT), 160, 160);
            _triggerFootRight.Origin = new Vector2(_triggerFootRight.Width / 2, 0);
            _triggerFootRight.X = 560;
            _triggerFootRight.Y = Utils.GetYRelativeToBottomOfScreen(_triggerFootRight.Height + 5);

            // Indices 0 and 1 enter from the left and right edges at Y 80 and head for the centre
            // at Y 400. Indices 2 and 3 enter at Y 700 and head for the centre at Y 380.
            _enemyStartPositions = new Vector2[] {
                new Vector2(0, 80), new Vector2(Game1.BASE_DEVICE_WIDTH, 80), new Vector2(0, 700), new Vector2(Game1.BASE_DEVICE_WIDTH, 700)
            };
            _enemyEndPositions = new Vector2[] {
                new Vector2(Game1.BASE_DEVICE_CENTER_X, 400), new Vector2(Game1.BASE_DEVICE_CENTER_X, 400),
                new Vector2(Game1.BASE_DEVICE_CENTER_X, 380), new Vector2(Game1.BASE_DEVICE_CENTER_X, 380)
            };

            // Ten hit texts are pooled; GetNextAvailableHitText returns the first one that is not
            // visible.
            _hitText = new HitText[10];
            for (int i = 0; i < _hitText.Length; i++) {
                _hitText[i] = new HitText(Game1.GetTexture(Game1.TEXTURE_GAME_HIT_TEXT), 290, 84);
                _hitText[i].Origin = new Vector2(_hitText[i].Width / 2, _hitText[i].Height / 2);
                _hitText[i].Visible = false;
            }

            // Three splats, each locked to its own frame (1 to 3). GetSplatPositions returns
            // exactly three positions, one for each splat.
            _splats = new Splat[3];
            for (int i = 0; i < _splats.Length; i++) {
                _splats[i] = new Splat(Game1.GetTexture(Game1.TEXTURE_GAME_SPLATS), 400, 400);
                _splats[i].Origin = new Vector2(_splats[i].Width / 2, _splats[i].Height / 2);
                _splats[i].GotoFrame(i + 1);
                _splats[i].Visible = false;
            }

            // The overlay starts hidden; its Init calls for pause and errors supply the content.
            _messageOverlay = new MessageOverlay();
            _messageOverlay.Visible = false;
        }

        private void InitHelpText() {
            // Three help lines centred at 30% of the screen height. The single strike line below
            // them appears later in the help animation.
            _helpText1 = new MultiLineTextSprite(Game1.GetFont(Game1.FONT_04B24_PT_34), Game1.COLOR_TEXT_4, new string[] { "HIT THE CORRECT BUTTONS", "TO PUNCH AND KICK", "INCOMING PROJECTILES" });
            _helpText1.X = Game1.BASE_DEVICE_CENTER_X;
            _helpText1.Y = Game1.BASE_DEVICE_HEIGHT * 0.3f;

            _helpText2 = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_34), Game1.COLOR_TEXT_1);
            _helpText2.Text = "3 STRIKES AND YOU'RE OUT!";
            _helpText2.Origin = new Vector2(_helpText2.GetTextSize().X / 2, 0); // Correctly center text horizontally
            _helpText2.X = Game1.BASE_DEVICE_CENTER_X;
            // The second help line starts where the first block ends.
            _helpText2.Y = _helpText1.Y + _helpText1.Height;

            // One tutorial arrow per trigger button. They start at the bar's Y, and the help state
            // moves them up and then bounces them back down.
            _helpArrows = new Sprite[4];
            for (int i = 0; i < _helpArrows.Length; i++) {
                _helpArrows[i] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_TUTORIAL_ARROW), 70, 70);
                _helpArrows[i].Origin = new Vector2(_helpArrows[i].Width / 2, _helpArrows[i].Height / 2);
                _helpArrows[i].Y = _buttonBackground.Y;
            }
            // Each arrow takes the X of one trigger button, so all four buttons get an arrow
            // whatever the order of the indices.
            _helpArrows[0].X = _triggerFootLeft.X;
            _helpArrows[1].X = _triggerHandLeft.X;
            _helpArrows[2].X = _triggerFootRight.X;
            _helpArrows[3].X = _triggerHandRight.X;

            _btnPlayFromHelp = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_TITLE_BTN_PLAY), 170, 170);
            _btnPlayFromHelp.Origin = new Vector2(_btnPlayFromHelp.Width / 2, _btnPlayFromHelp.Height / 2);
            _btnPlayFromHelp.X = Game1.BASE_DEVICE_CENTER_X;
            // The help play button is centred vertically in the gap between the bottom of the
            // second help line and the top of the button bar.
            float y = _helpText2.Y + _helpText2.Height;
            _btnPlayFromHelp.Y = y + ((_buttonBackground.Y - y) / 2);
            _btnPlayFromHelp.Visible = false;
        }

        private void InitTitleOverlay() {
            // The title scene is stacked top to bottom: roof, pillars, pillar shadows, door frame,
            // doors and bottom frame. Heights go through GetCorrectlyScaledHeight so each piece
            // starts where the one above it ends on screen.
            _titleRoof = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_ROOF), 640, 263);
            _titleRoof.Origin = new Vector2(_titleRoof.Width / 2, 0);
            _titleRoof.X = Game1.BASE_DEVICE_CENTER_X;
            _titleRoof.Y = 0;

            _titlePillarLeft = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_PILLAR_LEFT), 140, 520);
            // The left pillar has a right-edge origin and the right pillar a left-edge origin.
            // With X at width + 20 and at screen width - width - 20, both pillars end up 20 units
            // in from their screen edges.
            _titlePillarLeft.Origin = new Vector2(_titlePillarLeft.Width, 0);
            _titlePillarLeft.X = _titlePillarLeft.Width + 20;
            _titlePillarLeft.Y = _titleRoof.Y + Utils.GetCorrectlyScaledHeight(_titleRoof.Height);

            _titlePillarRight = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_PILLAR_RIGHT), 140, 520);
            _titlePillarRight.Origin = new Vector2(0, 0);
            _titlePillarRight.X = Game1.BASE_DEVICE_WIDTH - _titlePillarLeft.Width - 20;
            _titlePillarRight.Y = _titleRoof.Y + Utils.GetCorrectlyScaledHeight(_titleRoof.Height);

            _titlePillarShadowLeft = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_PILLAR_SHADOW_LEFT), 167, 305);
            _titlePillarShadowLeft.Origin = new Vector2(_titlePillarShadowLeft.Width, 0);
            _titlePillarShadowLeft.X = _titlePillarLeft.X;
            _titlePillarShadowLeft.Y = _titlePillarLeft.Y + Utils.GetCorrectlyScaledHeight(_titlePillarLeft.Height);

            _titlePillarShadowRight = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_PILLAR_SHADOW_RIGHT), 167, 305);
            _titlePillarShadowRight.Origin = new Vector2(0, 0);
            _titlePillarShadowRight.X = _titlePillarRight.X;
            _titlePillarShadowRight.Y = _titlePillarRight.Y + Utils.GetCorrectlyScaledHeight(_titlePillarRight.Height);
            
            
            // The unlock plaques are centred on their pillars, horizontally and halfway down the
            // pillar's scaled height. SetTitleObjectsToBandanaColor picks their frames.
            _titlePillarUnlocksLeft = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_PILLAR_UNLOCKS_LEFT), 72, 270);
            _titlePillarUnlocksLeft.Origin = new Vector2(_titlePillarUnlocksLeft.Width / 2, _titlePillarUnlocksLeft.Height / 2);
            _titlePillarUnlocksLeft.X = _titlePillarLeft.X - (_titlePillarLeft.Width / 2);
            _titlePillarUnlocksLeft.Y = _titlePillarLeft.Y + (Utils.GetCorrectlyScaledHeight(_titlePillarLeft.Height) / 2);
            
            _titlePillarUnlocksRight = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_PILLAR_UNLOCKS_RIGHT), 72, 270);
            _titlePillarUnlocksRight.Origin = new Vector2(_titlePillarUnlocksRight.Width / 2, _titlePillarUnlocksRight.Height / 2);
            _titlePillarUnlocksRight.X = _titlePillarRight.X + (_titlePillarRight.Width / 2);
            _titlePillarUnlocksRight.Y = _titlePillarRight.Y + (Utils.GetCorrectlyScaledHeight(_titlePillarRight.Height) / 2);
            
            
            _titleDoorFrameTop = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_DOOR_FRAME_TOP), 640, 50);
            _titleDoorFrameTop.Origin = new Vector2(0, 0);
            _titleDoorFrameTop.X = 0;
            _titleDoorFrameTop.Y = _titlePillarLeft.Y;

            // The left door has a left-edge origin and the right door a right-edge origin.
            // SetState places them at X 0 and at the screen width, closed, and TitleOpenDoors
            // slides each one three quarters of its width past its edge.
            _titleDoorLeft = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_DOOR), 320, 450);
            _titleDoorLeft.Origin = new Vector2(0, 0);
            _titleDoorLeft.Y = _titleDoorFrameTop.Y + Utils.GetCorrectlyScaledHeight(_titleDoorFrameTop.Height);

            _titleDoorRight = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_DOOR), 320, 450);
            _titleDoorRight.Origin = new Vector2(_titleDoorRight.Width, 0);
            _titleDoorRight.Y = _titleDoorLeft.Y;

            _titleDoorFrameBottom = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_DOOR_FRAME_BOTTOM), 640, 150);
            _titleDoorFrameBottom.Origin = new Vector2(0, 0);
            _titleDoorFrameBottom.X = 0;
            _titleDoorFrameBottom.Y = _titleDoorLeft.Y + Utils.GetCorrectlyScaledHeight(_titleDoorLeft.Height);

            // The shadow is raised above the bottom frame by its scaled height times 0.85. The
            // ninja's feet (bottom-centre origin) are raised by the same amount above the door
            // bottom, so the ninja stands on its shadow.
            _titleNinjaShadow = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_NINJA_SHADOW), 180, 40);
            _titleNinjaShadow.Origin = new Vector2(_titleNinjaShadow.Width / 2, _titleNinjaShadow.Height / 2);
            _titleNinjaShadow.X = Game1.BASE_DEVICE_CENTER_X;
            float ninjaShadowYOffset = Utils.GetCorrectlyScaledHeight(_titleNinjaShadow.Height) * TITLE_NINJA_SHADOW_SCALE_X_HIGH;
            _titleNinjaShadow.Y = _titleDoorFrameBottom.Y - ninjaShadowYOffset;

            _titleNinja = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_NINJAS), 360, 380);
            _titleNinja.Origin = new Vector2(_titleNinja.Width / 2, _titleNinja.Height);
            _titleNinja.X = Game1.BASE_DEVICE_CENTER_X;
            _titleNinja.Y = _titleDoorLeft.Y + Utils.GetCorrectlyScaledHeight(_titleDoorLeft.Height) - ninjaShadowYOffset;

            _titleNinjaSilhouette = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_NINJAS), 360, 380);
            _titleNinjaSilhouette.Origin = new Vector2(_titleNinjaSilhouette.Width / 2, _titleNinjaSilhouette.Height);
            _titleNinjaSilhouette.X = _titleNinja.X;
            _titleNinjaSilhouette.Y = _titleNinja.Y;

            // The scarf offset is 137 base units across and a scaled 214 up from the ninja's
            // bottom-centre origin. The silhouette copy starts at the same spot.
            _titleNinjaSwordScarfOffsetX = 137;
            _titleNinjaSwordScarfOffsetY = Utils.GetCorrectlyScaledHeight(-214);
            _titleNinjaSwordScarf = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_NINJA_SWORD_SCARFS), 80, 126);
            _titleNinjaSwordScarf.Origin = new Vector2(_titleNinjaSwordScarf.Width / 2, 0);
            _titleNinjaSwordScarf.X = _titleNinja.X + _titleNinjaSwordScarfOffsetX;
            _titleNinjaSwordScarf.Y = _titleNinja.Y + _titleNinjaSwordScarfOffsetY;

            _titleNinjaSwordScarfSilhouette = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_NINJA_SWORD_SCARFS), 80, 126);
            _titleNinjaSwordScarfSilhouette.Origin = new Vector2(_titleNinjaSwordScarfSilhouette.Width / 2, 0);
            _titleNinjaSwordScarfSilhouette.X = _titleNinjaSwordScarf.X;
            _titleNinjaSwordScarfSilhouette.Y = _titleNinjaSwordScarf.Y;

            _titleNinjaBacklight = new Sprite(Game1.GetTexture(Game1.TEXTURE_TITLE_NINJA_BACKLIGHT), 640, 450);
            _titleNinjaBacklight.Origin = new Vector2(_titleNinjaBacklight.Width / 2, 0);
            _titleNinjaBacklight.X = Game1.BASE_DEVICE_CENTER_X;
            _titleNinjaBacklight.Y = _titleDoorLeft.Y;

            // Hover band: the top is 7% of the ninja's scaled height above the standing Y, and the
            // bottom is 3.5% below that top. For a scaled height of 380 that puts the top 26.6
            // units and the bottom 13.3 units above the standing position.
            _titleNinjaHoverHigh = _titleNinja.Y - (Utils.GetCorrectlyScaledHeight(_titleNinja.Height) * 0.07f);
            _titleNinjaHoverLow = _titleNinjaHoverHigh + (Utils.GetCorrectlyScaledHeight(_titleNinja.Height) * 0.035f);
            // The start position is captured only after the ninja's Y is final, because every
            // title entry restores it.
            _titleNinjaStartPos = _titleNinja.GetPosition();

            // The play button is centred between the bottom door frame and the bottom of the
            // screen. Both stat blocks hang off the same Y.
            float playButtonY = _titleDoorFrameBottom.Y + ((Game1.BASE_DEVICE_HEIGHT - _titleDoorFrameBottom.Y) / 2);
            _btnPlay = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_TITLE_BTN_PLAY),
                Game1.BASE_DEVICE_CENTER_X, playButtonY, 170, 170, true);
            _btnPlay.Origin = new Vector2(_btnPlay.Width / 2, _btnPlay.Height / 2);

            // The rate button sits at the top right and the two sound buttons share the top-left
            // spot, one visible at a time.
            _btnRate = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_TITLE_BTN_RATE),
                Game1.BASE_DEVICE_WIDTH - 60, 50, 100, 100, true);
            _btnRate.Origin = new Vector2(_btnRate.Width / 2, 0);

            _btnSoundOn = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_TITLE_BTN_SOUND_ON),
                60, 50, 100, 100, true);
            _btnSoundOn.Origin = new Vector2(_btnSoundOn.Width / 2, 0);
            _btnSoundOn.Visible = Game1.SettingSound;

            _btnSoundOff = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_TITLE_BTN_SOUND_OFF),
                60, 50, 100, 100, true);
            _btnSoundOff.Origin = new Vector2(_btnSoundOff.Width / 2, 0);
            _btnSoundOff.Visible = !Game1.SettingSound;

            _txtBestScoreLabel = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_40), Game1.COLOR_TEXT_4);
            _txtBestScoreLabel.Text = "BEST";
            _txtBestScoreLabel.Origin = new Vector2(_txtBestScoreLabel.Width / 2, 0); // Correctly center text horizontally
            // The best score sits at 80% of the width and the rotating stat at 20%. Label and
            // value are spaced by 0.75 of the text height, and each value's origin is re-centred
            // whenever its text changes.
            _txtBestScoreLabel.X = Game1.BASE_DEVICE_WIDTH * 0.8f;
            _txtBestScoreLabel.Y = playButtonY - (_txtBestScoreLabel.GetTextSize().Y * 0.75f);
            _txtBestScoreLabel.Visible = true;

            _txtBestScore = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_50), Game1.COLOR_TEXT_2);
            _txtBestScore.Text = "0";
            _txtBestScore.X = Game1.BASE_DEVICE_WIDTH * 0.8f;
            _txtBestScore.Y = _txtBestScoreLabel.Y + (_txtBestScore.GetTextSize().Y * 0.75f);
            _txtBestScore.Visible = true;

            _txtStatLabel = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_40), Game1.COLOR_TEXT_4);
            _txtStatLabel.Text = "AVG";
            _txtStatLabel.Origin = new Vector2(_txtStatLabel.Width / 2, 0); // Correctly center text horizontally
            _txtStatLabel.X = Game1.BASE_DEVICE_WIDTH * 0.2f;
            _txtStatLabel.Y = _txtBestScoreLabel.Y;
            _txtStatLabel.Visible = true;

            _txtStat = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_50), Game1.COLOR_TEXT_2);
            _txtStat.X = Game1.BASE_DEVICE_WIDTH * 0.2f;
            _txtStat.Y = _txtBestScore.Y;
            _txtStat.Visible = true;
        }

        private void InitResultOverlay() {
            // The banner is added to RootLayout first, so the result view comes after it in the
            // layout's child order.
            InitBannerAd();

            // The result view is inflated without attaching (the false argument), then scaled,
            // hidden and added by hand, which keeps it off screen but available for rendering to a
            // bitmap.
            _resultView = Utils.GetViewFromLayout(Game.Activity, Resource.Layout.Result, RootLayout, false);
            Utils.ScaleView(_resultView);
            _resultView.Visibility = ViewStates.Invisible;
            RootLayout.AddView(_resultView);
            // Font from the assets for the score TextView in the shared image.
            _resultFont = Typeface.CreateFromAsset(Game.Activity.Assets, Game1.FONT_04B24_ASSETS_PATH);
            _scoreText = _resultView.FindViewById<TextView>(Resource.Id.ScoreText);
            _levelNameImage = _resultView.FindViewById<ImageView>(Resource.Id.LevelNameImage);


            // One result overlay per bandana colour, in the same index order as BandanaColorIdx.
            _resultOverlays = new Sprite[6];
            _resultOverlays[0] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_OVER_NINJA_WHITE), 540, 540);
            _resultOverlays[1] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_OVER_NINJA_YELLOW), 540, 540);
            _resultOverlays[2] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_OVER_NINJA_GREEN), 540, 540);
            _resultOverlays[3] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_OVER_NINJA_BLUE), 540, 540);
            _resultOverlays[4] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_OVER_NINJA_PURPLE), 540, 540);
            _resultOverlays[5] = new Sprite(Game1.GetTexture(Game1.TEXTURE_GAME_OVER_NINJA_RED), 540, 540);

            // The result score is hidden until the overlay's pop-in ends. ShowResult sets its
            // colour, text and position.
            _txtResultOverlayScore = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_61), Color.White);
            _txtResultOverlayScore.Visible = false;

            _resultOverlayLevelNames = new Sprite(Game1.GetTexture(Game1.TEXTURE_RESULT_LEVEL_NAMES), 250, 50);
            _resultOverlayLevelNames.Origin = new Vector2(_resultOverlayLevelNames.Width / 2, 0);

            // All result buttons stay hidden until ShowResult's pop-in ends. The play, Facebook
            // and Twitter buttons get their Y in ShowResult, below the overlay.
            _btnResultClose = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_RESULT_BTN_CLOSE), 0, 0, 100, 100);
            _btnResultClose.Origin = new Vector2(_btnResultClose.Width / 2, _btnResultClose.Height / 2);
            _btnResultClose.X = Game1.BASE_DEVICE_CENTER_X;
            _btnResultClose.Y = 70;
            _btnResultClose.Visible = false;

            _btnResultPlay = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_TITLE_BTN_PLAY), 170, 170);
            _btnResultPlay.Origin = new Vector2(_btnResultPlay.Width / 2, _btnResultPlay.Height / 2);
            _btnResultPlay.X = Game1.BASE_DEVICE_CENTER_X;
            _btnResultPlay.Visible = false;

            _btnResultFacebook = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_RESULT_BTN_FACEBOOK), 0, 0, 66, 66);
            _btnResultFacebook.Origin = new Vector2(_btnResultFacebook.Width / 2, _btnResultFacebook.Height / 2);
            _btnResultFacebook.X = Game1.BASE_DEVICE_WIDTH - 90;
            _btnResultFacebook.Visible = false;

            _btnResultTwitter = Utils.GetButton(Game1.GetTexture(Game1.TEXTURE_RESULT_BTN_TWITTER), 0, 0, 74, 60);
            _btnResultTwitter.Origin = new Vector2(_btnResultTwitter.Width / 2, _btnResultTwitter.Height / 2);
            _btnResultTwitter.X = 90;
            _btnResultTwitter.Visible = false;
        }

        /// <summary>
        /// Banner Ad
        /// </summary>

        private FrameLayout RootLayout { get; set; }
        private AdRequest.Builder AdRequestBuilder { get; set; }
        private AdView BannerAd { get; set; }
        private RelativeLayout BannerAdLayout { get; set; }

        private void InitBannerAd() {
            // A smart-size banner in a RelativeLayout centred at the bottom. It stays invisible
            // until ShowResult loads a request and is hidden again by ExitResultScreen, so it is
            // on screen only with the result.
            BannerAd = new AdView(Game.Activity);
            BannerAd.AdSize = AdSize.SmartBanner;
            BannerAd.AdUnitId = AD_MOB_UNIT_ID;
            AdRequestBuilder = new AdRequest.Builder();

            BannerAdLayout = new RelativeLayout(Game.Activity);
            BannerAdLayout.AddView(BannerAd);
            BannerAdLayout.SetHorizontalGravity(GravityFlags.Center);
            BannerAdLayout.SetVerticalGravity(GravityFlags.Bottom);
            BannerAdLayout.Visibility = ViewStates.Invisible;

            RootLayout.AddView(BannerAdLayout);
        }

        #endregion

        #region Task Methods

        private void GenerateSequences() {
            // One array per LEVEL_UP_POINTS entry plus a final { "EOG" } entry. With five levels,
            // indices 0–4 are levels and index 5 holds the marker.
            _sequences = new string[(LEVEL_UP_POINTS.Length + 1)][];
            for (int i = 0; i < _sequences.Length - 1; i++) {
                _sequences[i] = GetLevelSequences(LEVEL_UP_POINTS[i], i);
            }
            _sequences[_sequences.Length - 1] = new string[] { "EOG" };
        }

        private string[] GetLevelSequences(int points, int levelIdx) {
            // Draws sequences until the level's points are used up, then appends "EOL". Points are
            // multiples of 10 and GetRandomValidSequence offers only pools that fit the remainder,
            // so the total lands exactly on the level's value. Level 0 with 30 points always gets
            // three 10-point sequences.
            int pointsRemaining = points;
            // Sequences are collected in an untyped list and copied into a string array at the
            // end.
            System.Collections.ArrayList sequenceList = new System.Collections.ArrayList();
            while (pointsRemaining > 0) {
                string sequence = GetRandomValidSequence(pointsRemaining, levelIdx);
                pointsRemaining -= GetNumPointsInSequence(sequence);
                sequenceList.Add(sequence);
            }
            sequenceList.Add("EOL");
            string[] result = new string[sequenceList.Count];
            for (int i = 0; i < result.Length; i++) {
                result[i] = (sequenceList[i] as string);
            }

            return result;
        }

        private int GetNumPointsInSequence(string sequence) {
            // Classifies a string by its length: 30 or more characters counts as 30, 20 to 29 as
            // 20, anything shorter as 10.
            return sequence.Length >= 30 ? 30 : sequence.Length >= 20 ? 20 : 10;
        }

        private string GetRandomValidSequence(int pointsRemaining, int levelIdx) {
            // Level 0, or fewer than 20 points left: 10-point sequences only. Levels 1 and 2, or
            // fewer than 30 points left: a coin flip between 10 and 20. Otherwise a coin flip
            // between 20 and 30. Example: level 3 with 150 points picks 20s or 30s until 20
            // remain, then 10 or 20, then a 10 if 10 remain.
            if (levelIdx == 0 || pointsRemaining < 20) {
                return GetRandomSequenceFrom10();
            } else if (levelIdx <= 2 || pointsRemaining < 30) {
                return (Utils.GetRandomBoolean() ? GetRandomSequenceFrom10() : GetRandomSequenceFrom20());
            } else {
                return GetRandomSequenceFrom20Or30();
            }
        }

        private string GetRandomSequenceFrom10() {
            string sequence = string.Empty;
            // Starting from an empty string makes the loop draw at least once. It then redraws
            // until the pick differs from this pool's previous pick, so the pool needs at least
            // two entries.
            while (sequence.Length == 0 || sequence.Equals(_lastRandomSequenceFrom10)) {
                sequence = SEQUENCES_10[(Utils.GetRandomRangeInt(0, (SEQUENCES_10.Length - 1)))];
            }
            _lastRandomSequenceFrom10 = sequence;
            return sequence;
        }

        private string GetRandomSequenceFrom20() {
            string sequence = string.Empty;
            // Same no-repeat draw as the 10-point pool, over the 20-point strings.
            while (sequence.Length == 0 || sequence.Equals(_lastRandomSequenceFrom20)) {
                sequence = SEQUENCES_20[(Utils.GetRandomRangeInt(0, (SEQUENCES_20.Length - 1)))];
            }
            _lastRandomSequenceFrom20 = sequence;
            return sequence;
        }

        private string GetRandomSequenceFrom30() {
            string sequence = string.Empty;
            // Same no-repeat draw as the 10-point pool, over the 30-point strings.
            while (sequence.Length == 0 || sequence.Equals(_lastRandomSequenceFrom30)) {
                sequence = SEQUENCES_30[(Utils.GetRandomRangeInt(0, (SEQUENCES_30.Length - 1)))];
            }
            _lastRandomSequenceFrom30 = sequence;
            return sequence;
        }

        private string GetRandomSequenceFrom20Or30() {
            // A coin flip between the 20- and 30-point pools, used above level 2 and for endless
            // play after "EOG".
            return (Utils.GetRandomBoolean() ? GetRandomSequenceFrom20() : GetRandomSequenceFrom30());
        }

        private void PlayGame(bool showHelp) {
            // A fresh level layout is generated for every run, so repeated games get different
            // sequences.
            GenerateSequences();
            ResetAllEntities();
            _ninja.Reset();
            // Clearing _tweenPause drops any pending title, help or hit timer so it cannot fire
            // into the new game.
            _tweenPause = null;

            // Kill title transition tweens

            _titleDoorLeft.KillAllTweens();
            // Stops the title door, shadow and ninja tweens, which may still be running if Play is
            // tapped while the title sequence is under way.
            _titleDoorRight.KillAllTweens();
            _titlePillarShadowLeft.KillAllTweens();
            _titlePillarShadowRight.KillAllTweens();
            _titleNinja.KillAllTweens();
            _titleNinjaShadow.KillAllTweens();
            _titleNinjaSilhouette.KillAllTweens();
            _titleNinjaSwordScarfSilhouette.KillAllTweens();

            // Every run starts at score 0 with three lives and no pending fugu or flappy.
            _score = 0;
            _numLives = 3;
            _gameDurationMillis = 0;
            _forceFugu = false;
            _triggerFlappy = false;

            _flappyFront.Visible = false;

            // The cursor restarts at the first sequence of whatever level the ninja's
            // BandanaColorIdx selects after _ninja.Reset.
            _currSequenceIdx = 0;
            _currSequenceCharIdx = 0;
            _currSequence = null;

            _showPauseMessage = false;

            // Start with help overlay

            _helpTextHasBeenDisplayed = !showHelp;
            // showHelp is true from the title button, which goes through the help state. It is
            // false from the result screen's Play button, which goes straight to GET_READY.
            if (_helpTextHasBeenDisplayed) {
                SetState(STATE_GET_READY);
            } else {
                SetState(STATE_SHOW_HELP_TEXT);
            }
        }

        private void ResetAllEntities() {
            foreach (Enemy enemy in _enemies) {
                // Returns every pooled enemy, splat, hit text and arrow to rest and clears all
                // strike flags, so nothing from the last run can collide or draw.
                enemy.Deactivate();
            }
            for (int i = 0; i < _bodyPartActive.Length; i++) {
                _bodyPartActive[i] = false;
            }
            foreach (Splat splat in _splats) {
                splat.Deactivate();
            }
            foreach (HitText hitText in _hitText) {
                hitText.Visible = false;
            }
            foreach (Sprite arrow in _helpArrows) {
                arrow.Visible = false;
            }

            _helpText1.Visible = false;
            _helpText2.Visible = false;
            // Clearing the clone stops UpdateNinja and DrawNinja from showing the previous run's
            // hit.
            _enemyThatHitNinja = null;
        }

        #endregion

        #region State Methods

        public int GetState() {
            return _state;
        }

        private void PauseThenSetState(float duration, int newState) {
            // Uses the shared _tweenPause as a timer running from 0 to 1 over duration seconds,
            // and changes the state when it ends. Any later assignment to _tweenPause cancels the
            // pending change.
            _tweenPause = new Tweener(0, 1, duration, Linear.EaseNone);
            _tweenPause.Ended += () => {
                _tweenPause = null;
                SetState(newState);
            };
        }

        private void SetState(int newState) {
            // The entry actions of newState run while _state still holds the previous state, and
            // only afterwards is the new value stored. The PAUSED case relies on this to record
            // which state to resume.
            switch (newState) {
                case STATE_TITLE:
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_SPEECH_FINGA_NINJA);
                    SetTitleObjectsToBandanaColor();
                    // Resets the scene to its closed-door start: doors shut, ninja on the floor,
                    // scarf straight, silhouettes fully black, pillar shadows faint at 0.1 and the
                    // ninja's shadow wide at the LOW scale.
                    _titleDoorLeft.X = 0;
                    _titleDoorRight.X = Game1.BASE_DEVICE_WIDTH;
                    _titleNinja.X = _titleNinjaStartPos.X;
                    _titleNinja.Y = _titleNinjaStartPos.Y;
                    _titleNinjaHoverMoveStep = 0;
                    _titleNinjaSwordScarf.Rotation = 0;
                    _titleNinjaSwordScarfSilhouette.Rotation = 0;
                    _titleNinjaShadow.Alpha = 1;
                    _titleNinjaShadow.Scale = new Vector2(TITLE_NINJA_SHADOW_SCALE_X_LOW, 1);
                    _titleNinjaSilhouette.Alpha = 1;
                    _titleNinjaSwordScarfSilhouette.Alpha = 1;
                    _titlePillarShadowLeft.Alpha = 0.1f;
                    _titlePillarShadowRight.Alpha = 0.1f;

                    // After 2 s on the shared timer the doors open. TitleOpenDoors then chains
                    // into HoverTitleNinja when the right pillar shadow finishes.
                    _tweenPause = new Tweener(0, 1, 2.0f, Linear.EaseNone);
                    _tweenPause.Ended += () => {
                        _tweenPause = null;
                        TitleOpenDoors();
                    };

                    // The origin is re-centred after the text is set, and the stat rotation
                    // restarts on the games count with a fresh 3 s deadline.
                    _txtBestScore.Text = _bestScore.ToString();
                    _txtBestScore.Origin = new Vector2(_txtBestScore.Width / 2, 0);
                    _currStat = STAT_NUM_GAMES;
                    InitNextStatChange();
                    SetTitleStat();

                    break;
                case STATE_SHOW_HELP_TEXT:
                    // Help run: the arrows and first text fade in together over 1 s, the arrows
                    // bounce from the second line's Y down to the top of the button bar over 1.5
                    // s, the second line appears, and 0.5 s later the play button scales in from
                    // 0. Each stage is created in the previous stage's Ended and replaces
                    // _tweenPause.
                    _showPauseMessage = true;
                    foreach (Sprite helpArrow in _helpArrows) {
                        helpArrow.Y = _helpText2.Y;
                        helpArrow.Alpha = 0;
                        helpArrow.Visible = true;
                    }
                    _btnPlayFromHelp.Visible = false;
                    _helpText1.Alpha = 0;
                    _helpText1.Visible = true;

                    // Add help texts

                    _tweenPause = new Tweener(0, 1, 1f, Linear.EaseNone);
                    _tweenPause.PositionChanged += (val) => {
                        // The handler reads the _tweenPause field rather than its argument, which
                        // works because this tween is the current value of the field while it
                        // runs.
                        _helpText1.Alpha = _tweenPause.Position;
                        foreach (Sprite helpArrow in _helpArrows) {
                            helpArrow.Alpha = _helpText1.Alpha;
                        }
                    };
                    _tweenPause.Ended += () => {
                        // The arrows' target Y is the top edge of the button bar, the same value
                        // used for the bar's own Y.
                        _tweenPause = new Tweener(_helpArrows[0].Y, Utils.GetYRelativeToBottomOfScreen(_buttonBackground.Height), 1.5f, Bounce.EaseOut);
                        _tweenPause.PositionChanged += (val) => {
                            foreach (Sprite helpArrow in _helpArrows) {
                                helpArrow.Y = _tweenPause.Position;
                            }
                        };
                        _tweenPause.Ended += () => {
                            _helpText2.Visible = true;
                            _tweenPause = new Tweener(0, 1, 0.5f, Linear.EaseNone);
                            _tweenPause.Ended += () => {
                                _tweenPause = null;
                                _btnPlayFromHelp.Scale = new Vector2(0, 0);
                                _btnPlayFromHelp.Visible = true;
                                _btnPlayFromHelp.TweenScale = new Vector2Tweener(_btnPlayFromHelp.Scale, new Vector2(1, 1), 1.5f, Back.EaseOut);
                                _btnPlayFromHelp.TweenScale.Ended += () => {
                                    _btnPlayFromHelp.TweenScale = null;
                                };
                            };
                        };
                    };

                    // The flag is set on entry, so it is already true while the animation chain is
                    // still running.
                    _helpTextHasBeenDisplayed = true;

                    break;
                case STATE_GET_READY:
                    // Gong and a 2500 ms, 14 px shake. The banner then scales in over 1.5 s while
                    // fading out over 3 s. When the scale finishes the ninja's entry starts, and
                    // the ninja calls NinjaCallback_GetReadyEntryComplete to enter PLAYING.
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_GONG);
                    ShakeScreen(2500, 14, 12);
                    foreach (Sprite helpArrow in _helpArrows) {
                        helpArrow.Visible = false;
                    }
                    _helpText1.Visible = false;
                    _helpText2.Visible = false;
                    // Refreshes the HI text from the current best before the run starts.
                    UpdateBestScore();

                    _getReady.Alpha = 1;
                    _getReady.Scale = new Vector2(0, 0);
                    _getReady.Visible = true;
                    _getReady.TweenAlpha = new Tweener(_getReady.Alpha, 0, 3, Quartic.EaseIn);
                    _getReady.TweenAlpha.Ended += () => {
                        _getReady.TweenAlpha = null;
                    };
                    _getReady.TweenScale = new Vector2Tweener(_getReady.Scale, new Vector2(1, 1), 1.5f, Back.EaseOut);
                    _getReady.TweenScale.Ended += () => {
                        _getReady.TweenScale = null;
                        _ninja.ActivateGetReadyEntry();

                        // Fade out tap to pause message

                        if (_showPauseMessage) {
                            _txtTapToPause.Visible = true;
                            _txtTapToPause.TweenAlpha = new Tweener(1, 0, 5, Exponential.EaseIn);
                            _txtTapToPause.TweenAlpha.Ended += () => {
                                _txtTapToPause.TweenAlpha = null;
                                _txtTapToPause.Visible = false;
                            };
                        }
                    };

                    break;
                case STATE_PLAYING:
                    // Entering PLAYING only shows the score; spawning starts from
                    // CheckForEnemySequence on the next PLAYING update.
                    _txtInGameScore.Visible = true;

                    break;
                case STATE_LEVEL_UP:
                    // Clears the field so no enemy carries into the level-up animation. The ninja
                    // reports back through NinjaCallback_LevelUpSequenceComplete, which returns to
                    // PLAYING.
                    foreach (Enemy enemy in _enemies) {
                        enemy.Deactivate();
                    }
                    _ninja.ActivateLevelUp();

                    break;
                case STATE_GAME_PAUSED:
                    // _state still holds the interrupted state at this point, so it is saved as
                    // the state to return to.
                    _messageOverlay.Init("- PAUSED -", new string[] { "TAP anywhere to RESUME" });
                    _returnState = _state;

                    break;
                case STATE_DYING:
                    // _enemyThatHitNinja must already be set by the collision check, because the
                    // hit burst is placed on it. All enemies are then cleared, and the ninja's
                    // fall ends in NinjaCallback_GameOverFallComplete.
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_NINJA_HIT);
                    ShakeScreen(SHAKE_TYPE_HEAVY);
                    TriggerHitPoint(_enemyThatHitNinja.X, _enemyThatHitNinja.Y);
                    foreach (Enemy enemy in _enemies) {
                        enemy.Deactivate();
                    }
                    _ninja.ActivateGameOverFall();

                    break;
                case STATE_GAME_OVER:
                    // Stats are saved before ShowResult, so the HI text it refreshes already
                    // includes a new best.
                    _txtInGameScore.Visible = false;
                    UpdateStats();
                    ShowResult();

                    break;
                default:

                    break;
            }
            _state = newState;
        }

        private bool InPlay() {
            // States in which the play field is updated each frame and touches above the pause
            // line can pause.
            return (_state == STATE_GET_READY || _state == STATE_PLAYING || _state == STATE_LEVEL_UP || _state == STATE_DYING);
        }

        private bool InHelp() {
            return _state == STATE_SHOW_HELP_TEXT;
        }

        #endregion

        #region Title Methods

        private void SetTitleObjectsToBandanaColor() {
            // Left plaque: frame 0 before any score, otherwise the best level + 1, capped at 3.
            // Right plaque: frame 0 below level 3, otherwise level - 2. Example: best level 4
            // shows frames 3 and 2; best level 0 with a recorded score shows frames 1 and 0.
            if (_bestScore == 0) {
                _titlePillarUnlocksLeft.GotoFrame(0);
            } else {
                _titlePillarUnlocksLeft.GotoFrame(_bestBandanaLevel < 3 ? (_bestBandanaLevel + 1) : 3);
            }
            _titlePillarUnlocksRight.GotoFrame(_bestBandanaLevel < 3 ? 0 : (_bestBandanaLevel - 2));

            // The ninja and scarf frames are indexed directly by the best level reached.
            _titleNinja.GotoFrame(_bestBandanaLevel);
            _titleNinjaSwordScarf.GotoFrame(_bestBandanaLevel);
        }

        private void TitleOpenDoors() {
            Game1.SoundManager.PlaySoundEffect(SoundManager.SND_GONG);

            // Ninjas

            _titleNinjaSilhouette.TweenAlpha = new Tweener(_titleNinjaSilhouette.Alpha, 0, 2.2f, Linear.EaseNone);
            _titleNinjaSilhouette.TweenAlpha.Ended += () => {
                _titleNinjaSilhouette.TweenAlpha = null;
            };

            _titleNinjaSwordScarfSilhouette.TweenAlpha = new Tweener(_titleNinjaSwordScarfSilhouette.Alpha, 0, 2.2f, Linear.EaseNone);
            _titleNinjaSwordScarfSilhouette.TweenAlpha.Ended += () => {
                _titleNinjaSwordScarfSilhouette.TweenAlpha = null;
            };

            // Doors

            _titleDoorLeft.TweenPosition = new Vector2Tweener(_titleDoorLeft.GetPosition(),
                new Vector2(-_titleDoorLeft.Width * 0.75f, _titleDoorLeft.Y),
                2.2f, Linear.EaseNone);
            // Each finished tween clears its own slot so the sprite no longer holds a spent
            // tweener.
            _titleDoorLeft.TweenPosition.Ended += () => {
                _titleDoorLeft.TweenPosition = null;
            };

            _titleDoorRight.TweenPosition = new Vector2Tweener(_titleDoorRight.GetPosition(),
                new Vector2(Game1.BASE_DEVICE_WIDTH + (_titleDoorRight.Width * 0.75f), _titleDoorRight.Y),
                2.2f, Linear.EaseNone);
            _titleDoorRight.TweenPosition.Ended += () => {
                _titleDoorRight.TweenPosition = null;
            };

            // Shadows

            _titlePillarShadowLeft.TweenAlpha = new Tweener(_titlePillarShadowLeft.Alpha, 1.0f, 2.2f, Linear.EaseNone);
            _titlePillarShadowLeft.TweenAlpha.Ended += () => {
                _titlePillarShadowLeft.TweenAlpha = null;
            };
            _titlePillarShadowRight.TweenAlpha = new Tweener(_titlePillarShadowRight.Alpha, 1.0f, 2.2f, Linear.EaseNone);
            _titlePillarShadowRight.TweenAlpha.Ended += () => {
                _titlePillarShadowRight.TweenAlpha = null;
                HoverTitleNinja();
            };
        }

        private void HoverTitleNinja() {
            Game1.SoundManager.PlaySoundEffect(SoundManager.SND_LEVEL_UP_FLUTE);

            // Ninja

            _titleNinja.TweenPosition = new Vector2Tweener(_titleNinja.GetPosition(), new Vector2(_titleNinja.X, _titleNinjaHoverHigh), 1.5f, Linear.EaseNone);
            _titleNinja.TweenPosition.Ended += () => {
                _titleNinja.TweenPosition = null;
                _titleNinjaHoverMoveStep = 0.3f;
            };

            // Ninja shadow

            _titleNinjaShadow.TweenAlpha = new Tweener(_titleNinjaShadow.Alpha, 0.6f, 1.5f, Linear.EaseNone);
            _titleNinjaShadow.TweenAlpha.Ended += () => {
                _titleNinjaShadow.TweenAlpha = null;
            };
            _titleNinjaShadow.TweenScale = new Vector2Tweener(_titleNinjaShadow.Scale, new Vector2(TITLE_NINJA_SHADOW_SCALE_X_HIGH, 1), 1.5f, Linear.EaseNone);
            _titleNinjaShadow.TweenScale.Ended += () => {
                _titleNinjaShadow.TweenScale = null;
            };
        }

        #endregion

        #region In-Game Methods

        private void TriggerHitPoint(float x, float y) {
            // A burst at the given point that grows from 0 to 7 times its size while fading from
            // 0.8 to 0, both over 0.7 s.
            _ninjaHitPoint.X = x;
            _ninjaHitPoint.Y = y;
            _ninjaHitPoint.Alpha = .8f;
            _ninjaHitPoint.Scale = new Vector2(0, 0);
            _ninjaHitPoint.Visible = true;

            _ninjaHitPoint.TweenScale = new Vector2Tweener(_ninjaHitPoint.Scale, new Vector2(7, 7), 0.7f, Linear.EaseNone);
            _ninjaHitPoint.TweenScale.Ended += () => {
                _ninjaHitPoint.TweenScale = null;
            };
            _ninjaHitPoint.TweenAlpha = new Tweener(_ninjaHitPoint.Alpha, 0, 0.7f, Linear.EaseNone);
            _ninjaHitPoint.TweenAlpha.Ended += () => {
                _ninjaHitPoint.TweenAlpha = null;
            };
        }

        private void ShowResult() {
            // The banner request is sent as the result appears; ExitResultScreen hides the banner
            // again.
            LoadBannerAd();

            // The overlay is chosen by the bandana level reached. Its centre is set 130 units plus
            // half its scaled height down, so its top sits at Y 130.
            _currResultOverlay = _resultOverlays[_ninja.BandanaColorIdx];
            float overlayYOffset = Utils.GetCorrectlyScaledHeight(_currResultOverlay.Height / 2);
            _currResultOverlay.X = Game1.BASE_DEVICE_CENTER_X;
            _currResultOverlay.Y = 130 + overlayYOffset;
            _currResultOverlay.Scale = new Vector2(0, 0);
            // The overlay pops in over 1.5 s with an overshoot, and the score text copies its
            // scale each step. The level name and all four buttons become visible only when the
            // pop ends.
            _currResultOverlay.TweenScale = new Vector2Tweener(_currResultOverlay.Scale, new Vector2(1, 1), 1.5f, Back.EaseOut);
            _currResultOverlay.TweenScale.PositionChanged += (vector) => {
                _txtResultOverlayScore.Scale = _currResultOverlay.TweenScale.Position;
            };
            _currResultOverlay.TweenScale.Ended += () => {
                _currResultOverlay.TweenScale = null;

                // Show additional overlay items

                _txtResultOverlayScore.Visible = true;
                _resultOverlayLevelNames.Visible = true;
                _btnResultClose.Visible = true;
                _btnResultPlay.Visible = true;
                _btnResultFacebook.Visible = true;
                _btnResultTwitter.Visible = true;
            };
            _currResultOverlay.Visible = true;

            _txtResultOverlayScore.X = Game1.BASE_DEVICE_CENTER_X;
            // The score text sits 20 units below the overlay's top and is centred by its measured
            // width; its colour is the bandana colour.
            _txtResultOverlayScore.Y = _currResultOverlay.Y - overlayYOffset + 20;
            _txtResultOverlayScore.Color = _ninja.GetBandanaColor();
            _txtResultOverlayScore.Text = _score.ToString();
            _txtResultOverlayScore.Origin = new Vector2(_txtResultOverlayScore.GetTextSize().X / 2, 0);
            _txtResultOverlayScore.Visible = false;

            // Refreshes the HI text; UpdateStats has already raised _bestScore if this run beat
            // it.
            UpdateBestScore();

            _resultOverlayLevelNames.X = Game1.BASE_DEVICE_CENTER_X;
            // The level name sits 30 units above the overlay's bottom, showing the frame for the
            // bandana level.
            _resultOverlayLevelNames.Y = _currResultOverlay.Y + overlayYOffset - Utils.GetCorrectlyScaledHeight(_resultOverlayLevelNames.Height) - 30;
            _resultOverlayLevelNames.GotoFrame(_ninja.BandanaColorIdx);
            _resultOverlayLevelNames.Visible = false;

            // The play row sits below the overlay by 0.56 of the play button's scaled height, and
            // both share buttons use the same row.
            _btnResultPlay.Y = _currResultOverlay.Y + overlayYOffset + Utils.GetCorrectlyScaledHeight(_btnResultPlay.Height) * 0.56f;
            _btnResultFacebook.Y = _btnResultPlay.Y;
            _btnResultTwitter.Y = _btnResultPlay.Y;
        }

        private void LoadBannerAd() {
            // Each call builds and loads a fresh ad request, then shows the banner's layout.
            if (BannerAd != null) {
                BannerAd.LoadAd(AdRequestBuilder.Build());
                BannerAdLayout.Visibility = ViewStates.Visible;
            }
        }

        private void CheckForEnemySequence() {
            // Runs every PLAYING frame but does nothing until CurrMillis passes
            // _nextEnemySequenceCheck; then it handles exactly one step.
            if (CurrMillis > _nextEnemySequenceCheck) {
                if (_currSequence == null) {
                    // Fetches the next sequence of the current level, or the endless marker once
                    // the bandana index has passed the last level.
                    if (_ninja.BandanaColorIdx < LEVEL_UP_POINTS.Length) {
                        _currSequence = _sequences[_ninja.BandanaColorIdx][_currSequenceIdx];
                    } else {
                        _currSequence = "EOG";
                    }
                }
                // End of level: reset the cursor and enter LEVEL_UP. The next fetch reads the
                // sequences for whatever BandanaColorIdx the ninja has at that time.
                if (_currSequence.Equals("EOL")) {
                    _currSequenceIdx = 0;
                    _currSequenceCharIdx = 0;
                    _currSequence = null;
                    SetState(STATE_LEVEL_UP);
                    return;
                }

                // Endless play. Each time the marker comes up, a random 20- or 30-point sequence
                // replaces it. Because _currSequence is cleared at that sequence's '*', the next
                // fetch yields the marker again.
                if (_currSequence.Equals("EOG")) {
                    _currSequenceIdx = 0;
                    _currSequenceCharIdx = 0;
                    _currSequence = GetRandomSequenceFrom20Or30();
                }

                // Reads a single character of the current sequence, at _currSequenceCharIdx.
                _currSequenceChar = _currSequence.Substring(_currSequenceCharIdx, 1);
                if (_currSequenceChar.Equals("*")) {
                    // '*' ends a sequence: long pause, move to the next sequence, and clear the
                    // string so the next check fetches it. The pause comes from the 900/700 pair
                    // scaled by the score.
                    _nextEnemySequenceCheck = CurrMillis + Utils.GetScaledValueInt(_score, 0, DIFFICULTY_MAX_OUT_SCORE, ENEMY_SEQ_PAUSE_LONG_BEG, ENEMY_SEQ_PAUSE_LONG_END);
                    _currSequenceIdx++;
                    _currSequenceCharIdx = 0;
                    _currSequence = null;
                    return;
                } else if (_currSequenceChar.Equals("|")) {
                    // '\|' adds a medium pause (the 700/600 pair) and spawns nothing.
                    _nextEnemySequenceCheck = CurrMillis + Utils.GetScaledValueInt(_score, 0, DIFFICULTY_MAX_OUT_SCORE, ENEMY_SEQ_PAUSE_MEDIUM_BEG, ENEMY_SEQ_PAUSE_MEDIUM_END);
                    _currSequenceCharIdx++;
                } else {
                    // A digit spawns an enemy after setting the short pause (the 500/400 pair)
                    // before the next step.
                    _nextEnemySequenceCheck = CurrMillis + Utils.GetScaledValueInt(_score, 0, DIFFICULTY_MAX_OUT_SCORE, ENEMY_SEQ_PAUSE_SHORT_BEG, ENEMY_SEQ_PAUSE_SHORT_END);

                    // Occasionally trigger a flappy on the second to last sequence step. Only difficulty level 1 and 2

                    if (_ninja.BandanaColorIdx <= 1) {
                        // Only at bandana levels 0 and 1: on the level's last real sequence (the
                        // one before "EOL") and its last digit (the one before '*'), a draw of 0
                        // from 0..29 flags a flappy and triples the short pause before the
                        // following step.
                        if (_currSequenceIdx == (_sequences[_ninja.BandanaColorIdx].Length - 2) &&
                        _currSequenceCharIdx == _currSequence.Length - 2 &&
                        Utils.GetRandomRangeInt(0, 29) == 0) {

                            _triggerFlappy = true;

                            int flappyPause = Utils.GetScaledValueInt(_score, 0, DIFFICULTY_MAX_OUT_SCORE, ENEMY_SEQ_PAUSE_SHORT_BEG, ENEMY_SEQ_PAUSE_SHORT_END);
                            flappyPause *= 3;
                            _nextEnemySequenceCheck = CurrMillis + flappyPause;
                        }
                    }
                    // The cursor advances before the spawn, so the step counts as used even when
                    // the pool has no free enemy.
                    _currSequenceCharIdx++;

                    // The one-character digit string parses to 0–3, which indexes the start and
                    // end tables.
                    TriggerEnemy(Convert.ToInt32(_currSequenceChar));
                }
            }
        }

        private void TriggerEnemy(int triggerPosIdx) {
            // If every pooled enemy is active, the step's enemy is dropped.
            _enemyToTrigger = GetNextAvailableEnemy();
            
            if (_enemyToTrigger != null) {
                
                int enemyType = GetEnemyTypeToTrigger(triggerPosIdx);

                // The enemy starts at the table entry for this index and heads for the matching
                // end point, with the speed value scaled by the score from the ENEMY_SPEED pair.
                _enemyToTrigger.Activate(enemyType, _enemyStartPositions[triggerPosIdx].X, _enemyStartPositions[triggerPosIdx].Y,
                    _enemyEndPositions[triggerPosIdx], triggerPosIdx, Utils.GetScaledValueFloat(_score, 0, DIFFICULTY_MAX_OUT_SCORE, ENEMY_SPEED_BEG, ENEMY_SPEED_END));

                // Set random Fugu fish color

                if (enemyType == Enemy.ENEMY_TYPE_FUGU) {

                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_SPEECH_FUGU);

                    // Get a random color, but one that is not the same as the last color
                    int colorIdx = Utils.GetRandomRangeInt(0, 3);
                    while (colorIdx == _lastFuguColor) {
                        colorIdx = Utils.GetRandomRangeInt(0, 3);
                    }
                    _lastFuguColor = colorIdx;
                    _enemyToTrigger.SetCurrentSpriteFrame(colorIdx);
                }

                // Flappies are animated
                if (enemyType == Enemy.ENEMY_TYPE_FLAPPY_RIGHT || enemyType == Enemy.ENEMY_TYPE_FLAPPY_LEFT) {
                    Game1.SoundManager.PlaySoundEffect(SoundManager.SND_SPEECH_BIRDY);
                    // Flappies loop through frames 0 to 2 while they fly.
                    _enemyToTrigger.GetCurrentSprite().Animate(0, 2, 0.4f, 0, Sprite.ANIMATION_TYPE_LOOP);
                }
            }
        }

        private int GetEnemyTypeToTrigger(int triggerPosIdx) {

            // Force special enemy types on specific levels
            if (_score > 0 && _score % 10 == 0) {
                _forceFugu = true;
            }

            // Force fugu

            if (_forceFugu && Utils.GetRandomRangeInt(0, 3) == 0) {
                _forceFugu = false;
                return Enemy.ENEMY_TYPE_FUGU;
            }

            // Trigger flappy

            if (_triggerFlappy) {
                _triggerFlappy = false;
                // Start indices 0 and 2 are on the left edge, so they get the left-hand flappy; 1
                // and 3 get the right-hand one.
                return (triggerPosIdx == 0 || triggerPosIdx == 2) ? Enemy.ENEMY_TYPE_FLAPPY_LEFT : Enemy.ENEMY_TYPE_FLAPPY_RIGHT;
            }

            // A single 0..99 draw picks a weighted class. Up to score 10: shurikens only. Up to
            // 20: a bomb below 10 if 4 s have passed since the last one, knife-to-fork up to 30
            // (which also takes the bomb draws while bombs are blocked), bottle from 31 to 40,
            // shuriken above. Beyond 20 the bands widen to 15, 40 and 65.
            int randEnemyType = Utils.GetRandomRangeInt(0, 99);
            if (_score <= 10) {

                // Get one of the first three

                return Utils.GetRandomRangeInt(Enemy.ENEMY_TYPE_SHURIKEN_1, Enemy.ENEMY_TYPE_SHURIKEN_3); // First three are the shurikens

            } else if (_score <= 20) {

                if (randEnemyType < 10 && _nextBombAllowed < CurrMillis) {
                    // Bombs are spaced at least 4000 ms apart.
                    _nextBombAllowed = CurrMillis + 4000;
                    return Enemy.ENEMY_TYPE_BOMB;
                }

                if (randEnemyType <= 30) {
                    // This picks a type in the inclusive range from ENEMY_TYPE_KNIFE to ENEMY_TYPE_FORK,
                    // so these constants must stay contiguous.
                    return Utils.GetRandomRangeInt(Enemy.ENEMY_TYPE_KNIFE, Enemy.ENEMY_TYPE_FORK);

                } else if (randEnemyType <= 40) {
                    return Enemy.ENEMY_TYPE_BOTTLE;

                } else {
                    return Utils.GetRandomRangeInt(Enemy.ENEMY_TYPE_SHURIKEN_1, Enemy.ENEMY_TYPE_SHURIKEN_3);
                }

            } else {
                // Same bomb spacing as the band above, with the chance raised to draws of 0–15.
                if (randEnemyType <= 15 && _nextBombAllowed < CurrMillis) {
                    _nextBombAllowed = CurrMillis + 4000;
                    return Enemy.ENEMY_TYPE_BOMB;
                }

                if (randEnemyType <= 40) {
                    return Utils.GetRandomRangeInt(Enemy.ENEMY_TYPE_KNIFE, Enemy.ENEMY_TYPE_FORK);

                } else if (randEnemyType <= 65) {
                    return Enemy.ENEMY_TYPE_BOTTLE;

                } else {
                    return Utils.GetRandomRangeInt(Enemy.ENEMY_TYPE_SHURIKEN_1, Enemy.ENEMY_TYPE_SHURIKEN_3);
                }
            }
        }

        private void CollisionCheck_AllEnemiesHitOnNinja() {
            // Runs only in PLAYING. Each active enemy is tested first against the ninja's body,
            // and only if it misses the body is it tested against the strikes in flight.
            foreach (Enemy enemy in _enemies) {
                if (enemy.IsActive()) {
                    if (enemy.CheckForCollision(_ninja)) {
                        // A body hit costs a life and leaves a clone of the enemy, stripped of its
                        // tweens, riding at its current Y offset from the ninja, plus an OUCH
                        // text.
                        _numLives--;

                        _enemyThatHitNinja = enemy.CloneSprite();
                        _enemyThatHitNinja.KillAllTweens();
                        _enemyThatHitNinjaYOffset = _enemyThatHitNinja.Y - _ninja.Y;
                        ShowHitText_Damage(_enemyThatHitNinja.GetPosition());

                        // With lives left: medium shake, hit burst, the enemy removed, the eyes
                        // flash, and the clone hidden 1.5 s later through the shared timer. The
                        // score still rises by one.
                        if (_numLives > 0) {
                            Game1.SoundManager.PlaySoundEffect(SoundManager.SND_NINJA_HIT);
                            ShakeScreen(SHAKE_TYPE_MEDIUM);
                            TriggerHitPoint(_enemyThatHitNinja.X, _enemyThatHitNinja.Y);
                            enemy.Deactivate();

                            // Flash yellow or red temporarily
                            _ninja.EyesHit(Ninja.EYE_FRAME_NORMAL);

                            _tweenPause = new Tweener(0f, 1f, 1.5f, Linear.EaseNone);
                            _tweenPause.Ended += () => {
                                _tweenPause = null;
                                _enemyThatHitNinja.Visible = false;
                            };

                            IncreaseScore();
                        } else {
                            // Last life: DYING uses the clone just stored and deactivates every
                            // enemy, so the loop returns at once.
                            SetState(STATE_DYING);
                            return;
                        }

                    } else {
                        // Each part with a strike in flight is tested. A part that connects is
                        // cleared at once, so one strike scores at most one enemy.
                        for (int i = 0; i < _bodyParts.Length; i++) {
                            if (_bodyPartActive[i]) {
                                if (enemy.CheckForCollision(_bodyParts[i])) {
                                    _bodyPartActive[i] = false;

                                    int enemyType = enemy.GetEnemyType();
                                    Vector2 hitPosition = enemy.GetCurrentSprite().GetPosition();
                                    Color color = Color.Yellow;

                                    // A bomb: medium shake, red hit text and the ring of smoke
                                    // clouds at the bomb's position.
                                    if (enemyType == Enemy.ENEMY_TYPE_BOMB) {

                                        ShakeScreen(SHAKE_TYPE_MEDIUM);
                                        color = Color.Red;
                                        TriggerSmokeClouds(enemy.GetCurrentSpritePosition());

                                    } else if (enemyType == Enemy.ENEMY_TYPE_FUGU) {

                                        // The fugu's sprite frame is its colour index, used for
                                        // the splat and text colours. The three splats land in
                                        // shuffled screen bands at random sizes and alphas.
                                        int colorIdx = enemy.GetCurrentSpriteFrame();
                                        Vector2[] splatPositions = GetSplatPositions();
                                        for (int j = 0; j < _splats.Length; j++) {
                                            _splats[j].Activate(splatPositions[j].X, splatPositions[j].Y, Utils.GetRandomRangeFloat(1.4f, 1.8f), Utils.GetRandomRangeFloat(0.6f, 0.8f), FUGU_SPLAT_COLORS[colorIdx]);
                                        }
                                        color = FUGU_HIT_TEXT_COLORS[colorIdx];

                                    } else if (enemyType == Enemy.ENEMY_TYPE_BOTTLE) {

                                        // A bottle: shards at the hit point using the bottle's
                                        // rotation, if a shard sprite is free.
                                        FragmentableSprite shard = GetNextAvailableBottleSmashed();
                                        if (shard != null) {
                                            shard.Activate(hitPosition.X, hitPosition.Y, enemy.GetCurrentSprite().Rotation, 1.5f, 2.5f);
                                        }

                                    } else if (enemyType == Enemy.ENEMY_TYPE_FLAPPY_RIGHT || enemyType == Enemy.ENEMY_TYPE_FLAPPY_LEFT) {
                                        TriggerFlappySplat(hitPosition.X, hitPosition.Y);
                                    }

                                    // Every connecting strike: eye animation, the hit registered
                                    // on the enemy with the part's index, a hit text and one
                                    // point.
                                    _ninja.EyesAttack();
                                    enemy.RegisterHit(i);
                                    ShowHitText(i, hitPosition, enemyType, color);
                                    IncreaseScore();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The close-up grows from 0.32 to full size over 0.7 s while moving to the centre at 40%
        /// of the height and turning 340–380 degrees. It then plays a sound, starts a heavy shake
        /// and releases feathers, and drops to the bottom centre over 2 s before hiding.
        /// </summary>
        private void TriggerFlappySplat(float xBeg, float yBeg) {
            _flappyFront.X = xBeg;
            _flappyFront.Y = yBeg;
            _flappyFront.Rotation = 0f;
            _flappyFront.Scale = new Vector2(0.32f, 0.32f);
            _flappyFront.Visible = true;

            _flappyFront.TweenScale = new Vector2Tweener(_flappyFront.Scale, new Vector2(1, 1), .7f, Quartic.EaseIn);
            _flappyFront.TweenScale.Ended += () => {
                _flappyFront.TweenScale = null;
                Game1.SoundManager.PlaySoundEffect(SoundManager.SND_HIT_FLAPPY);
                ShakeScreen(SHAKE_TYPE_HEAVY);
                TriggerFlappyFeathers(_flappyFront.GetPosition());
                _flappyFront.TweenPosition = new Vector2Tweener(_flappyFront.GetPosition(), new Vector2(Game1.BASE_DEVICE_CENTER_X, Game1.BASE_DEVICE_HEIGHT), 2, Quartic.EaseIn);
                _flappyFront.TweenPosition.Ended += () => {
                    _flappyFront.TweenPosition = null;
                    _flappyFront.Visible = false;
                };
            };
            _flappyFront.TweenPosition = new Vector2Tweener(_flappyFront.GetPosition(), new Vector2(Game1.BASE_DEVICE_CENTER_X, Game1.BASE_DEVICE_HEIGHT * 0.4f), .7f, Quartic.EaseIn);
            _flappyFront.TweenPosition.Ended += () => {
                _flappyFront.TweenPosition = null;
            };

            _flappyFront.TweenRotation = new Tweener(_flappyFront.Rotation, Utils.DegreesToRadians(Utils.GetRandomRangeInt(340, 380)), 0.7f, Linear.EaseNone);
            _flappyFront.TweenRotation.Ended += () => {
                _flappyFront.TweenRotation = null;
            };
        }

        private void TriggerFlappyFeathers(Vector2 pos) {
            // Feathers are placed at fixed fractions of the close-up's size around its centre: one
            // up and left, one up and right, one down and a little right.
            _flappyFeathers[0].X = pos.X - (_flappyFront.Width * .30f);
            _flappyFeathers[0].Y = pos.Y - (_flappyFront.Height * .20f);
            _flappyFeathers[1].X = pos.X + (_flappyFront.Width * .35f);
            _flappyFeathers[1].Y = pos.Y - (_flappyFront.Height * .35f);
            _flappyFeathers[2].X = pos.X + (_flappyFront.Width * .10f);
            _flappyFeathers[2].Y = pos.Y + (_flappyFront.Height * .25f);

            foreach (Feather feather in _flappyFeathers) {
                feather.Activate();
            }
        }

        private void TriggerSmokeClouds(Vector2 pos) {
            // Six clouds give 360 / 6 = 60 degrees between neighbours, starting at 0.
            float spread = 360f / _smokeClouds.Length;
            float rotation = 0;
            foreach (SmokeCloud smokeCloud in _smokeClouds) {
                smokeCloud.Activate(pos, rotation);
                rotation += spread;
            }
        }

        private Vector2[] GetSplatPositions() {
            // One random point in each of three horizontal bands (10–30%, 40–60% and 70–90% of the
            // height), all within the middle 30–70% of the width. Sorting by fresh GUIDs shuffles
            // which splat lands in which band.
            return new Vector2[] {
                new Vector2(Utils.GetRandomRangeFloat(Game1.BASE_DEVICE_WIDTH * 0.3f, (Game1.BASE_DEVICE_WIDTH * 0.7f)),
                    Utils.GetRandomRangeFloat((Game1.BASE_DEVICE_HEIGHT * 0.1f),(Game1.BASE_DEVICE_HEIGHT * 0.3f))),
                new Vector2(Utils.GetRandomRangeFloat(Game1.BASE_DEVICE_WIDTH * 0.3f, (Game1.BASE_DEVICE_WIDTH * 0.7f)),
                    Utils.GetRandomRangeFloat((Game1.BASE_DEVICE_HEIGHT * 0.4f),(Game1.BASE_DEVICE_HEIGHT * 0.6f))),
                new Vector2(Utils.GetRandomRangeFloat(Game1.BASE_DEVICE_WIDTH * 0.3f, (Game1.BASE_DEVICE_WIDTH * 0.7f)),
                    Utils.GetRandomRangeFloat((Game1.BASE_DEVICE_HEIGHT * 0.7f),(Game1.BASE_DEVICE_HEIGHT * 0.9f))),
            }.OrderBy(g => Guid.NewGuid()).ToArray(); // Randomly order elements
        }

        private void ShowHitText(int bodyPartIdx, Vector2 position, int enemyType, Color color) {
            // Picks the text type from the enemy type: BOOM for bombs, SPLAT for fugus, BLOCK
            // otherwise.
            HitText hitText = GetNextAvailableHitText();
            if (hitText != null) {

                int hitTextType = HitText.HIT_TEXT_BLOCK;
                if (enemyType == Enemy.ENEMY_TYPE_BOMB) {
                    hitTextType = HitText.HIT_TEXT_BOOM;
                } else if (enemyType == Enemy.ENEMY_TYPE_FUGU) {
                    hitTextType = HitText.HIT_TEXT_SPLAT;
                }

                // Random rotation

                if (bodyPartIdx == BODY_PART_HAND_LEFT || bodyPartIdx == BODY_PART_FOOT_RIGHT) {
                    hitText.Rotation = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(15, 45) * -1);
                } else {
                    hitText.Rotation = Utils.DegreesToRadians(Utils.GetRandomRangeFloat(15, 45));
                }

                hitText.Activate(position.X, position.Y, hitTextType, color);
            }
        }

        private void ShowHitText_Damage(Vector2 position) {
            // The damage text is always the red OUCH frame, shown only if a hit text is free.
            HitText hitText = GetNextAvailableHitText();
            if (hitText != null) {
                hitText.Activate(position.X, position.Y, HitText.HIT_TEXT_OUCH, Color.Red);
            }
        }

        private void IncreaseScore() {
            // Counts only in PLAYING, so a hit registered in another state adds nothing. The score
            // text pulses to 1.2 over 0.2 s and back to 1 over 0.1 s. Earlier tweens are killed
            // and the scale reset first, so rapid hits restart the pulse from 1.
            if (_state != STATE_PLAYING) {
                return;
            }

            _score++;

            _txtInGameScore.KillAllTweens();
            _txtInGameScore.Scale = new Vector2(1, 1);
            _txtInGameScore.TweenScale = new Vector2Tweener(_txtInGameScore.Scale, new Vector2(1.2f, 1.2f), 0.2f, Exponential.EaseOut);
            _txtInGameScore.TweenScale.Ended += () => {
                _txtInGameScore.TweenScale = new Vector2Tweener(_txtInGameScore.Scale, new Vector2(1, 1), 0.1f, Linear.EaseNone);
            };
        }

        public void NinjaCallback_GetReadyEntryComplete() {
            // Called by the Ninja when its entry animation finishes.
            SetState(STATE_PLAYING);
        }

        public void NinjaCallback_LevelUpSequenceComplete() {
            // Records a new highest level reached. It is saved to storage only at game over, in
            // UpdateStats.
            if (_ninja.BandanaColorIdx > _bestBandanaLevel) {
                _bestBandanaLevel = _ninja.BandanaColorIdx;
            }
            SetState(STATE_PLAYING);
        }

        public void NinjaCallback_GameOverFallComplete() {
            // Called by the Ninja when the fall ends; this is the only path into GAME_OVER.
            SetState(STATE_GAME_OVER);
        }

        #endregion

        #region Available Item Finders

        private Enemy GetNextAvailableEnemy() {
            // Linear scan returning the first inactive enemy, or null when the whole pool is busy.
            foreach (Enemy enemy in _enemies) {
                if (!enemy.IsActive()) {
                    return enemy;
                }
            }
            return null;
        }

        private HitText GetNextAvailableHitText() {
            foreach (HitText hitText in _hitText) {
                // A reused hit text is rewound to frame 0 before Activate picks its type.
                if (!hitText.Visible) {
                    hitText.GotoFrame(0);
                    return hitText;
                }
            }
            return null;
        }

        private FragmentableSprite GetNextAvailableBottleSmashed() {
            foreach (FragmentableSprite bottleSmashed in _bottleSmashed) {
                // Linear scan for the first inactive shard sprite, or null if all six are
                // animating.
                if (!bottleSmashed.IsActive()) {
                    return bottleSmashed;
                }
            }
            return null;
        }
        #endregion

        #region Game Loop Overrides

        /// <summary>
        /// Allows game logic to run and makes calls to update objects with inputs and calculation
        /// </summary>
        /// <param name="gameTime">can be used in XNA tweening libraries such as tweener, this allows for animations that don't need to be based
        /// off the update speed of the game in order to have animations work. So instead of taking 60 frames to animate a circle from 0 to 360 by increasing 1 degree
        /// a frame, the animation will smoothly increase the degree's over the specified time, in this example if you used 1 second then the game would 
        /// have 1 second to update a degree between 0-360)</param>
        public override void Update(GameTime gameTime) {
            // Nothing runs before LoadContent leaves INACTIVE.
            if (_state == STATE_INACTIVE) {
                return;
            }

            // CurrMillis is sampled once per frame and is the clock for every millisecond deadline
            // in this class.
            CurrMillis = Utils.GetCurrentMillis();
            base.Update(gameTime);
            // Input comes first, so clicks registered there are read by CheckForButtonActions
            // inside the state update below in the same frame.
            HandleInput();

            // PAUSED matches no branch here, so the play field freezes while the pause message is
            // up.
            if (_state == STATE_TITLE) {
                UpdateTitleOverlay(gameTime);
            } else if (InPlay()) {
                UpdateInGameOverlay(gameTime);
                // Game time is counted only while in play, for the total-time stat.
                _gameDurationMillis += gameTime.ElapsedGameTime.Milliseconds;
            } else if (InHelp()) {
                UpdateHelp(gameTime);
            } else if (_state == STATE_GAME_OVER) {
                UpdateResultOverlay(gameTime);
            }

            // Example for MEDIUM (1500 ms, 16 px): with 750 ms left the offset is ±8, its sign
            // alternating each frame, and the flag clears once the count reaches 0.
            if (_shaking) {
                if (_shakeMillis <= 0) {
                    _shaking = false;
                } else {
                    _shakeMillis -= gameTime.ElapsedGameTime.Milliseconds;
                    _xShake = (int)Math.Round(_xShakeInitial * ((float)_shakeMillis / _shakeMillisInitial));
                    _yShake = (int)Math.Round(_yShakeInitial * ((float)_shakeMillis / _shakeMillisInitial));
                    _xShakeInitial *= -1;
                }
            }

            // Only an overlay with buttons needs per-frame updates; a plain message is dismissed
            // by HandleInput.
            if (_messageOverlay.Visible && _messageOverlay.HasButtons) {
                _messageOverlay.Update(gameTime);
                _messageOverlay.CheckForButtonActions();
            }

            // The shared timer advances last, after the state update, in every state including
            // PAUSED.
            if (_tweenPause != null) {
                _tweenPause.Update(gameTime);
            }
        }

        private void UpdateTitleOverlay(GameTime gameTime) {
            if (_state != STATE_TITLE) {
                return;
            }

            // Stats

            if (_nextStatChange > 0 && CurrMillis > _nextStatChange) {
                // With two stats the toggle alternates: AVG goes back to GAMES, and GAMES advances
                // to AVG.
                _currStat = _currStat == STAT_AVERAGE_SCORE ? STAT_NUM_GAMES : (_currStat + 1);
                InitNextStatChange();
                SetTitleStat();
            }

            // Doors

            _titleDoorLeft.Update(gameTime);
            _titleDoorRight.Update(gameTime);

            // Hover ninja

            if (_titleNinjaHoverMoveStep != 0) {
                _titleNinjaNewY = _titleNinja.Y + _titleNinjaHoverMoveStep;
                if (_titleNinjaHoverMoveStep > 0 && _titleNinjaNewY > _titleNinjaHoverLow) {
                    _titleNinjaNewY = _titleNinjaHoverLow;
                    _titleNinjaHoverMoveStep *= -1;
                } else if (_titleNinjaHoverMoveStep < 0 && _titleNinjaNewY < _titleNinjaHoverHigh) {
                    _titleNinjaNewY = _titleNinjaHoverHigh;
                    _titleNinjaHoverMoveStep *= -1;
                }
                _titleNinja.Y = _titleNinjaNewY;
            }
            _titleNinja.Update(gameTime);
            _titleNinjaSilhouette.Update(gameTime);
            // The scarf follows the ninja, and its angle comes from the ninja's Y between the
            // hover top and the standing position, scaled onto 14 to -3 degrees. The silhouette
            // copies the same angle.
            _titleNinjaSwordScarf.X = _titleNinja.X + _titleNinjaSwordScarfOffsetX;
            _titleNinjaSwordScarf.Y = _titleNinja.Y + _titleNinjaSwordScarfOffsetY;
            _titleNinjaSwordScarf.Rotation = Utils.DegreesToRadians(Utils.GetScaledValueFloat(_titleNinja.Y, _titleNinjaHoverHigh, _titleNinjaStartPos.Y, TITLE_NINJA_SWORD_SCARF_ROTATION_MAX, TITLE_NINJA_SWORD_SCARF_ROTATION_MIN));
            _titleNinjaSwordScarf.Update(gameTime);
            _titleNinjaSwordScarfSilhouette.Rotation = _titleNinjaSwordScarf.Rotation;
            _titleNinjaSwordScarfSilhouette.Update(gameTime);
            // The shadow's width scale follows the ninja's Y between the hover top and bottom,
            // from 0.85 to 1.
            _titleNinjaShadow.Scale = new Vector2(Utils.GetScaledValueFloat(_titleNinja.Y, _titleNinjaHoverHigh, _titleNinjaHoverLow, TITLE_NINJA_SHADOW_SCALE_X_HIGH, 1), 1);
            _titleNinjaShadow.Update(gameTime);

            _titlePillarShadowLeft.Update(gameTime);
            _titlePillarShadowRight.Update(gameTime);

            _btnPlay.Update(gameTime);
            _btnRate.Update(gameTime);
            _btnSoundOn.Update(gameTime);
            _btnSoundOff.Update(gameTime);

            CheckForButtonActions();
        }

        private void InitNextStatChange() {
            // The next stat switch is due 3 s after the current frame's time.
            _nextStatChange = CurrMillis + 3000;
        }

        private void SetTitleStat() {
            switch (_currStat) {
                case STAT_NUM_GAMES:
                    _txtStatLabel.Text = "GAMES";
                    _txtStat.Text = _numGames.ToString();

                    break;
                case STAT_AVERAGE_SCORE:
                    _txtStatLabel.Text = "AVG";
                    // The average uses integer division, so 250 points over 3 games shows 83; with
                    // no games it shows 0.
                    _txtStat.Text = (_numGames > 0) ? (_totalScore / _numGames).ToString() : "0";

                    break;
            }
            // Origins are recomputed after the text changes so both lines stay centred.
            _txtStatLabel.Origin = new Vector2(_txtStatLabel.Width / 2, 0);
            _txtStat.Origin = new Vector2(_txtStat.Width / 2, 0);
        }

        private void UpdateInGameOverlay(GameTime gameTime) {
            UpdateNinja(gameTime);
            UpdateEnemies(gameTime);
            UpdateHUD(gameTime);

            // Only GET_READY animates the banner and only PLAYING spawns and collides. LEVEL_UP
            // and DYING keep moving the objects without new enemies or hits.
            switch (_state) {
                case STATE_GET_READY:
                    _getReady.Update(gameTime);

                    break;
                case STATE_PLAYING:
                    CheckForEnemySequence();
                    CollisionCheck_AllEnemiesHitOnNinja();

                    break;
            }
        }

        private void UpdateNinja(GameTime gameTime) {
            if (_state == STATE_GAME_OVER || _state == STATE_TITLE) {
                return;
            }

            _ninja.Update(gameTime);

            // The clone rides at a fixed offset from the ninja, so it falls with the ninja during
            // DYING, and the hit burst is updated along with it.
            if (_enemyThatHitNinja != null) {
                _enemyThatHitNinja.Y = _ninja.Y + _enemyThatHitNinjaYOffset;
                _enemyThatHitNinja.Update(gameTime);
                _ninjaHitPoint.Update(gameTime);
            }

            // Each frame the parts are first put back at home relative to the ninja, then their
            // own Update runs.
            for (int i = 0; i < _bodyParts.Length; i++) {
                _bodyParts[i].X = _ninja.X + _bodyPartHomeOffsets[i].X;
                _bodyParts[i].Y = _ninja.Y + _bodyPartHomeOffsets[i].Y;
                _bodyParts[i].Update(gameTime);
            }
        }

        private void UpdateEnemies(GameTime gameTime) {
            foreach (Enemy enemy in _enemies) {
                enemy.Update(gameTime);
            }
            foreach (SmokeCloud smokeCloud in _smokeClouds) {
                smokeCloud.Update(gameTime);
            }
            foreach (FragmentableSprite bottleSmashed in _bottleSmashed) {
                // Only active shard sprites are updated and, in DrawEnemies, drawn.
                if (bottleSmashed.IsActive()) {
                    bottleSmashed.Update(gameTime);
                }
            }
            foreach (Feather feather in _flappyFeathers) {
                feather.Update(gameTime);
            }
            _flappyFront.Update(gameTime);
        }

        private void UpdateHUD(GameTime gameTime) {
            if (!InPlay()) {
                return;
            }
            // Re-centred every frame because the text's width changes with the number of digits.
            _txtInGameScore.Text = _score.ToString();
            _txtInGameScore.Origin = new Vector2(_txtInGameScore.GetTextSize().X / 2, _txtInGameScore.Height / 2);
            _txtInGameScore.Update(gameTime);
            _txtTapToPause.Update(gameTime);

            _triggerFootLeft.Update(gameTime);
            _triggerFootRight.Update(gameTime);
            _triggerHandLeft.Update(gameTime);
            _triggerHandRight.Update(gameTime);

            foreach (HitText hitText in _hitText) {
                hitText.Update(gameTime);
            }
            foreach (Splat splat in _splats) {
                splat.Update(gameTime);
            }

            CheckForButtonActions();
        }

        private void UpdateHelp(GameTime gameTime) {
            if (!InHelp()) {
                return;
            }

            // Help only animates the arrows and the help play button, then checks for that
            // button's click.
            foreach (Sprite helpArrow in _helpArrows) {
                helpArrow.Update(gameTime);
            }
            _btnPlayFromHelp.Update(gameTime);

            CheckForButtonActions();
        }

        private void UpdateResultOverlay(GameTime gameTime) {
            if (_state != STATE_GAME_OVER) {
                return;
            }

            // The overlay is null until the first game over has run ShowResult.
            if (_currResultOverlay != null) {
                _currResultOverlay.Update(gameTime);
            }
            _btnResultClose.Update(gameTime);
            _btnResultPlay.Update(gameTime);
            _btnResultFacebook.Update(gameTime);
            _btnResultTwitter.Update(gameTime);

            CheckForButtonActions();
        }

        private void UpdateBestScore() {
            // Centre origin with X set half the text width plus 10 in from BASE_DEVICE_WIDTH, so
            // the right edge of the text sits 10 units from the screen's right side.
            _txtInGameBestScore.Text = "HI:" + _bestScore.ToString();
            _txtInGameBestScore.Origin = new Vector2(_txtInGameBestScore.GetTextSize().X / 2, 0);
            _txtInGameBestScore.X = Game1.BASE_DEVICE_WIDTH - (_txtInGameBestScore.GetTextSize().X / 2) - 10;
        }

        /// <summary>
        /// Draw objects onto the screen
        /// </summary>
        /// <param name="gameTime">keeps the animations the same regardless of the difference in game speed</param>
        public override void Draw(GameTime gameTime) {
            // While shaking, the scene is drawn into the offscreen target and then copied to the
            // screen with an offset in DrawShake.
            if (_shaking) {
                GraphicsDevice.SetRenderTarget(_shakeRenderTarget);
            }

            base.Draw(gameTime);

            // The clear happens on whichever target is current, so the shake target is cleared as
            // well.
            GraphicsDevice.Clear(Game1.COLOR_BACKGROUND);

            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // PAUSED is drawn like play, so the frozen field stays visible under the pause
            // message.
            if (_state == STATE_TITLE) {
                DrawTitleOverlay(gameTime);
            } else if (InPlay() || _state == STATE_GAME_PAUSED) {
                DrawInGameOverlay(gameTime);
            } else if (InHelp()) {
                DrawHelp(gameTime);
            } else if (_state == STATE_GAME_OVER) {
                DrawResultOverlay(gameTime);
            }

            // The message overlay is drawn after the scene in every state, so it sits on top.
            _messageOverlay.Draw(gameTime, SpriteBatch);

            SpriteBatch.End();

            // The back buffer is restored before DrawShake copies the captured frame onto it.
            if (_shaking) {
                GraphicsDevice.SetRenderTarget(null);
                DrawShake(gameTime);
            }
        }

        private void DrawTitleOverlay(GameTime gameTime) {
            // Draw order matters: backlight and shadow first, then the ninja with its black
            // silhouettes, then the doors over them, so the closed doors hide the ninja until they
            // slide away.
            _titleNinjaBacklight.Draw(gameTime, SpriteBatch);
            _titleNinjaShadow.Draw(gameTime, SpriteBatch);
            _titleNinjaSwordScarf.Draw(gameTime, SpriteBatch);
            _titleNinja.Draw(gameTime, SpriteBatch);
            _titleNinjaSilhouette.DrawBlended(gameTime, SpriteBatch, Color.Black);
            _titleNinjaSwordScarfSilhouette.DrawBlended(gameTime, SpriteBatch, Color.Black);
            _titleDoorLeft.Draw(gameTime, SpriteBatch);
            _titleDoorRight.Draw(gameTime, SpriteBatch);
            _titleDoorFrameTop.Draw(gameTime, SpriteBatch);
            _titleDoorFrameBottom.Draw(gameTime, SpriteBatch);
            _titlePillarLeft.Draw(gameTime, SpriteBatch);
            _titlePillarRight.Draw(gameTime, SpriteBatch);
            _titlePillarShadowLeft.Draw(gameTime, SpriteBatch);
            _titlePillarShadowRight.Draw(gameTime, SpriteBatch);
            _titlePillarUnlocksLeft.Draw(gameTime, SpriteBatch);
            _titlePillarUnlocksRight.Draw(gameTime, SpriteBatch);
            _titleRoof.Draw(gameTime, SpriteBatch);
            _btnPlay.Draw(gameTime, SpriteBatch);
            _btnRate.Draw(gameTime, SpriteBatch);
            _btnSoundOn.Draw(gameTime, SpriteBatch);
            _btnSoundOff.Draw(gameTime, SpriteBatch);
            _txtBestScoreLabel.Draw(gameTime, SpriteBatch);
            _txtBestScore.Draw(gameTime, SpriteBatch);
            _txtStatLabel.Draw(gameTime, SpriteBatch);
            _txtStat.Draw(gameTime, SpriteBatch);
        }

        private void DrawInGameOverlay(GameTime gameTime) {
            DrawBackground(gameTime);

            // The get-ready banner is drawn only in its own state, underneath the ninja.
            if (_state == STATE_GET_READY) {
                _getReady.Draw(gameTime, SpriteBatch);
            }
            DrawNinja(gameTime);
            DrawEnemies(gameTime);
            DrawHUD(gameTime);
        }

        private void DrawBackground(GameTime gameTime) {
            _background.DrawStretchVert(gameTime, SpriteBatch);
        }

        private void DrawNinja(GameTime gameTime) {
            _ninja.Draw(gameTime, SpriteBatch);
            for (int i = 0; i < _bodyParts.Length; i++) {

                // Special case for level up sword uppercut, replace hands with sword

                if (!_ninja._levelUpSwordActive || (i == BODY_PART_FOOT_LEFT || i == BODY_PART_FOOT_RIGHT)) {
                    _bodyParts[i].Draw(gameTime, SpriteBatch);
                }
            }
            _ninja.DrawTopLevelElements(gameTime, SpriteBatch);

            // The clone and its burst are drawn on top of the ninja.
            if (_enemyThatHitNinja != null) {
                _enemyThatHitNinja.Draw(gameTime, SpriteBatch);
                _ninjaHitPoint.Draw(gameTime, SpriteBatch);
            }
        }

        private void DrawEnemies(GameTime gameTime) {
            foreach (Enemy enemy in _enemies) {
                enemy.Draw(gameTime, SpriteBatch);
            }
            foreach (SmokeCloud smokeCloud in _smokeClouds) {
                smokeCloud.Draw(gameTime, SpriteBatch);
            }
            foreach (FragmentableSprite bottleSmashed in _bottleSmashed) {
                if (bottleSmashed.IsActive()) {
                    bottleSmashed.Draw(gameTime, SpriteBatch);
                }
            }
            _flappyFront.Draw(gameTime, SpriteBatch);
            foreach (Feather feather in _flappyFeathers) {
                feather.Draw(gameTime, SpriteBatch);
            }
        }

        private void DrawHUD(GameTime gameTime) {
            // The HUD also draws during PAUSED, so the score and lives stay visible.
            if (!InPlay() && _state != STATE_GAME_PAUSED) {
                return;
            }

            DrawBodyPartButtons(gameTime);

            DrawText(_txtInGameScore, gameTime);
            DrawText(_txtInGameBestScore, gameTime);
            DrawText(_txtTapToPause, gameTime);

            // One icon per remaining life, from the left.
            for (int i = 0; i < _numLives; i++) {
                _liveIcons[i].Draw(gameTime, SpriteBatch);
            }

            // Splats and hit texts are tinted with their own colour, taken from the colour tables
            // or the hit colour.
            foreach (Splat splat in _splats) {
                splat.DrawBlended(gameTime, SpriteBatch, splat.Color);
            }
            foreach (HitText hitText in _hitText) {
                hitText.DrawBlended(gameTime, SpriteBatch, hitText.Color);
            }
        }

        private void DrawHelp(GameTime gameTime) {
            if (!InHelp()) {
                return;
            }

            // Help draws the play background and the button bar, then the arrows and texts on top.
            DrawBackground(gameTime);
            DrawBodyPartButtons(gameTime);

            foreach (Sprite helpArrow in _helpArrows) {
                helpArrow.Draw(gameTime, SpriteBatch);
            }

            _helpText1.Draw(gameTime, SpriteBatch);
            _helpText2.Draw(gameTime, SpriteBatch);
            _btnPlayFromHelp.Draw(gameTime, SpriteBatch);
        }

        private void DrawBodyPartButtons(GameTime gameTime) {
            // The bar first, then the four buttons on top of it.
            _buttonBackground.Draw(gameTime, SpriteBatch);
            _triggerFootLeft.Draw(gameTime, SpriteBatch);
            _triggerFootRight.Draw(gameTime, SpriteBatch);
            _triggerHandLeft.Draw(gameTime, SpriteBatch);
            _triggerHandRight.Draw(gameTime, SpriteBatch);
        }

        private void DrawResultOverlay(GameTime gameTime) {
            // The play background is darkened by a 75% black fill over the whole device area
            // before the overlay.
            DrawBackground(gameTime);

            // Translucent background overlay.

            Primitives2D.FillRectangle(SpriteBatch, Utils.GetRectangleInt(0, 0, Game1.DEVICE_WIDTH, Game1.DEVICE_HEIGHT), Color.Black * 0.75f);

            // The HI text stays visible on the result screen, drawn before the overlay.
            _txtInGameBestScore.Draw(gameTime, SpriteBatch);
            if (_currResultOverlay != null) {
                _currResultOverlay.Draw(gameTime, SpriteBatch);
                _txtResultOverlayScore.Draw(gameTime, SpriteBatch);
                _resultOverlayLevelNames.Draw(gameTime, SpriteBatch);
            }
            _btnResultClose.Draw(gameTime, SpriteBatch);
            _btnResultPlay.Draw(gameTime, SpriteBatch);
            _btnResultFacebook.Draw(gameTime, SpriteBatch);
            _btnResultTwitter.Draw(gameTime, SpriteBatch);
        }

        private void DrawText(TextSprite text, GameTime gameTime) {
            // Skips null or hidden text.
            if (text != null && text.Visible) {
                text.Draw(gameTime, SpriteBatch);
            }
        }

        #endregion

        #region Input Handling

        private bool CheckForPause() {
            // Only in the four in-play states does a touch released at or above PAUSE_ZONE_Y
            // pause. Returning true makes HandleInput skip strikes for that touch.
            if (_state == STATE_PLAYING || _state == STATE_GET_READY || _state == STATE_DYING || _state == STATE_LEVEL_UP) {
                if (_touchPoint.Y <= PAUSE_ZONE_Y) {
                    if (_touches[0].State == TouchLocationState.Released) {
                        SetState(STATE_GAME_PAUSED);
                        return true;
                    }
                }
            }
            return false;
        }

        public void HandleInput() {
            // Only the first touch is examined each frame; further fingers are ignored.
            _touches = TouchPanel.GetState();
            if (_touches.Count > 0) {
                _touchPoint.X = (int)_touches[0].Position.X;
                _touchPoint.Y = (int)_touches[0].Position.Y;

                // While a message is visible it takes all input: one with buttons gets the touch
                // point, and one without buttons closes on release.
                if (_messageOverlay.Visible) {
                    if (_messageOverlay.HasButtons) {
                        _messageOverlay.RegisterTouch(_touchPoint);
                    } else {
                        // A message without buttons is dismissed by a tap anywhere
                        if (_touches[0].State == TouchLocationState.Released) {
                            _messageOverlay.Visible = false;

                            // Resume when out of paused state

                            if (_state == STATE_GAME_PAUSED) {
                                // Resuming writes the saved state back directly, without SetState,
                                // so no entry effects replay.
                                _state = _returnState;
                            }
                        }
                    }
                } else {
                    // The pause check comes first, so a release above the line pauses instead of
                    // striking.
                    if (CheckForPause()) {
                        return;
                    }

                    switch (_state) {
                        case STATE_SHOW_HELP_TEXT:
                        case STATE_GAME_OVER:
                        case STATE_TITLE:
                            // These states only have buttons; the click is recorded here and acted
                            // on in CheckForButtonActions.
                            RegisterButtonClick(_touchPoint);

                            break;
                        case STATE_PLAYING:
                            // Strikes fire on any touch state while a finger is down, not only on
                            // release, so holding repeats a strike every 250 ms. The X quarter
                            // picks the part: first quarter left foot, second left hand, third
                            // right hand, fourth right foot. A point exactly on a boundary goes to
                            // the left quarter, because that branch is tested first.
                            if (_touchPoint.Y > PAUSE_ZONE_Y && CurrMillis >= _nextBodyPartTrigger) {
                                if (_touchPoint.X <= Game1.DEVICE_WIDTH * 0.25f) {
                                    _nextBodyPartTrigger = CurrMillis + BODY_PART_TRIGGER_SPACING_MILLIS;
                                    TriggerBodyPart(_bodyParts[BODY_PART_FOOT_LEFT], GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_FOOT_LEFT, false), GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_FOOT_LEFT, true), BODY_PART_FOOT_LEFT);
                                } else if (_touchPoint.X >= Game1.DEVICE_WIDTH * 0.25f && _touchPoint.X <= Game1.DEVICE_WIDTH * 0.5f) {
                                    _nextBodyPartTrigger = CurrMillis + BODY_PART_TRIGGER_SPACING_MILLIS;
                                    TriggerBodyPart(_bodyParts[BODY_PART_HAND_LEFT], GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_HAND_LEFT, false), GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_HAND_LEFT, true), BODY_PART_HAND_LEFT);
                                } else if (_touchPoint.X >= Game1.DEVICE_WIDTH * 0.5f && _touchPoint.X <= Game1.DEVICE_WIDTH * 0.75f) {
                                    _nextBodyPartTrigger = CurrMillis + BODY_PART_TRIGGER_SPACING_MILLIS;
                                    TriggerBodyPart(_bodyParts[BODY_PART_HAND_RIGHT], GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_HAND_RIGHT, false), GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_HAND_RIGHT, true), BODY_PART_HAND_RIGHT);
                                } else if (_touchPoint.X >= Game1.DEVICE_WIDTH * 0.75f) {
                                    _nextBodyPartTrigger = CurrMillis + BODY_PART_TRIGGER_SPACING_MILLIS;
                                    TriggerBodyPart(_bodyParts[BODY_PART_FOOT_RIGHT], GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_FOOT_RIGHT, false), GetBodyPartOffset(_ninja.GetPosition(), BODY_PART_FOOT_RIGHT, true), BODY_PART_FOOT_RIGHT);
                                }
                            }

                            break;
                    }
                }
            }
        }

        private void TriggerBodyPart(Sprite bodyPart, Vector2 homePos, Vector2 attackPos, int bodyPartIdx) {
            // One of the four yell sounds at random, then the ninja's own strike animation.
            Game1.SoundManager.PlaySoundEffect(Utils.GetRandomRangeInt(SoundManager.SND_YELL_1, SoundManager.SND_YELL_4));

            _ninja.AnimateOnBodyPartTrigger(bodyPartIdx);

            // The part is active from the start of the 0.1 s outward tween until the 0.15 s return
            // ends; the collision check can clear it earlier on a hit.
            _bodyPartActive[bodyPartIdx] = true;
            bodyPart.TweenPosition = new Vector2Tweener(homePos, attackPos, .1f, Exponential.EaseOut);
            bodyPart.TweenPosition.Ended += () => {
                bodyPart.TweenPosition = new Vector2Tweener(attackPos, homePos, .15f, Linear.EaseNone);
                bodyPart.TweenPosition.Ended += () => {
                    bodyPart.TweenPosition = null;
                    _bodyPartActive[bodyPartIdx] = false;
                };
            };

            // The part swells to 1.8 times size on the way out and shrinks back to 1 on the
            // return, with the same timings as the movement.
            bodyPart.TweenScale = new Vector2Tweener(bodyPart.Scale, new Vector2(1.8f, 1.8f), .1f, Exponential.EaseOut);
            bodyPart.TweenScale.Ended += () => {
                bodyPart.TweenScale = new Vector2Tweener(bodyPart.Scale, new Vector2(1, 1), .15f, Linear.EaseNone);
                bodyPart.TweenScale.Ended += () => {
                    bodyPart.TweenScale = null;
                };
            };
        }

        private Vector2 GetBodyPartOffset(Vector2 pos, int idx, bool attackPos) {
            // Adds the stored home or attack offset to the given position.
            return attackPos ?
                new Vector2(pos.X + _bodyPartAttackOffsets[idx].X, pos.Y + _bodyPartAttackOffsets[idx].Y) :
                new Vector2(pos.X + _bodyPartHomeOffsets[idx].X, pos.Y + _bodyPartHomeOffsets[idx].Y);
        }

        private void RegisterButtonClick(Point pt) {
            // On the title only the visible sound button takes clicks; the off button is
            // registered with extra arguments.
            if (_state == STATE_TITLE) {
                _btnPlay.RegisterClick(pt);
                _btnRate.RegisterClick(pt);
                if (_btnSoundOn.Visible) {
                    _btnSoundOn.RegisterClick(pt);
                } else {
                    _btnSoundOff.RegisterClick(pt, 0.5f, true);
                }
            } else if (_state == STATE_SHOW_HELP_TEXT) {
                _btnPlayFromHelp.RegisterClick(pt);
            } else if (_state == STATE_GAME_OVER) {
                _btnResultClose.RegisterClick(pt);
                _btnResultPlay.RegisterClick(pt);
                _btnResultFacebook.RegisterClick(pt);
                _btnResultTwitter.RegisterClick(pt);
            }
        }

        private void CheckForButtonActions() {
            // Each handled button is Reset first so its click fires once. The else-if chain
            // handles at most one button per frame.
            if (_state == STATE_TITLE) {
                if (_btnPlay.IsClicked()) {
                    _btnPlay.Reset();
                    PlayGame(true);
                } else if (_btnRate.IsClicked()) {
                    _btnRate.Reset();

                    // Opens the store page through the market scheme, falling back to the web
                    // page, and finally to an error message if neither can be opened.
                    Intent intent = new Intent(Intent.ActionView);
                    try {

                        intent.SetData(Uri.Parse(GOOGLE_PLAY_MARKET_URL));

                        Game.Activity.StartActivity(intent);
                    } catch (ActivityNotFoundException) {
                        try {
                            intent.SetData(Uri.Parse(GOOGLE_PLAY_BROWSER_URL));
                            Game.Activity.StartActivity(intent);
                        } catch (ActivityNotFoundException) {
                            _messageOverlay.Init(string.Empty, new string[] { "COULD NOT OPEN THE", "ANDROID MARKET :(", "", "PLEASE INSTALL THE", "MARKET APP AND RETRY" });
                        }
                    }
                } else if (_btnSoundOn.IsClicked()) {
                    // Sound settings are saved at once, with 0 for off and 1 for on, matching the
                    // read in LoadContent.
                    _btnSoundOn.Reset();
                    _btnSoundOn.Visible = false;
                    _btnSoundOff.Visible = true;
                    Game1.SettingSound = false;
                    Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_SOUND, 0);
                } else if (_btnSoundOff.IsClicked()) {
                    _btnSoundOff.Reset();
                    _btnSoundOn.Visible = true;
                    _btnSoundOff.Visible = false;
                    Game1.SettingSound = true;
                    Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_SOUND, 1);
                }
            } else if (_state == STATE_SHOW_HELP_TEXT) {
                if (_btnPlayFromHelp.IsClicked()) {
                    _btnPlayFromHelp.Reset();
                    SetState(STATE_GET_READY);
                }
            } else if (_state == STATE_GAME_OVER) {
                // Close returns to the title, and Play starts a new run without help; both hide
                // the banner and buttons first.
                if (_btnResultClose.IsClicked()) {
                    _btnResultClose.Reset();
                    ExitResultScreen();
                    SetState(STATE_TITLE);
                } else if (_btnResultPlay.IsClicked()) {
                    _btnResultPlay.Reset();
                    ExitResultScreen();
                    PlayGame(false);
                } else if (_btnResultFacebook.IsClicked()) {
                    _btnResultFacebook.Reset();
                    // A false return from the post shows an error message; the screen stays on the
                    // result.
                    if (!Game1.FacebookManager.PostToFeed(_score, _ninja.GetBandanaColorName(), _ninja.GetBandanaSymbolName())) {
                        _messageOverlay.Init(string.Empty, new string[] { "COULD NOT POST TO", "YOUR FACEBOOK FEED :(", "", "PLEASE INSTALL THE", "FACEBOOK APP AND LOGIN" });
                    }
                } else if (_btnResultTwitter.IsClicked()) {
                    _btnResultTwitter.Reset();
                    // The tweet gets the path from GetResultImageForTwitterPost, which is an empty
                    // string if building the image failed.
                    if (!Game1.TwitterManager.Tweet(_score, _ninja.GetBandanaSymbolName(), GetResultImageForTwitterPost())) {
                        _messageOverlay.Init(string.Empty, new string[] { "COULD NOT SEND TWEET :(", "", "PLEASE INSTALL THE", "TWITTER APP AND LOGIN" });
                    }
                }
            }
        }

        private string GetResultImageForTwitterPost() {
            // Fills the hidden result view with the drawables named after the bandana colour, the
            // score in the bandana colour and the level-name image. It then renders the view to a
            // PNG and saves it through Utils.CreateImage, returning that call's result. Any
            // exception gives an empty string.
            try {
                // Set background image to scoreboard

                int resId = Utils.GetResourceIdFromName(Game.Activity, Utils.RESOURCE_TYPE_DRAWABLE, "game_over_ninja_" + _ninja.GetBandanaColorName());
                _resultView.SetBackgroundResource(resId);

                // Set score text color to Bandana color

                Color bc = _ninja.GetBandanaColor();
                // The XNA bandana colour is copied into an Android colour channel by channel.
                Android.Graphics.Color bcc = new Android.Graphics.Color(bc.R, bc.G, bc.B);
                _scoreText.Typeface = _resultFont;
                _scoreText.SetTextColor(bcc);
                _scoreText.Text = _score.ToString();

                // Set level name

                int lvlResId = Utils.GetResourceIdFromName(Game.Activity, Utils.RESOURCE_TYPE_DRAWABLE, "level_name_" + _ninja.GetBandanaColorName());
                _levelNameImage.SetImageResource(lvlResId);

                // Save image as png

                var bmp = Utils.GetBitmapFromView(_resultView);
                byte[] bitmapData = Utils.GetByteArrayFromBitmap(bmp, Bitmap.CompressFormat.Png, 100);

                return Utils.CreateImage("FingaNinja", "finga-ninja-result.png", bitmapData);

            } catch {

            }
            return string.Empty;

        }

        private void ExitResultScreen() {
            // Hides the banner and the result buttons; the overlay sprites are not drawn outside
            // GAME_OVER.
            if (BannerAdLayout != null) {
                BannerAdLayout.Visibility = ViewStates.Invisible;
            }
            _btnResultClose.Visible = false;
            _btnResultPlay.Visible = false;
            _btnResultFacebook.Visible = false;
            _btnResultTwitter.Visible = false;
        }

        private void ShowFeatureDisabledMessage() {
            ShowAlert(string.Empty, new string[] { "FEATURE DISABLED", "FOR TESTING" });
        }

        /// <summary>
        /// Public entry for showing a message through the shared overlay.
        /// </summary>
        public void ShowAlert(string title, string[] lines) {
            _messageOverlay.Init(title, lines);
        }

        #endregion

        #region Debug 

        private void UpdateStats() {
            // Each value is written back right after it changes, and the bandana level only when
            // it beats the stored one.
            if (_bestBandanaLevel > Game1.StorageManager.GetStorageItem(StorageManager.STORAGE_BANDANA_COLOR)) {
                Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_BANDANA_COLOR, _bestBandanaLevel);
            }

            if (_score > _bestScore) {
                _bestScore = _score;
                Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_BEST_SCORE, _bestScore);
            }

            // Totals always grow. Game time is stored in whole seconds, so a 95,400 ms run adds
            // 95.
            _totalScore += _score;
            Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_TOTAL_SCORE, _totalScore);
            _numGames++;
            Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_NUM_GAMES, _numGames);
            _totalGameTimeSecs += (int)Math.Floor(_gameDurationMillis / 1000f);
            Game1.StorageManager.SetStorageItem(StorageManager.STORAGE_TOTAL_GAME_TIME, _totalGameTimeSecs);
        }

        public void ShakeScreen(int shakeType) {
            // Unknown shake types are ignored.
            switch (shakeType) {
                case SHAKE_TYPE_LIGHT:
                    ShakeScreen(900, 10, 5);
                    
                    break;
                case SHAKE_TYPE_MEDIUM:
                    ShakeScreen(1500, 16, 8);
                    
                    break;
                case SHAKE_TYPE_HEAVY:
                    ShakeScreen(1800, 25, 10);
                    
                    break;
            }
        }

        public void ShakeScreen(long shakeMillis, int xShake, int yShake) {
            // Restarts any shake already running at full strength; the X offset starts at the full
            // amplitude.
            _shakeMillis = _shakeMillisInitial = shakeMillis;
            _xShake = _xShakeInitial = xShake;
            _yShake = _yShakeInitial = 0;
            _shaking = true;
        }

        protected void DrawShake(GameTime gameTime) {
            // Clears the back buffer and draws the frame captured in _shakeRenderTarget at
            // (_xShake, _yShake). The target is created at DEVICE size when missing.
            GraphicsDevice.Clear(Game1.COLOR_BACKGROUND);

            if (_shakeRenderTarget == null) {
                _shakeRenderTarget = new RenderTarget2D(GraphicsDevice, Game1.DEVICE_WIDTH, Game1.DEVICE_HEIGHT);
            }
            /************** SHAKE SCREEN ****************/
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            SpriteBatch.Draw(_shakeRenderTarget, new Vector2(_xShake, _yShake), Color.White);
            SpriteBatch.End();
            /************** END SHAKE SCREEN ***********/
        }

        #endregion
    }
}
