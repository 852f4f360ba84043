/*
 * Runs the real game under test with a virtual SDL gamepad and a queue of steps executed one per
 * frame. Pad attaches one virtual joystick for the whole process and resets its inputs on each
 * Attach. Script.NewGame points XDG_DATA_HOME at a save folder, signs out any profile, puts Guide
 * back in trial mode, attaches the pad and adds a Script component to a new Game1. Tests chain
 * steps and then call Run, which blocks in Game1.Run until the queue is empty or the frame budget
 * is spent, and both cases exit the game. Game1's private fields are read and written by name
 * through reflection, so renaming one breaks the tests only at run time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElementalWizard.Tests
{
    // The virtual game controller: SDL attaches it in this process and MonoGame reads it as PlayerIndex.One.
    internal static class Pad
    {
        /// <summary>
        /// These numbers follow SDL's game controller button and axis order. That is why Attach
        /// creates 15 buttons and 6 axes.
        /// </summary>
        public const int A = 0, B = 1, X = 2, Y = 3, Start = 6, Up = 11, Down = 12, Left = 13, Right = 14;
        public const int LeftX = 0, LeftY = 1, RightX = 2, RightY = 3, LeftTrigger = 4, RightTrigger = 5;
        /// <summary>
        /// Every DllImport below binds to this library name. The resolver in the static constructor
        /// may swap in another file for it.
        /// </summary>
        private const string Sdl = "libSDL2-2.0.so.0";
        /// <summary>
        /// A zero handle means no virtual device is open yet. Attach checks this before creating
        /// one.
        /// </summary>
        private static IntPtr joystick;
        /// <summary>
        /// The device index returned by the attach call. Detach needs it to remove the device.
        /// </summary>
        private static int device;

        static Pad()
        {
            // Reach the same SDL that MonoGame loaded: its own copy where it ships one.
            NativeLibrary.SetDllImportResolver(typeof(Pad).Assembly, (name, assembly, path) =>
            {
                // The resolver loads the app's own SDL copy only for this exact library name, on
                // x64, and when that file exists. Returning IntPtr.Zero hands the lookup back to
                // the default search.
                string own = Path.Combine(AppContext.BaseDirectory, "runtimes", "linux-x64", "native", Sdl);
                bool x64 = RuntimeInformation.ProcessArchitecture == Architecture.X64;
                return name == Sdl && x64 && File.Exists(own) ? NativeLibrary.Load(own) : IntPtr.Zero;
            });
        }

        [DllImport(Sdl)] private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] private static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] private static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] private static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        public static void Attach()
        {
            // The device is created only once, because the handle is static and NewGame calls
            // Attach for every game. Later calls only reset the inputs below.
            if (joystick == IntPtr.Zero)
            {
                // Type 1 is SDL's game-controller joystick type. The device has 6 axes, 15 buttons
                // and no hats, matching the constants above.
                device = SDL_JoystickAttachVirtual(1, 6, 15, 0);
                joystick = SDL_JoystickOpen(device);
            }
            for (int b = 0; b < 15; b++)
            {
                // All buttons are released so a press left over from an earlier test does not
                // reach the next game.
                SDL_JoystickSetVirtualButton(joystick, b, 0);
            }
            for (int a = 0; a < 6; a++)
            {
                // Sticks rest at 0 and triggers rest at short.MinValue. Hold reads a trigger at
                // short.MinValue as 0.
                SDL_JoystickSetVirtualAxis(joystick, a, a >= LeftTrigger ? short.MinValue : (short)0);
            }
        }

        public static void Detach()
        {
            // The handle is cleared after detaching so that the next Attach creates a fresh
            // device.
            SDL_JoystickClose(joystick);
            SDL_JoystickDetachVirtual(device);
            joystick = IntPtr.Zero;
        }

        public static void Button(int button, bool down)
        {
            SDL_JoystickSetVirtualButton(joystick, button, (byte)(down ? 1 : 0));
        }

        public static void Axis(int axis, short value)
        {
            SDL_JoystickSetVirtualAxis(joystick, axis, value);
        }
    }

    // Drives a real Game1 through Run(): one step a frame, each repeated until it returns true.
    internal class Script : DrawableGameComponent
    {
        /// <summary>
        /// The list is static and never cleared, so every game created in the process stays
        /// referenced.
        /// </summary>
        private static readonly List<Game1> games = new List<Game1>();
        /// <summary>
        /// Only the head step runs each frame. It is removed once it returns true, so the next step
        /// starts on the following frame.
        /// </summary>
        private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        /// <summary>
        /// This is the remaining frame budget set by Run. Update counts it down.
        /// </summary>
        private int frames;

        public Script(Game1 game)
            : base(game)
        {
            Game1 = game;
        }

        public Game1 Game1 { get; }
        public int Draws { get; private set; }
        /// <summary>
        /// Set when the budget runs out before the queue empties. Tests assert it is false to show
        /// the run ended on its own.
        /// </summary>
        public bool TimedOut { get; private set; }

        // A new game, on a fresh save folder, with nobody signed in and the game in trial.
        public static Script NewGame(string dataHome = null)
        {
            // Passing the same dataHome to two games lets the second one read what the first
            // saved. Otherwise each game gets a new temporary folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome ?? Directory.CreateTempSubdirectory("wizelly").FullName);
            // The signed-in profile is static, so it would carry over from an earlier game in the
            // process without this sign-out.
            SignedInGamer signedIn = Gamer.SignedInGamers[PlayerIndex.One];
            if (signedIn != null)
            {
                SignedInGamer.SignOut(signedIn);
            }
            // Trial mode is reset here because it is static too, and a test may have turned it
            // off.
            Guide.IsTrialMode = true;
            Game1 game = new Game1();
            games.Add(game); // a disposed game crashes Mesa when the next one starts
            Pad.Attach();
            Script script = new Script(game);
            // As a component, the script gets Update and Draw called on every frame of the game
            // loop.
            game.Components.Add(script);
            return script;
        }

        public Script Then(Func<bool> step)
        {
            // Nothing runs when a step is queued; it runs only during Run. Tests may ignore the
            // returned script inside loops because every call adds to this same queue.
            steps.Enqueue(step);
            return this;
        }

        public Script Do(Action action)
        {
            // A Do step always finishes in the frame it runs.
            return Then(() => { action(); return true; });
        }

        public Script WaitUntil(Func<bool> condition)
        {
            return Then(condition);
        }

        public Script WaitFor(string state)
        {
            // Compares the enum name of mCurrentGameState, as the State property produces it.
            return Then(() => State == state);
        }

        public Script Frames(int count)
        {
            int left = count;
            // Each call gets its own counter. Frames(2) returns false on the first frame (left =
            // 1) and true on the second (left = 0). A count of 0 or less finishes on the first
            // frame.
            return Then(() => --left <= 0);
        }

        // Holds a button until the game has read it down, then until it has read it up.
        public Script Press(int button)
        {
            // Waiting for the pad state to read down makes sure the press was seen before the
            // release. Waiting for it to read up keeps the next press a separate edge.
            return Do(() => Pad.Button(button, true))
                .WaitUntil(() => IsDown(button))
                .Do(() => Pad.Button(button, false))
                .WaitUntil(() => !IsDown(button));
        }

        // Moves a stick or trigger fully (or back to rest) and waits until the game has read it.
        public Script Hold(int axis, short value)
        {
            // A stick is expected to read its full value with the sign of the raw value, or 0. The
            // Y axes read with the opposite sign, so LeftY at short.MinValue should read 1. A
            // trigger reads 1 only at short.MaxValue and 0 otherwise. Because the wait needs an
            // exact match, only 0 and the two extremes are meant to be passed here.
            float expected = value == 0 ? 0 : value > 0 ? 1 : -1;
            if (axis == Pad.LeftY || axis == Pad.RightY)
            {
                expected = -expected;
            }
            else if (axis >= Pad.LeftTrigger)
            {
                expected = value == short.MaxValue ? 1 : 0;
            }
            return Do(() => Pad.Axis(axis, value)).WaitUntil(() => AxisRead(axis) == expected);
        }

        public Script Trigger(int axis)
        {
            // Pulls the trigger fully, then returns it to rest, waiting for the game to read each
            // position.
            return Hold(axis, short.MaxValue).Hold(axis, short.MinValue);
        }

        public Script SignIn()
        {
            // This depends on the screens before the menu taking exactly two A presses to reach
            // the Menu state.
            return Press(Pad.A).Press(Pad.A).WaitFor("Menu");
        }

        // From the menu's first entry: down to the entry, then A.
        public Script Open(int entry)
        {
            // This assumes the selection is on entry 0, as it is right after SignIn. For example,
            // Open(2) queues Down, Down, A.
            for (int i = 0; i < entry; i++)
            {
                Press(Pad.Down);
            }
            return Press(Pad.A);
        }

        public Script Play()
        {
            // Entry 0 of the menu starts a game.
            return SignIn().Open(0).WaitFor("Running");
        }

        // Plays to the game over screen: the last life lost to a monster on the wizard.
        public Script EndGame()
        {
            // With one life left, a monster placed on the wizard ends the game. The step then also
            // waits until the game's gameovertimer field passes 4100.
            return Do(() => Set("lives", 1)).Do(() => AddMonster(Wizard.Position, 0, 1)).WaitFor("GameOver")
                .WaitUntil(() => Get<float>("gameovertimer") > 4100);
        }

        public Script NoNewMonsters()
        {
            return Do(() => Set("levelmonsterscreated", 1000));
        }

        public Sprite AddMonster(Vector2 position, int weakness, int hitpoints)
        {
            // This runs at once rather than as a step, so tests call it inside Do, after the game
            // has filled mummyTextures. The hitbox is a 20 by 52 box offset by (38, 22) inside the
            // 96 by 96 frame.
            Sprite monster = new Sprite(Get<List<Texture2D>>("mummyTextures")[0]);
            monster.Position = position;
            monster.Weakness = weakness;
            monster.Hitpoints = hitpoints;
            monster.PointValue = 100;
            monster.Width = 96;
            monster.Height = 96;
            monster.Scale = 1f;
            monster.Hitbox = new Rectangle((int)position.X + 38, (int)position.Y + 22, 20, 52);
            monster.Create();
            // The monster goes straight into the game's mummy list, without any spawning step.
            Get<List<Sprite>>("mummy").Add(monster);
            return monster;
        }

        public FrameAnimation Wizard
        {
            get { return Get<FrameAnimation>("wizard"); }
        }

        public string State
        {
            // ToString on the enum value gives its name, which WaitFor compares against.
            get { return Get<object>("mCurrentGameState").ToString(); }
        }

        public T Get<T>(string field)
        {
            // Only non-public instance fields are found. An unknown name gives a null FieldInfo
            // and a NullReferenceException. A wrong T gives an InvalidCastException.
            return (T)FieldOf(field).GetValue(Game1);
        }

        public void Set(string field, object value)
        {
            FieldOf(field).SetValue(Game1, value);
        }

        public Script Run(int maxFrames = 3000)
        {
            // Run blocks until the game exits and then returns the script, so assertions can read
            // fields of the finished game.
            frames = maxFrames;
            Game1.Run();
            return this;
        }

        public override void Update(GameTime gameTime)
        {
            // The budget is checked first, so a run that is over budget exits and flags TimedOut
            // even with steps left. With 3000 frames, the 3001st Update times out.
            if (--frames < 0)
            {
                TimedOut = true;
                Game.Exit();
            }
            else if (steps.Count == 0)
            {
                // An empty queue ends the run normally, leaving TimedOut false.
                Game.Exit();
            }
            else if (steps.Peek()())
            {
                steps.Dequeue();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Counts the frames the game drew.
            Draws++;
        }

        private static FieldInfo FieldOf(string field)
        {
            return typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private static float AxisRead(int axis)
        {
            GamePadState state = GamePad.GetState(PlayerIndex.One);
            float[] axes = { state.ThumbSticks.Left.X, state.ThumbSticks.Left.Y, state.ThumbSticks.Right.X, state.ThumbSticks.Right.Y, state.Triggers.Left, state.Triggers.Right };
            // The array order matches Pad's axis constants, so the axis number can index it
            // directly.
            return axes[axis];
        }

        private static bool IsDown(int button)
        {
            GamePadState state = GamePad.GetState(PlayerIndex.One);
            // Any button number not listed here reads as the D-pad Right button.
            switch (button)
            {
                case Pad.A: return state.Buttons.A == ButtonState.Pressed;
                case Pad.B: return state.Buttons.B == ButtonState.Pressed;
                case Pad.X: return state.Buttons.X == ButtonState.Pressed;
                case Pad.Y: return state.Buttons.Y == ButtonState.Pressed;
                case Pad.Start: return state.Buttons.Start == ButtonState.Pressed;
                case Pad.Up: return state.DPad.Up == ButtonState.Pressed;
                case Pad.Down: return state.DPad.Down == ButtonState.Pressed;
                case Pad.Left: return state.DPad.Left == ButtonState.Pressed;
                default: return state.DPad.Right == ButtonState.Pressed;
            }
        }
    }
}
