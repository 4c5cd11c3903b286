// Stand-in for ScriptHookVDotNet's GTA.Script, GTA.Game, GTA.UI and the enums the script names. Input comes
// from the host (Host.cs), which holds keys and controls the way a player would.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GTA
{
    public enum InputMode
    {
        MouseAndKeyboard,
        GamePad
    }

    // The stand-in reports a version past 25, the newer handling layout.
    public enum GameVersion
    {
        Unknown = -1,
        Latest = 26
    }

    public enum Control
    {
        LookLeftRight,
        LookUpDown,
        Sprint,
        PhoneLeft,
        PhoneRight,
        PhoneDown,
        VehicleAccelerate,
        VehicleBrake,
        VehicleAim,
        VehicleHorn,
        VehicleCinCam,
        VehicleLookBehind,
        VehicleSelectNextWeapon,
        NextCamera
    }

    public abstract class Script
    {
        internal int LastTick = int.MinValue / 2;

        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        public int Interval { get; set; }

        // The game goes on while the script waits: at least one frame's time passes.
        protected void Wait(int ms)
        {
            Game.GameTime += System.Math.Max(ms, Game.FrameTime);
        }

        internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);

        internal void RaiseKey(bool down, Keys key) => (down ? KeyDown : KeyUp)?.Invoke(this, new KeyEventArgs(key));
    }

    public sealed class Player
    {
        public Ped Character { get; } = new Ped();
    }

    public static class Game
    {
        internal const int FrameTime = 16;
        internal static readonly HashSet<Keys> HeldKeys = new HashSet<Keys>();
        internal static readonly HashSet<Control> HeldControls = new HashSet<Control>();
        internal static readonly HashSet<Control> LastFrameControls = new HashSet<Control>();
        internal static readonly Dictionary<Control, float> Look = new Dictionary<Control, float>();
        internal static readonly HashSet<Control> DisabledControls = new HashSet<Control>();

        public static Player Player { get; internal set; } = new Player();
        public static GameVersion Version => GameVersion.Latest;
        public static int GameTime { get; internal set; }
        public static InputMode CurrentInputMode { get; internal set; }

        public static bool IsKeyPressed(Keys key) => HeldKeys.Contains(key);

        // As in the game, a control disabled this frame reads as not pressed; only IsDisabledControlJustPressed sees it.
        public static bool IsControlPressed(int index, Control control) => !DisabledControls.Contains(control) && HeldControls.Contains(control);

        public static bool IsControlJustPressed(int index, Control control) => !DisabledControls.Contains(control) && IsDisabledControlJustPressed(index, control);

        public static bool IsDisabledControlJustPressed(int index, Control control) => HeldControls.Contains(control) && !LastFrameControls.Contains(control);

        // Keeps the game's own action and the ordinary queries off the control until the frame ends.
        public static void DisableControlThisFrame(int index, Control control)
        {
            DisabledControls.Add(control);
        }

        public static float GetControlNormal(int index, Control control)
        {
            float value;
            return Look.TryGetValue(control, out value) ? value : 0f;
        }
    }

    public static class UI
    {
        internal static string LastSubtitle;
        private static int lastSubtitleTime;

        public static void Notify(string message) => GTA5.Host.Print("[notify] " + message);

        public static void ShowSubtitle(string message) => ShowSubtitle(message, 2500);

        // A subtitle shown again on the very next frame is the same one kept on screen, and is printed once.
        public static void ShowSubtitle(string message, int duration)
        {
            if (message != LastSubtitle || Game.GameTime - lastSubtitleTime > Game.FrameTime)
            {
                GTA5.Host.Print("[subtitle] " + message);
            }
            LastSubtitle = message;
            lastSubtitleTime = Game.GameTime;
        }
    }
}
