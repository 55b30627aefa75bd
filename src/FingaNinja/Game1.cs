/*
 * Sets up a portrait Android game and builds the shared static state that other code reads. The
 * constructor fixes the back buffer and the 30 fps timing, then computes the device size and its
 * scale against a 640x960 layout. LoadContent then creates the managers, loads every font and
 * texture into static dictionaries keyed by the name constants, starts the accelerometer, and
 * creates and loads the GameScreen. Other code reads assets through GetFont and GetTexture, which
 * return null before loading or for an unknown name. The accelerometer callback writes the latest
 * tilt into the static _xAccel.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Managers;
using Screens;

namespace FingaNinja
{
    /// <summary>
    /// Most state here is static, so any class can reach the managers, assets and device metrics
    /// without holding a reference to the game instance.
    /// </summary>
    public class Game1 : Game
    {
        // Variables
        GraphicsDeviceManager _graphics;

        /// <summary>
        /// Holds the negated Y component of the latest accelerometer reading, written by
        /// HandleAccelerometer; it stays 0 until the first reading arrives.
        /// </summary>
        public static double _xAccel;
        /// <summary>
        /// Kept in a static field so the sensor object and its event subscription stay referenced
        /// after InitAccelerometer returns.
        /// </summary>
        static Accelerometer _accelerometer;

        /// <summary>
        /// Null until LoadContent creates it, which is why OnActivated checks it before use.
        /// </summary>
        public GameScreen GameScreen 
        { 
            get; 
            private set; 
        }
        
        /// <summary>
        /// Assigned at the start of LoadContent, so it is null before content loading begins.
        /// </summary>
        public static SoundManager SoundManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Created in LoadContent before the assets are loaded; null until then.
        /// </summary>
        public static StorageManager StorageManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Created only after GameScreen.LoadContent has run, so it is still null while the screen
        /// loads.
        /// </summary>
        public static TwitterManager TwitterManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Like TwitterManager, created last in LoadContent and null until that point.
        /// </summary>
        public static FacebookManager FacebookManager
        {
            get;
            private set;
        }

        /// <summary>
        /// A plain static flag that defaults to false; nothing in this class assigns it.
        /// </summary>
        public static bool SettingSound
        {
            get;
            set;
        }

        // Base Device Constants
        public static float BASE_DEVICE_WIDTH = 640;
        /// <summary>
        /// Reference layout resolution; DeviceScale is the ratio of the real screen to these sizes.
        /// </summary>
        public static float BASE_DEVICE_HEIGHT = 960;

        /// <summary>
        /// Worked out once during static initialisation, so changing the base size later does not
        /// update the centre values.
        /// </summary>
        public static float BASE_DEVICE_CENTER_X = BASE_DEVICE_WIDTH / 2;
        public static float BASE_DEVICE_CENTER_Y = BASE_DEVICE_HEIGHT / 2;

        // Device Constants
        public static int DEVICE_WIDTH = 0;
        /// <summary>
        /// Zero until InitGameConstantsForDevice fills them in from the constructor.
        /// </summary>
        public static int DEVICE_HEIGHT = 0;
        public static float DEVICE_DENSITY = 0;
        /// <summary>
        /// Per-axis ratio of device pixels to the base layout, for example 1080x1920 gives (1.6875,
        /// 2.0); the two axes can differ, so the aspect ratio is not kept.
        /// </summary>
        public static Vector2 DeviceScale
        {
            get;
            set;
        }

        // Colors
        public static Color COLOR_TEXT_1 = new Color(255, 102, 00);
        /// <summary>
        /// The three-argument Color constructor makes fully opaque colours, so alpha is 255 for all
        /// of these.
        /// </summary>
        public static Color COLOR_TEXT_2 = new Color(255, 051, 00);
        public static Color COLOR_TEXT_3 = new Color(153, 000, 00);
        public static Color COLOR_TEXT_4 = new Color(204, 000, 00);
        public static Color COLOR_BACKGROUND = new Color(102, 000, 00);

        // Game Constants
        public static float GRAVITY = 1.2f;

        // Fonts
        private const string FONT_ROOT = @"Fonts\";

        /// <summary>
        /// Each font name serves as the dictionary key and is appended to FONT_ROOT to form the
        /// content path, for example "Fonts\04b24-pt32".
        /// </summary>
        public const string FONT_04B24_PT_32 = "04b24-pt32";
        public const string FONT_04B24_PT_34 = "04b24-pt34";
        public const string FONT_04B24_PT_40 = "04b24-pt40";
        public const string FONT_04B24_PT_50 = "04b24-pt50";
        public const string FONT_04B24_PT_61 = "04b24-pt61";
        public const string FONT_04B24_ASSETS_PATH = "Fonts/04b24.ttf";

        /// <summary>
        /// Null until LoadAllFonts runs, and GetFont checks for that case.
        /// </summary>
        static IDictionary<string, SpriteFont> _allFonts;

        // Textures
        const string TEXTURE_ROOT = @"Graphics\";

        /// <summary>
        /// This key names a texture built in code in LoadAllTextures, not one loaded from a content
        /// file.
        /// </summary>
        public const string TEXTURE_SINGLE_PIXEL = "single-pixel";

        /// <summary>
        /// Each name is both the key in _allTextures and the file name under TEXTURE_ROOT; a new
        /// texture needs a constant here and a LoadTexture call.
        /// </summary>
        public const string TEXTURE_GAME_BACKGROUND = "game-background";
        public const string TEXTURE_GAME_BTN_CLOSE = "game-btn-close";
        public const string TEXTURE_GAME_BTN_FOOT_LEFT = "game-btn-foot-left";
        public const string TEXTURE_GAME_BTN_FOOT_RIGHT = "game-btn-foot-right";
        public const string TEXTURE_GAME_BTN_HAND_LEFT = "game-btn-hand-left";
        public const string TEXTURE_GAME_BTN_HAND_RIGHT = "game-btn-hand-right";
        public const string TEXTURE_GAME_BTN_TICK = "game-btn-tick";
        public const string TEXTURE_GAME_BUTTON_BACKGROUND = "game-button-background";
        public const string TEXTURE_GAME_ENEMY_BOMB = "game-enemy-bomb";
        public const string TEXTURE_GAME_ENEMY_BOTTLE = "game-enemy-bottle";
        public const string TEXTURE_GAME_ENEMY_BOTTLE_SMASHED = "game-enemy-bottle-smashed";
        public const string TEXTURE_GAME_ENEMY_FLAPPY_FEATHER = "game-enemy-flappy-feather";
        public const string TEXTURE_GAME_ENEMY_FLAPPY_FRONT = "game-enemy-flappy-front";
        public const string TEXTURE_GAME_ENEMY_FLAPPY_LEFT = "game-enemy-flappy-left";
        public const string TEXTURE_GAME_ENEMY_FLAPPY_RIGHT = "game-enemy-flappy-right";
        public const string TEXTURE_GAME_ENEMY_FORK = "game-enemy-fork";
        public const string TEXTURE_GAME_ENEMY_FUGU = "game-enemy-fugu";
        public const string TEXTURE_GAME_ENEMY_KNIFE = "game-enemy-knife";
        public const string TEXTURE_GAME_ENEMY_SHURIKEN_1 = "game-enemy-shuriken1";
        public const string TEXTURE_GAME_ENEMY_SHURIKEN_2 = "game-enemy-shuriken2";
        public const string TEXTURE_GAME_ENEMY_SHURIKEN_3 = "game-enemy-shuriken3";
        public const string TEXTURE_GAME_GET_READY = "game-get-ready";
        public const string TEXTURE_GAME_HIT_TEXT = "game-hit-text";
        public const string TEXTURE_GAME_LEVEL_UP_BADGES = "game-level-up-badges";
        public const string TEXTURE_GAME_LEVEL_UP_STAR = "game-level-up-star";
        public const string TEXTURE_GAME_LEVEL_UP_SWORD = "game-level-up-sword";
        public const string TEXTURE_GAME_LEVEL_UP_SWORD_FLASH = "game-level-up-sword-flash";
        public const string TEXTURE_GAME_LIVES_ICON = "game-lives-icon";
        public const string TEXTURE_GAME_NINJA_BANDANAS = "game-ninja-bandanas";
        public const string TEXTURE_GAME_NINJA_BODY = "game-ninja-body";
        public const string TEXTURE_GAME_NINJA_EYES = "game-ninja-eyes";
        public const string TEXTURE_GAME_NINJA_FOOT_LEFT = "game-ninja-foot-left";
        public const string TEXTURE_GAME_NINJA_FOOT_RIGHT = "game-ninja-foot-right";
        public const string TEXTURE_GAME_NINJA_HAND_LEFT = "game-ninja-hand-left";
        public const string TEXTURE_GAME_NINJA_HAND_RIGHT = "game-ninja-hand-right";
        public const string TEXTURE_GAME_NINJA_HEAD = "game-ninja-head";
        public const string TEXTURE_GAME_NINJA_HIT_POINT = "game-ninja-hit-point";
        public const string TEXTURE_GAME_NINJA_SWORD = "game-ninja-sword";
        public const string TEXTURE_GAME_NINJA_SWORD_SCARFS = "game-ninja-sword-scarfs";
        public const string TEXTURE_GAME_OVER_NINJA_WHITE = "game-over-ninja-white";
        public const string TEXTURE_GAME_OVER_NINJA_YELLOW = "game-over-ninja-yellow";
        public const string TEXTURE_GAME_OVER_NINJA_GREEN = "game-over-ninja-green";
        public const string TEXTURE_GAME_OVER_NINJA_BLUE = "game-over-ninja-blue";
        public const string TEXTURE_GAME_OVER_NINJA_PURPLE = "game-over-ninja-purple";
        public const string TEXTURE_GAME_OVER_NINJA_RED = "game-over-ninja-red";
        public const string TEXTURE_GAME_SMOKE = "game-smoke";
        public const string TEXTURE_GAME_SPLATS = "game-splats";
        public const string TEXTURE_GAME_TUTORIAL_ARROW = "game-tutorial-arrow";

        public const string TEXTURE_RESULT_BTN_CLOSE = "result-btn-close";
        public const string TEXTURE_RESULT_BTN_FACEBOOK = "result-btn-facebook";
        public const string TEXTURE_RESULT_BTN_TWITTER = "result-btn-twitter";
        public const string TEXTURE_RESULT_LEVEL_NAMES = "result-level-names";

        public const string TEXTURE_TITLE_BTN_PLAY = "title-btn-play";
        public const string TEXTURE_TITLE_BTN_RATE = "title-btn-rate";
        public const string TEXTURE_TITLE_BTN_SOUND_ON = "title-btn-sound-on";
        public const string TEXTURE_TITLE_BTN_SOUND_OFF = "title-btn-sound-off";
        public const string TEXTURE_TITLE_DOOR = "title-door";
        public const string TEXTURE_TITLE_DOOR_FRAME_BOTTOM = "title-door-frame-bottom";
        public const string TEXTURE_TITLE_DOOR_FRAME_TOP = "title-door-frame-top";
        public const string TEXTURE_TITLE_NINJAS = "title-ninjas";
        public const string TEXTURE_TITLE_NINJA_BACKLIGHT = "title-ninja-backlight";
        public const string TEXTURE_TITLE_NINJA_SHADOW = "title-ninja-shadow";
        public const string TEXTURE_TITLE_NINJA_SWORD_SCARFS = "title-ninja-sword-scarfs";
        public const string TEXTURE_TITLE_PILLAR_LEFT = "title-pillar-left";
        public const string TEXTURE_TITLE_PILLAR_RIGHT = "title-pillar-right";
        public const string TEXTURE_TITLE_PILLAR_SHADOW_LEFT = "title-pillar-shadow-left";
        public const string TEXTURE_TITLE_PILLAR_SHADOW_RIGHT = "title-pillar-shadow-right";
        public const string TEXTURE_TITLE_PILLAR_UNLOCKS_LEFT = "title-pillar-unlocks-left";
        public const string TEXTURE_TITLE_PILLAR_UNLOCKS_RIGHT = "title-pillar-unlocks-right";
        public const string TEXTURE_TITLE_ROOF = "title-roof";

         /// <summary>
         /// Null until LoadAllTextures runs, and GetTexture checks for that case.
         /// </summary>
         static IDictionary<string, Texture2D> _allTextures;

        // Methods
        public Game1()
        {
            // Content.Load resolves asset names under this folder, so "Fonts\04b24-pt32" is read
            // from Content/Fonts.
            Content.RootDirectory = "Content";
            
            // The GraphicsDeviceManager has to exist before the game initialises, which is why it
            // is created in the constructor.
            _graphics = new GraphicsDeviceManager(this);

            // Set up the graphics device and set full screen
            _graphics.SupportedOrientations = DisplayOrientation.Portrait;
            _graphics.IsFullScreen = true;

            // Set backbuffer based on bigger side
            if (Window.ClientBounds.Width > Window.ClientBounds.Height)
            {
                // Swaps the sides so the width is always the shorter one, matching portrait; a
                // 1920x1080 client area gives a 1080x1920 preferred buffer.
                _graphics.PreferredBackBufferWidth = Window.ClientBounds.Height;
                _graphics.PreferredBackBufferHeight = Window.ClientBounds.Width;
            }
            else
            {
                _graphics.PreferredBackBufferWidth = Window.ClientBounds.Width;
                _graphics.PreferredBackBufferHeight = Window.ClientBounds.Height;
            }

            // Update our game timing so it only requests 30fps
            IsFixedTimeStep = true;
            // 10,000,000 ticks per second divided by 30 is 333,333 ticks, about 33.3 ms per frame;
            // the integer division drops the remainder.
            TargetElapsedTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 30);

            // Get the constants
            InitGameConstantsForDevice();
        }

        /// <summary>
        /// Runs from the constructor, so the device sizes and DeviceScale are set before
        /// LoadContent and before any screen is built.
        /// </summary>
        private void InitGameConstantsForDevice()
        {
            #region Read device physical width and height

            // Reads the pixel size and density of the display from the Android activity's
            // resources.
            DisplayMetrics display = FingaNinja.Game1.Activity.Resources.DisplayMetrics;

            DEVICE_WIDTH = display.WidthPixels;
            DEVICE_HEIGHT = display.HeightPixels;
            DEVICE_DENSITY = display.Density;

            #endregion
            #region Adapt device height based on navigation bar height

            // GetIdentifier returns 0 when the resource is not found, so the check above 0 guards
            // the GetBoolean call; when the system reports a navigation bar, its height from Utils
            // is added to the reported height.
            int identifier = FingaNinja.Game1.Activity.Resources.GetIdentifier("config_showNavigationBar", "bool", "android");
            if ((identifier > 0) && (FingaNinja.Game1.Activity.Resources.GetBoolean(identifier)))
            {
                DEVICE_HEIGHT += Utils.GetBarHeight(Utils.BAR_TYPE_NAVIGATION);
            }

            #endregion
            
            // An int divided by a float gives float division, for example 720 / 640 = 1.125
            // instead of a truncated 1.
            float scaleX = DEVICE_WIDTH / BASE_DEVICE_WIDTH;
            float scaleY = DEVICE_HEIGHT / BASE_DEVICE_HEIGHT;

            DeviceScale = new Vector2(scaleX, scaleY);
        }

        /// <summary>
        /// The order matters: fonts and textures load before GameScreen is constructed and loaded,
        /// so the static getters already return assets by then.
        /// </summary>
        protected override void LoadContent()
        {
            // Init static managers
            SoundManager = new SoundManager();
            SoundManager.LoadSounds(Content);

            StorageManager = new StorageManager();
            
            // Load assets
            LoadAllFonts();
            LoadAllTextures();

            InitAccelerometer();

            // Set up the game screen
            GameScreen = new GameScreen(this);
            // Adding the screen to Components lets the framework drive it through base.Update; its
            // LoadContent is then called directly here.
            Components.Add(GameScreen);
            GameScreen.LoadContent();

            // Both social managers receive the Android activity from the static Game.Activity.
            TwitterManager = new TwitterManager(Game.Activity);
            FacebookManager = new FacebookManager(Game.Activity);
        }

        private void InitAccelerometer()
        {
            // Set up the accelerometer vars
            _accelerometer = new Accelerometer();
            // Subscribe before Start so the first reading is not missed by the handler.
            _accelerometer.CurrentValueChanged += new EventHandler<SensorReadingEventArgs<AccelerometerReading>>(HandleAccelerometer);
            _accelerometer.Start();
        }

        private void HandleAccelerometer(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            // Only the negated Y axis is kept; the other axes of the reading are discarded.
            _xAccel = -e.SensorReading.Acceleration.Y;
        }

        public static void ClearAccelerometer()
        {
        }

        /// <summary>
        /// Creates a new dictionary each time, so a second call replaces the fonts instead of
        /// failing on duplicate keys.
        /// </summary>
        public void LoadAllFonts()
        {
            _allFonts = new Dictionary<string, SpriteFont>();
            
            LoadFont(FONT_04B24_PT_32);
            LoadFont(FONT_04B24_PT_34);
            LoadFont(FONT_04B24_PT_40);
            LoadFont(FONT_04B24_PT_50);
            LoadFont(FONT_04B24_PT_61);
        }

        private void LoadFont(string fontName)
        {
            // Dictionary.Add throws on a duplicate name, and Content.Load throws if the asset file
            // is missing.
            _allFonts.Add(fontName, Content.Load<SpriteFont>(FONT_ROOT + fontName));
        }

        /// <summary>
        /// Returns null when fonts are not yet loaded or the name was never registered; callers
        /// must handle that.
        /// </summary>
        public static SpriteFont GetFont(string fontName)
        {
            if (_allFonts != null)
            {
                SpriteFont returnValue = null;
                // TryGetValue sets the out value to null when the key is missing, so no separate
                // branch is needed.
                _allFonts.TryGetValue(fontName, out returnValue);
                return returnValue;
            }

            return null;
        }

        private void LoadAllTextures()
        {
            _allTextures = new Dictionary<string, Texture2D>();
            
            // Builds a 1x1 texture in memory; because it is white, the tint colour passed to a
            // draw call shows unchanged.
            Texture2D singlePixel = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            // Non-premultiplied white with full alpha gives the same value as opaque white.
            Color[] data = new[] { Color.FromNonPremultiplied(255, 255, 255, 255) };
            // SetData needs exactly one colour per pixel, which is one here.
            singlePixel.SetData(data);
            _allTextures.Add(TEXTURE_SINGLE_PIXEL, singlePixel);

            // The load order does not matter, but each name must be unique or Add throws.
            LoadTexture(TEXTURE_GAME_BACKGROUND);
            LoadTexture(TEXTURE_GAME_BTN_CLOSE);
            LoadTexture(TEXTURE_GAME_BTN_FOOT_LEFT);
            LoadTexture(TEXTURE_GAME_BTN_FOOT_RIGHT);
            LoadTexture(TEXTURE_GAME_BTN_HAND_LEFT);
            LoadTexture(TEXTURE_GAME_BTN_HAND_RIGHT);
            LoadTexture(TEXTURE_GAME_BTN_TICK);
            LoadTexture(TEXTURE_GAME_BUTTON_BACKGROUND);
            LoadTexture(TEXTURE_GAME_ENEMY_BOMB);
            LoadTexture(TEXTURE_GAME_ENEMY_BOTTLE);
            LoadTexture(TEXTURE_GAME_ENEMY_BOTTLE_SMASHED);
            LoadTexture(TEXTURE_GAME_ENEMY_FLAPPY_FEATHER);
            LoadTexture(TEXTURE_GAME_ENEMY_FLAPPY_FRONT);
            LoadTexture(TEXTURE_GAME_ENEMY_FLAPPY_LEFT);
            LoadTexture(TEXTURE_GAME_ENEMY_FLAPPY_RIGHT);
            LoadTexture(TEXTURE_GAME_ENEMY_FORK);
            LoadTexture(TEXTURE_GAME_ENEMY_FUGU);
            LoadTexture(TEXTURE_GAME_ENEMY_KNIFE);
            LoadTexture(TEXTURE_GAME_ENEMY_SHURIKEN_1);
            LoadTexture(TEXTURE_GAME_ENEMY_SHURIKEN_2);
            LoadTexture(TEXTURE_GAME_ENEMY_SHURIKEN_3);
            LoadTexture(TEXTURE_GAME_GET_READY);
            LoadTexture(TEXTURE_GAME_HIT_TEXT);
            LoadTexture(TEXTURE_GAME_LEVEL_UP_BADGES);
            LoadTexture(TEXTURE_GAME_LEVEL_UP_STAR);
            LoadTexture(TEXTURE_GAME_LEVEL_UP_SWORD);
            LoadTexture(TEXTURE_GAME_LEVEL_UP_SWORD_FLASH);
            LoadTexture(TEXTURE_GAME_LIVES_ICON);
            LoadTexture(TEXTURE_GAME_NINJA_BANDANAS);
            LoadTexture(TEXTURE_GAME_NINJA_BODY);
            LoadTexture(TEXTURE_GAME_NINJA_EYES);
            LoadTexture(TEXTURE_GAME_NINJA_FOOT_LEFT);
            LoadTexture(TEXTURE_GAME_NINJA_FOOT_RIGHT);
            LoadTexture(TEXTURE_GAME_NINJA_HAND_LEFT);
            LoadTexture(TEXTURE_GAME_NINJA_HAND_RIGHT);
            LoadTexture(TEXTURE_GAME_NINJA_HEAD);
            LoadTexture(TEXTURE_GAME_NINJA_HIT_POINT);
            LoadTexture(TEXTURE_GAME_NINJA_SWORD);
            LoadTexture(TEXTURE_GAME_NINJA_SWORD_SCARFS);
            LoadTexture(TEXTURE_GAME_OVER_NINJA_WHITE);
            LoadTexture(TEXTURE_GAME_OVER_NINJA_YELLOW);
            LoadTexture(TEXTURE_GAME_OVER_NINJA_GREEN);
            LoadTexture(TEXTURE_GAME_OVER_NINJA_BLUE);
            LoadTexture(TEXTURE_GAME_OVER_NINJA_PURPLE);
            LoadTexture(TEXTURE_GAME_OVER_NINJA_RED);
            LoadTexture(TEXTURE_GAME_SMOKE);
            LoadTexture(TEXTURE_GAME_SPLATS);
            LoadTexture(TEXTURE_GAME_TUTORIAL_ARROW);
            LoadTexture(TEXTURE_RESULT_BTN_CLOSE);
            LoadTexture(TEXTURE_RESULT_BTN_FACEBOOK); 
            LoadTexture(TEXTURE_RESULT_BTN_TWITTER);
            LoadTexture(TEXTURE_RESULT_LEVEL_NAMES);
            LoadTexture(TEXTURE_TITLE_BTN_PLAY);
            LoadTexture(TEXTURE_TITLE_BTN_RATE);            
            LoadTexture(TEXTURE_TITLE_BTN_SOUND_ON);
            LoadTexture(TEXTURE_TITLE_BTN_SOUND_OFF);
            LoadTexture(TEXTURE_TITLE_DOOR);
            LoadTexture(TEXTURE_TITLE_DOOR_FRAME_BOTTOM);
            LoadTexture(TEXTURE_TITLE_DOOR_FRAME_TOP);
            LoadTexture(TEXTURE_TITLE_NINJAS);
            LoadTexture(TEXTURE_TITLE_NINJA_BACKLIGHT);
            LoadTexture(TEXTURE_TITLE_NINJA_SHADOW);
            LoadTexture(TEXTURE_TITLE_NINJA_SWORD_SCARFS);
            LoadTexture(TEXTURE_TITLE_PILLAR_LEFT);
            LoadTexture(TEXTURE_TITLE_PILLAR_RIGHT);
            LoadTexture(TEXTURE_TITLE_PILLAR_SHADOW_LEFT);
            LoadTexture(TEXTURE_TITLE_PILLAR_SHADOW_RIGHT);
            LoadTexture(TEXTURE_TITLE_PILLAR_UNLOCKS_LEFT);
            LoadTexture(TEXTURE_TITLE_PILLAR_UNLOCKS_RIGHT);
            LoadTexture(TEXTURE_TITLE_ROOF);
        }
        
        /// <summary>
        /// Loads Graphics\&lt;name&gt; from the content folder and stores it under the bare name.
        /// </summary>
        private void LoadTexture(string textureName)
        {
            _allTextures.Add(textureName, Content.Load<Texture2D>(TEXTURE_ROOT + textureName));
        }

        /// <summary>
        /// Same lookup rules as GetFont: null before loading or for an unknown name.
        /// </summary>
        public static Texture2D GetTexture(string textureName)
        {
            if (_allTextures != null)
            {
                Texture2D returnValue = null;
                _allTextures.TryGetValue(textureName, out returnValue);
                return returnValue;
            }

            return null;
        }

        /// <summary>
        /// base.Update steps the registered components, including GameScreen.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Runs when the app returns to the foreground; the null check covers activation before
        /// LoadContent has created the screen.
        /// </summary>
        protected override void OnActivated(object sender, EventArgs args)
        {
            base.OnActivated(sender, args);

            if (GameScreen != null)
            {
                // Asks the screen to clear its render targets on every activation.
                GameScreen.ClearRenderTargets();
            }
        }

        /// <summary>
        /// Only forwards to the base implementation; no state is saved here.
        /// </summary>
        protected override void OnExiting(object sender, EventArgs args)
        {
            base.OnExiting(sender, args);
        }
    }
}
