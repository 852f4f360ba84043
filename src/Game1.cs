/*
 * Sets up and resets an XNA game: a 1280x720 back buffer, a 10 ms update step, gamer services,
 * particle effects, sprites, fonts and sounds. The constructor builds the graphics manager and
 * empty particle objects. LoadContent then replaces each effect with its own loaded copy and fills
 * the texture lists and sound instances. Initialize must call base.Initialize first, because XNA
 * runs LoadContent from there, and SetupGame needs the wizard animation and song that LoadContent
 * creates. SetupGame reads the viewport, restores every run variable through InitializeGame
 * (adjusted by the chosen difficulty) and starts looping music. The many fields are shared state
 * for the rest of the partial class.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Object = System.Object;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;
using System.IO;

namespace ElementalWizard
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
        private OnlineDataSyncManager mSyncManager;
        private TopScoreListContainer mScores;
        StorageDevice device;
        private Stream filestream;
        bool savegamefileexists = false;
		private bool ControllingPlayerSignedIn;
        private bool currentlysaving = false;
        private bool readytobuy;
        private StorageDevice userStorageDevice;
        /// <summary>
        /// Twelve monster kinds; the member order fixes each kind's underlying integer value,
        /// starting at Skeleton = 0.
        /// </summary>
        public enum MonsterType { Skeleton, RedZombie, GreenZombie, LavaTroll, Mummy, Orc, Ogre, Troll, Devil, Dragon, Wonder, Warlock }
        private MonsterType mMonsterType;
        private bool bStartGame = false;
        public enum State { Walking, Coughing, Dying }
        /// <summary>
        /// Screen states for the menu, play, shop, pause and end screens; mCurrentGameState holds
        /// the active one.
        /// </summary>
        public enum CurrentGameState { Start, Running, NewLevel, Upgrade, GameOver, Menu, Buy, EndofTrial, Instructions, HighScore, Options, Credits, WizardDead, Paused, Shop, ExitShop, ExitPause };
        private State mCurrentState = State.Walking;
        /// <summary>
        /// Starts as Running, but Initialize sets it to Start before the first update, so the game
        /// opens on the start screen.
        /// </summary>
        private CurrentGameState mCurrentGameState = CurrentGameState.Running;
        /// <summary>
        /// Cursor marker per menu row: the one entry holding "&gt;" marks the highlighted item,
        /// starting at row 0 to match intCurrentMenuSelection = 0.
        /// </summary>
        private string[] CurrentMenuSelection = new string[] { ">", "", "", "", "", "" };
        /// <summary>
        /// Same cursor scheme for the four shop rows, tracked by intCurrentShopSelection.
        /// </summary>
        private string[] CurrentShopSelection = new string[] { ">", "", "", "" };
        private string[] CurrentOptionSelection = new string[] { ">", "", "", "" };
        /// <summary>
        /// Labels for the three difficulties, indexed by intCurrentDifficultySelection (0 to 2),
        /// which also drives the switch at the end of InitializeGame.
        /// </summary>
        private string[] CurrentDifficultySelection = new string[] { "NORMAL", "HARD", "EXPERT" };
        private int intCurrentOptionSelection = 0;
        private int intCurrentBulletNumberSelection = 2;
        private int intCurrentDifficultySelection = 0;
        private int intROF = 1;
        private int intCurrentWizardSpeedFactor = 1;
        private int intCurrentMusicVolume = 5;
        private int intCurrentEffectVolume = 5;
        private int maxmonsterperlevel = 5;
        private int intMaxShopSelect = 4;
        private int intCurrentMenuSelection = 0;
        private int intCurrentShopSelection = 0;
        private int intElement = 0;
        private int HUDdegrees = 0;
        private int wizardspincount = 0;
        private int intMaxMenuSelect;
        private int wizardspindistance = 100;
        private int runepoints = 0;
        private int bulletlevel = 2;
        private int level = 0;
        private int lives = 1;
        private int smartbombcount = 1;
        private int score = 0;
        private int animationdelay = 12;
        private int animationcount = 0;
        private int monsterhp = 1;
        private int intCounty = 0;
        private int MonstersPerLevel = 10;
        private int MonstersDead = 0;
        private int staffpower = 1;
        private int runelevelpoints = 0;
        private int runelevelmaxpoints = 2000;
        private float exitshoptimerinterval = 3000;
        private float exitpausetimerinterval = 3000;
        private float exitshoptimer = 0;
        private float totaltimeplayed = 0;
        private float totaltrialtime = 0;
        private float MusicVolume = 0.5f; 
        private float EffectVolume = 0.5f;
        private float exitpausetimer = 0;
        private float ROFFactor = 0;
        private float upgradeinterval = 200;
        private float upgradetimer = 0;
        private float gameovertimer = 0;
        private float gameoverinterval = 4000;
        private float wizardspeed = 0.5f;
        private float indicatortimer = 30; 
        private float runetimeout = 10000;
        private float runetimer = 0;
        private string strfilename = "wizelly.txt";
        private bool changebackground = false;
        private bool showcombo = false;
        private float combosize = 0.75f;
        /// <summary>
        /// Eleven counters, zero-filled; InitializeGame reallocates a fresh array so each new game
        /// starts with all counts at zero.
        /// </summary>
        private int[] MonsterCounter = new int[11];
        private float alphachanger = 0;
        private float combochanger = 1.0f;
        private Vector2 BulletPosition = Vector2.Zero;
        private Vector2 bulletdirection = Vector2.Zero;
        private Vector2 ArrowPosition = Vector2.Zero;
        private Vector2 arrowdirection = Vector2.Zero;
        private Vector2 mPosition = new Vector2(200, 200);
        private Vector2 comboposition = Vector2.Zero;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private int ScreenWidth;
        private int ScreenHeight;
        private float DirectionX = 0;
        private float DirectionY = 0;
        private float padx = 0;
        private float pady = 0;
        private FrameAnimation wizard;
        private FrameAnimation CurrentElement;
        private int currentbackground = 0;

        private int previousbackground = 0; 
        private int monstercombos = 0;
        private string playername;
        private int killbonuscounter = 0;
        private float px = 0;
        private int watershots = 0;
        private int fireshots = 0;
        private int airshots = 0;
        private int totalshots = 0;
        private int levelmonsterscreated = 0;
        private string GameOver = "GAME OVER";
        private Random random = new Random();
        Random rnd = new Random();
        /// <summary>
        /// Timers and intervals for gameplay pacing. Several starting values here are replaced by
        /// InitializeGame before play, for example balllife 2000 becomes 4000 and monsterinterval
        /// 2000 becomes 1000, so change the values there to affect a new game.
        /// </summary>
        private float timer = 0;
        private float balltimer = 0;
        private float totaltimepassed = 0.0f;
        private float chasetimer = 0;
        private float mtimer = 300;
        private float pointstimer = 0;
        private float pointskilltimer = 0;
        private float timerbullet = 0.0f;
        private float balllife = 2000.0f;
        private float interval = 60;
        private float bulletinterval = 200;
        private float newlevelinterval = 4000;
        private float monsterinterval = 2000;
        private float pointlifetimer = 10000;
        private float monsterpersectimer = 0;
        /// <summary>
        /// Normal-difficulty value after InitializeGame is 60000; Hard and Expert shorten it to
        /// 50000 and 40000.
        /// </summary>
        private float monsterpersecinterval = 180000;
        private float backgroundinterval = 60000;
        private float backgroundtimer = 0;
        private int backgroundcount = 0;
        private int smartbombaward = 50000;
        private int monsterpersec = 1;

        private Song battlemarch;
        private SoundEffect fireball;
        private SoundEffectInstance fireballinstance;
        private SoundEffect bonuspoints;
        private SoundEffectInstance bonuspointsinstance;
        private SoundEffect killsound;
        private SoundEffectInstance killsoundinstance;
        private SoundEffect click; 
        private SoundEffectInstance clickinstance;
        private SoundEffect hitsound;
        private SoundEffectInstance hitsoundinstance;
        private SoundEffect combosound;
        private SoundEffectInstance combosoundinstance;
        private SoundEffect dyingsound;
        private SoundEffectInstance dyingsoundinstance;
        private SoundEffect fanfaresound;
        private SoundEffectInstance fanfaresoundinstance;

        private SpriteFont font;
        private SpriteFont menufont; 
        private SpriteFont controllerfont;
        private GamePadState LastState;
        private Color elementcolor;
        private Sprite bullet;
        private Sprite dragonbreath;
        private SignedInGamer mPlayer;

        Gamer gamer;
        private Texture2D mummytexture;
        private Texture2D wizardtexture;
        private Texture2D bullettexture;
        private Texture2D character;
        private Texture2D balltexture;
        private Texture2D menuHat;
        private Texture2D runestone;
        private Texture2D paused;
        private Texture2D title;
        private Texture2D textbox;
        private Texture2D gameoversprite;

        /// <summary>
        /// Texture lists are filled in fixed order by LoadContent, so their indexes follow that
        /// order.
        /// </summary>
        private List<Texture2D> mummyTextures = new List<Texture2D>();
        private List<Texture2D> ballTextures = new List<Texture2D>();
        private List<Texture2D> monsterTextures = new List<Texture2D>();
        private List<Texture2D> pointtextures = new List<Texture2D>();

        List<Sprite> asteroids = new List<Sprite>();
        List<Sprite> mummy = new List<Sprite>();
        List<Sprite> points = new List<Sprite>();
        List<Sprite> ball = new List<Sprite>();
        private List<Texture2D> elementTextures = new List<Texture2D>();
        private List<Texture2D> floor = new List<Texture2D>();
        private List<Vector2> runepositions = new List<Vector2>();
        private List<Sprite> bullets = new List<Sprite>();
        private List<Sprite> arrows = new List<Sprite>();
        private List<Sprite> dragonbreaths = new List<Sprite>();
        int intleft;
        int intright;
        int inttop;
        int intbottom;
        /// <summary>
        /// One flag per zombie slot, ten in all.
        /// </summary>
        private bool[] deadzombies = new bool[10];
        /// <summary>
        /// Each sprite-sheet frame is 96x96 pixels; a 9x8 sheet therefore spans 864x768 pixels.
        /// </summary>
        private Microsoft.Xna.Framework.Point frameSize = new Microsoft.Xna.Framework.Point(96, 96);
        private Microsoft.Xna.Framework.Point currentFrame = new Microsoft.Xna.Framework.Point(0, 1);
        private Microsoft.Xna.Framework.Point sheetSize = new Microsoft.Xna.Framework.Point(9, 8);
        /// <summary>
        /// 0.0625 seconds per frame gives 16 animation frames per second.
        /// </summary>
        private TimeSpan nextFrameInterval = TimeSpan.FromSeconds(.0625);
        private bool showupgrade = false;

        PlayerIndex controllingPlayer;

        private IAsyncResult result;
        ProjectMercury.Renderers.Renderer myRenderer;
        /// <summary>
        /// Ten renderers, created in the constructor and loaded in LoadContent with loops of
        /// exactly ten, the same size as the three per-bullet effect arrays below.
        /// </summary>
        ProjectMercury.Renderers.Renderer[] BulletRenderer = new ProjectMercury.Renderers.Renderer[10];
        ProjectMercury.ParticleEffect myEffectFire;
        ProjectMercury.ParticleEffect myEffectAir;
        ProjectMercury.ParticleEffect myEffectWater;
        ProjectMercury.ParticleEffect myEffectSmoke;
        ProjectMercury.ParticleEffect myEffectSmoke1;
        ProjectMercury.ParticleEffect myEffectNewLevel;
        ProjectMercury.ParticleEffect myEffectStarTrail;
        ProjectMercury.ParticleEffect myEffectBreath;
        ProjectMercury.ParticleEffect myEffectCloud;
        ProjectMercury.ParticleEffect[] ParticleWaterBullet = new ProjectMercury.ParticleEffect[10];
        ProjectMercury.ParticleEffect[] ParticleAirBullet = new ProjectMercury.ParticleEffect[10];
        ProjectMercury.ParticleEffect[] ParticleFireBullet = new ProjectMercury.ParticleEffect[10]; 

		public Game1()
		{
            // The GraphicsDeviceManager has to be created in the constructor so XNA can create the
            // device before Initialize runs.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            // A 10 ms target step asks XNA for 100 fixed updates per second instead of its default
            // rate.
            this.TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 10);

            // GamerServicesComponent pumps gamer services each frame; the SignedInGamer events and
            // storage features depend on it running.
            this.Components.Add(new GamerServicesComponent(this));

            // Construct our particle system components, using the SpriteBatchRenderer
            // to render our particles.
            myRenderer = new ProjectMercury.Renderers.SpriteBatchRenderer
            {
                GraphicsDeviceService = graphics
            }; 
            // Each of the ten bullet renderers gets the same graphics service; their content is
            // loaded later in LoadContent.
            for(int x = 0; x < 10; x++)
            {
                BulletRenderer[x] = new SpriteBatchRenderer
                {
                    GraphicsDeviceService = graphics
                };
            }
            // These empty effects keep the fields non-null until LoadContent replaces each one
            // with a deep copy of a loaded effect.
            myEffectAir = new ProjectMercury.ParticleEffect();
            myEffectFire = new ProjectMercury.ParticleEffect();
            myEffectWater = new ProjectMercury.ParticleEffect();
            myEffectSmoke = new ProjectMercury.ParticleEffect();
            myEffectSmoke1 = new ProjectMercury.ParticleEffect();
            myEffectNewLevel = new ProjectMercury.ParticleEffect();
            myEffectStarTrail = new ProjectMercury.ParticleEffect();
            myEffectBreath = new ProjectMercury.ParticleEffect();
            myEffectCloud = new ProjectMercury.ParticleEffect();
		}

		protected override void Initialize()
		{
			// base.Initialize calls LoadContent, so wizard, fonts and battlemarch exist only after
			// this line; SetupGame and the wizard setup below would fail on null if placed
			// earlier.
			base.Initialize();

            SetupGame();
            // Centers the 96x96 wizard frame by subtracting half its size: on 1280x720 the
            // top-left lands at (592, 312). This repeats the placement done in InitializeGame.
            wizard.Position = new Vector2(ScreenWidth / 2 - 48, ScreenHeight / 2 - 48);
            // Set the collision rectangle
            wizard.hitbox = new Rectangle(33, 19, 36, 58);
            intElement = 0;
            // The game begins on the start screen rather than in play.
            mCurrentGameState = CurrentGameState.Start;
            // Added to Components so the game updates the sync manager every frame along with the
            // gamer services component.
            mSyncManager = new OnlineDataSyncManager(0, this);
               this.Components.Add(mSyncManager);
               // Static sign-in and sign-out events are subscribed once here, so the handlers fire
               // for any profile change during the session.
               SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
               SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
        }

        private void SetupGame()
        {

            // Viewport size is read after the device exists; InitializeGame uses these values to
            // center the wizard, so they must be set before the call below.
            ScreenHeight = graphics.GraphicsDevice.Viewport.Height;
            ScreenWidth = graphics.GraphicsDevice.Viewport.Width;

            // Setup our Game as desired
            InitializeGame();

            // The song is started even at zero volume and then paused, so raising the volume later
            // can resume it instead of restarting it; otherwise the stored volume is applied.
            MediaPlayer.Play(battlemarch);
            MediaPlayer.IsRepeating = true;
            if (MusicVolume == 0)
            {
                MediaPlayer.Pause();
            }
            else
            {
                MediaPlayer.Volume = MusicVolume;
            }
        }
        /// <summary>
        /// Resets the wizard for a fresh life: rotation back to zero, all bullets, arrows and
        /// dragon breaths cleared. It then places the wizard's top-left at the exact screen center,
        /// unlike InitializeGame, which offsets by 48 pixels.
        /// </summary>
        private void SetupWizard()
        {
            wizard.Rotation = 0;
            wizard.Position = Vector2.Zero;
            bullets.Clear();
            arrows.Clear();
            dragonbreaths.Clear();
            wizard.Position = new Vector2(ScreenWidth / 2, ScreenHeight / 2);
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Replaces the Random created by the field initializer.
            random = new Random();

            wizard = new FrameAnimation(Content.Load<Texture2D>("wizard0"), 8);

            bullet = new Sprite(Content.Load<Texture2D>("sphere"));
            dragonbreath = new Sprite(Content.Load<Texture2D>("sphere"));
            menuHat = Content.Load<Texture2D>("hat");
            font = Content.Load<SpriteFont>("ScoreFont");
            controllerfont = Content.Load<SpriteFont>("xbox");
            menufont = Content.Load<SpriteFont>("menufont");
            character = Content.Load<Texture2D>("devilwalk");
            // Nine floor textures; index 0 to 8 follows this load order.
            floor.Add(Content.Load<Texture2D>("ground"));
            floor.Add(Content.Load<Texture2D>("ground1"));
            floor.Add(Content.Load<Texture2D>("stone"));
            floor.Add(Content.Load<Texture2D>("ground0011"));
            floor.Add(Content.Load<Texture2D>("ground0013"));
            floor.Add(Content.Load<Texture2D>("wall0010"));
            floor.Add(Content.Load<Texture2D>("wall0011"));
            floor.Add(Content.Load<Texture2D>("wall0014"));
            floor.Add(Content.Load<Texture2D>("wood0009"));
            title = Content.Load<Texture2D>("titlesprite");
            runestone = Content.Load<Texture2D>("ruinstone");
            paused = Content.Load<Texture2D>("paused");
            gameoversprite = Content.Load<Texture2D>("gameover");
            textbox = Content.Load<Texture2D>("textbox");


            // Ten monster sheets; their positions 0 to 9 follow this load order, so reordering
            // these lines changes which sheet an index picks.
            mummyTextures.Add(Content.Load<Texture2D>("skelsheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("redzsheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("gzombiesheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("lavasheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("mummysheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("harrysheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("ogresheet0"));
            mummyTextures.Add(Content.Load<Texture2D>("trollsheet"));

            mummyTextures.Add(Content.Load<Texture2D>("devilwalk"));
            mummyTextures.Add(Content.Load<Texture2D>("dragon"));

            // Only one ball sheet and one points sheet are loaded, so index 0 is the only valid
            // entry in each list.
            ballTextures.Add(Content.Load<Texture2D>("lavaballsheet0"));
            pointtextures.Add(Content.Load<Texture2D>("pointsheet0"));
            mummytexture = Content.Load<Texture2D>("devilwalk");

            wizardtexture = Content.Load<Texture2D>("wizard");
            bullettexture = Content.Load<Texture2D>("sphere");

            // Four fixed rune spots, roughly inset from the corners of the 1280x720 screen.
            runepositions.Add(new Vector2(200, 100));
            runepositions.Add(new Vector2(1000, 100));
            runepositions.Add(new Vector2(200, 550));
            runepositions.Add(new Vector2(1000, 550));

            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            // Load the particle system components
            myRenderer.LoadContent(Content);
            for(int x = 0; x < 10; x++)
            {
                BulletRenderer[x].LoadContent(Content);
            }
            // ContentManager caches assets by name and returns the same object for repeat loads,
            // so DeepCopy gives each field its own effect. LoadContent and Initialise must then
            // run on the copy before it can trigger or draw.
            myEffectFire = Content.Load<ProjectMercury.ParticleEffect>(@"BasicExplosion").DeepCopy();
            myEffectFire.LoadContent(Content);
            myEffectFire.Initialise();
            myEffectAir = Content.Load<ProjectMercury.ParticleEffect>(@"airexplosion").DeepCopy();
            myEffectAir.LoadContent(Content);
            myEffectAir.Initialise();
            myEffectWater = Content.Load<ProjectMercury.ParticleEffect>(@"BasicExplosionWater").DeepCopy();
            myEffectWater.LoadContent(Content);
            myEffectWater.Initialise();
            myEffectSmoke = Content.Load<ProjectMercury.ParticleEffect>(@"smoke").DeepCopy();
            myEffectSmoke.LoadContent(Content);
            myEffectSmoke.Initialise();
            myEffectSmoke1 = Content.Load<ProjectMercury.ParticleEffect>(@"SmokePlume").DeepCopy();
            myEffectSmoke1.LoadContent(Content);
            myEffectSmoke1.Initialise();
            myEffectNewLevel = Content.Load<ProjectMercury.ParticleEffect>(@"newlevelxml").DeepCopy();
            myEffectNewLevel.LoadContent(Content);
            myEffectNewLevel.Initialise();
            myEffectStarTrail = Content.Load<ProjectMercury.ParticleEffect>(@"StarTrail").DeepCopy();
            myEffectStarTrail.LoadContent(Content);
            myEffectStarTrail.Initialise();
            // newfireball is also loaded for every fire bullet below; the deep copies keep the
            // breath effect separate from those instances.
            myEffectBreath = Content.Load<ProjectMercury.ParticleEffect>(@"newfireball").DeepCopy();
            myEffectBreath.LoadContent(Content);
            myEffectBreath.Initialise();
            myEffectCloud = Content.Load<ProjectMercury.ParticleEffect>(@"wizardcloud").DeepCopy();
            myEffectCloud.LoadContent(Content);
            myEffectCloud.Initialise();
            // Each of the ten slots gets separate water, air and fire copies, so ten bullets can
            // emit particles at once without sharing one cached effect's state.
            for (int x = 0; x < 10; x++)
            {
                ParticleWaterBullet[x] = Content.Load<ProjectMercury.ParticleEffect>(@"newwater").DeepCopy();
                ParticleWaterBullet[x].LoadContent(Content);
                ParticleWaterBullet[x].Initialise();
                ParticleAirBullet[x] = Content.Load<ProjectMercury.ParticleEffect>(@"newair").DeepCopy();
                ParticleAirBullet[x].LoadContent(Content);
                ParticleAirBullet[x].Initialise();
                ParticleFireBullet[x] = Content.Load<ProjectMercury.ParticleEffect>(@"newfireball").DeepCopy();
                ParticleFireBullet[x].LoadContent(Content);
                ParticleFireBullet[x].Initialise();

            }
            

            // The song has to be loaded here, because SetupGame plays it right after
            // base.Initialize returns.
            battlemarch = Content.Load<Song>("battlemarch");
            fireball = Content.Load<SoundEffect>("firenew");
            // Each sound gets one SoundEffectInstance, which can be played, stopped and given its
            // own volume apart from the shared SoundEffect.
            fireballinstance = fireball.CreateInstance();
            click = Content.Load<SoundEffect>("menuclick");
            clickinstance = click.CreateInstance();
            bonuspoints = Content.Load<SoundEffect>("points");
            bonuspointsinstance = bonuspoints.CreateInstance();
            killsound = Content.Load<SoundEffect>("scream");
            killsoundinstance = killsound.CreateInstance();
            hitsound = Content.Load<SoundEffect>("Whoosh4");
            hitsoundinstance = hitsound.CreateInstance();
            combosound = Content.Load<SoundEffect>("combo");
            combosoundinstance = combosound.CreateInstance();
            dyingsound = Content.Load<SoundEffect>("dying");
            dyingsoundinstance = dyingsound.CreateInstance();
            fanfaresound = Content.Load<SoundEffect>("fanfare");
            fanfaresoundinstance = fanfaresound.CreateInstance();
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Puts every per-run counter, timer and upgrade back to new-game values, then applies the
        /// selected difficulty. It positions the wizard, so it must run after LoadContent has
        /// created the wizard and after ScreenWidth and ScreenHeight are set.
        /// </summary>
        protected void InitializeGame()
        {
            level = 1;
            px = 0;
            staffpower = 1;
            // A new game starts with three lives, even though the field starts at one.
            lives = 3;
            score = 0;
            MonstersDead = 0;
            animationdelay = 12;
            wizard.Position = new Vector2(ScreenWidth / 2 - 48, ScreenHeight / 2 - 48);
            // A fresh array rather than clearing the old one; any code holding the previous array
            // keeps the old counts.
            MonsterCounter = new int[11];
            watershots = 0;
            fireshots = 0;
            airshots = 0;
            totalshots = 0;
            smartbombcount = 1;
            totaltimepassed = 0.0f;
            timer = 0;
            balltimer = 0;
            totaltimepassed = 0.0f;
            chasetimer = 0;
            mtimer = 300;
            pointstimer = 0;
            pointskilltimer = 0;
            timerbullet = 0.0f;
            // Ball lifetime for a new game is 4000, double the field's starting value.
            balllife = 4000.0f;
            interval = 60;
            bulletinterval = 200;
            newlevelinterval = 3000;
            monsterinterval = 1000;
            pointlifetimer = 10000;
            monsterpersectimer = 0;
            monsterpersecinterval = 60000;
            backgroundinterval = 40000;
            backgroundtimer = 0;
            runelevelpoints = 0;
            intCounty = 0;
            MonstersPerLevel = 10;
            MonstersDead = 0;
            staffpower = 1;
            monsterhp = 1;
            levelmonsterscreated = 0;
            runepoints = 0;
            backgroundcount = 0;
            bulletlevel = 2;
            gameovertimer = 0;
            maxmonsterperlevel = 5;
            // Bullet count, rate-of-fire and speed upgrades return to their base levels, so shop
            // purchases from the previous run are lost.
            intCurrentBulletNumberSelection = 2;
            intROF = 1;
            ROFFactor = 0;
            wizardspeed = 0.5f;
            // bulletinterval is set to 200 again here; the difficulty switch below runs last and
            // may raise it, so that override must stay after these resets.
            bulletinterval = 200f;
            intCurrentWizardSpeedFactor = 1;
            currentlysaving = false;
            killbonuscounter = 0;
            monstercombos = 0;
            showcombo = false;
            // Clears the shared save flag so nothing is saved until the new run sets it again.
            GlobalVar.ReadyToSave = false;
            totaltimeplayed = 0;
            runetimeout = 10000;
            runetimer = 0;

            // Difficulty sets the starting level and pacing. Normal (0) starts at level 1. Hard
            // (1) starts at level 5 with bulletinterval 300 and monsterpersecinterval 50000.
            // Expert (2) starts at level 10 with bulletinterval 400, monsterpersecinterval 40000
            // and no smart bombs. Any other value matches no case and keeps the Normal values set
            // above.
            switch (intCurrentDifficultySelection)
            {
                case 0:
                    level = 1;
                    break;
                case 1:
                    bulletinterval = 300;
                    monsterpersecinterval = 50000;
                    level = 5;
                    break;
                case 2:
                    bulletinterval = 400;
                    monsterpersecinterval = 40000;
                    smartbombcount = 0;
                    level = 10;
                    break;
            }
            
        }

    }
}
