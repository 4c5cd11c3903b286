// Stand-in for GTA5.exe with ScriptHookVDotNet loaded: it makes the game folder the working directory, creates
// every Script in scripts\*.dll as ScriptHookVDotNet does, and runs game frames from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;

namespace GTA5
{
    public static class Host
    {
        private const string Help = @"commands:
  enter <model hash>               get into a vehicle of that model
  exit                             get out of the vehicle
  press <input>[+<input>...] [n]   hold keys or controls for n frames (1), let go, run 6 frames
  hold <input>[+<input>...]        keep them held
  release [<input>[+<input>...]]   let them go (all when none is named)
  input keyboard|gamepad           the input device in use
  speed <m/s>                      the vehicle's speed
  look <left/right> <up/down>      look input, -1 to 1 (0 0 stops it)
  run [n]                          run n frames (1)
  show menu|hud|cam|veh            the open menu, the overlay drawn last frame, the rendering camera, the vehicle
  quit
inputs: keys (F10, D0, D9, Up, Down, Left, Right, Return, Back, Escape, ShiftKey) or controls
  (VehicleAccelerate, VehicleBrake, VehicleAim, VehicleLookBehind, VehicleSelectNextWeapon, PhoneDown, VehicleHorn, Sprint, NextCamera ...)";

        // A player's quickest presses come about 100 ms apart: six frames.
        private const int AfterPress = 6;

        private static readonly List<Script> scripts = new List<Script>();

        public static TextWriter Out { get; set; } = Console.Out;

        internal static void Print(string line) => Out.WriteLine(line);

        // A new game session: all input let go, on foot, then the scripts are created.
        public static void Start(IEnumerable<Type> scriptTypes)
        {
            scripts.Clear();
            Game.GameTime = 0;
            Game.HeldKeys.Clear();
            Game.HeldControls.Clear();
            Game.LastFrameControls.Clear();
            Game.DisabledControls.Clear();
            Game.Look.Clear();
            Game.CurrentInputMode = InputMode.MouseAndKeyboard;
            Game.Player = new Player();
            World.RenderingCamera = null;
            GameplayCamera.ViewMode = 0;
            Function.Drawn.Clear();
            UI.LastSubtitle = null;
            MenuPool.Shown = null;
            foreach (Type type in scriptTypes)
            {
                try
                {
                    scripts.Add((Script)Activator.CreateInstance(type));
                    Print("[started] " + type.FullName);
                }
                catch (TargetInvocationException e)
                {
                    Print("[script error] " + type.FullName + " did not start: " + e.InnerException);
                }
            }
        }

        public static void Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Ped player = Game.Player.Character;
            try
            {
                switch (words[0])
                {
                    case "enter":
                        // Getting in takes no time here: the player is seated in a new vehicle of
                        // that model at once. In the game, entering plays an animation over
                        // several frames.
                        player.CurrentVehicle = new Vehicle(int.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "exit":
                        // Getting out also takes no time: the player is placed beside the driver's
                        // side at once. In the game, leaving a vehicle plays an exit animation.
                        player.FootPosition = player.Position + new Vector3(-1.5f, 0f, -0.4f);
                        player.CurrentVehicle = null;
                        break;
                    case "press":
                        object[] inputs = Inputs(words[1]);
                        Hold(inputs);
                        Run(words.Length > 2 ? int.Parse(words[2]) : 1);
                        Release(inputs);
                        Run(AfterPress);
                        break;
                    case "hold":
                        Hold(Inputs(words[1]));
                        break;
                    case "release":
                        Release(words.Length > 1 ? Inputs(words[1]) : Game.HeldKeys.Cast<object>().Concat(Game.HeldControls.Cast<object>()).ToArray());
                        break;
                    case "input":
                        Game.CurrentInputMode = words[1] == "gamepad" ? InputMode.GamePad : InputMode.MouseAndKeyboard;
                        break;
                    case "speed":
                        player.CurrentVehicle.Speed = float.Parse(words[1], CultureInfo.InvariantCulture);
                        break;
                    case "look":
                        Game.Look[GTA.Control.LookLeftRight] = float.Parse(words[1], CultureInfo.InvariantCulture);
                        Game.Look[GTA.Control.LookUpDown] = float.Parse(words[2], CultureInfo.InvariantCulture);
                        break;
                    case "run":
                        Run(words.Length > 1 ? int.Parse(words[1]) : 1);
                        break;
                    case "show":
                        Show(words[1]);
                        break;
                    default:
                        Print(Help);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Print("? " + e.Message + " (type help for the commands)");
            }
            catch (NullReferenceException)
            {
                Print("? you are not in a vehicle");
            }
        }

        private static object[] Inputs(string names) => names.Split('+').Select(name =>
        {
            Keys key;
            GTA.Control control;
            if (!char.IsDigit(name[0]) && Enum.TryParse(name, true, out key))
            {
                return (object)key;
            }
            if (!char.IsDigit(name[0]) && Enum.TryParse(name, true, out control))
            {
                return control;
            }
            throw new ArgumentException("no key or control is named " + name);
        }).ToArray();

        private static void Hold(object[] inputs, bool held = true)
        {
            foreach (object input in inputs)
            {
                if (input is Keys)
                {
                    Keys key = (Keys)input;
                    if (held ? Game.HeldKeys.Add(key) : Game.HeldKeys.Remove(key))
                    {
                        ForEachScript(s => s.RaiseKey(held, key));
                    }
                }
                else if (held)
                {
                    Game.HeldControls.Add((GTA.Control)input);
                }
                else
                {
                    Game.HeldControls.Remove((GTA.Control)input);
                }
            }
        }

        private static void Release(object[] inputs) => Hold(inputs, false);

        private static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // Each frame adds a fixed 16 ms of game time. In the game, a frame lasts as long
                // as it takes to draw, so GameTime grows unevenly.
                Game.GameTime += Game.FrameTime;
                // The game's own view key steps through its vehicle views: three third-person distances, then first-person.
                if (Game.IsControlJustPressed(0, GTA.Control.NextCamera))
                {
                    GameplayCamera.ViewMode = GameplayCamera.ViewMode == 2 ? 4 : GameplayCamera.ViewMode == 4 ? 0 : GameplayCamera.ViewMode + 1;
                }
                Function.Drawing = new List<string>();
                ForEachScript(s =>
                {
                    if (Game.GameTime - s.LastTick >= s.Interval)
                    {
                        s.LastTick = Game.GameTime;
                        s.RaiseTick();
                    }
                });
                Function.Drawn = Function.Drawing;
                Game.DisabledControls.Clear();
                Game.LastFrameControls.Clear();
                Game.LastFrameControls.UnionWith(Game.HeldControls);
            }
        }

        // A script that throws is stopped, as ScriptHookVDotNet aborts it.
        private static void ForEachScript(Action<Script> action)
        {
            foreach (Script script in scripts.ToList())
            {
                try
                {
                    action(script);
                }
                catch (Exception e)
                {
                    scripts.Remove(script);
                    Print("[script error] " + script.GetType().FullName + " stopped: " + e);
                }
            }
        }

        private static void Show(string what)
        {
            Vehicle vehicle = Game.Player.Character.CurrentVehicle;
            switch (what)
            {
                case "menu":
                    Print(MenuPool.Shown == null ? "no menu open" : string.Join(Environment.NewLine, MenuPool.Shown.Lines()));
                    break;
                case "hud":
                    Print(Function.Drawn.Count == 0 ? "nothing drawn" : string.Join(Environment.NewLine, Function.Drawn));
                    break;
                case "cam":
                    Print(World.RenderingCamera == null
                        ? "gameplay camera position " + GameplayCamera.Position + " fov " + GameplayCamera.FieldOfView.ToString("F2", CultureInfo.InvariantCulture)
                        : "scripted camera " + World.RenderingCamera);
                    Print("vehicle view mode " + GameplayCamera.ViewMode);
                    break;
                case "veh":
                    if (vehicle == null)
                    {
                        Print("on foot");
                        break;
                    }
                    Print(string.Format(CultureInfo.InvariantCulture,
                        "vehicle {0} speed {1:F2} max speed {2:F4} torque x{3:F2} power x{4:F2} engine {5} suspension refits {6}",
                        vehicle.Model.Hash, vehicle.Speed, vehicle.MaxSpeed, vehicle.TorqueMultiplier, vehicle.PowerMultiplier,
                        vehicle.EngineRunning ? "on" : "off", vehicle.SuspensionRefits));
                    foreach (var field in Vehicle.Handling)
                    {
                        Print(string.Format(CultureInfo.InvariantCulture, "  {0} {1:F4}", field.Name, vehicle.ReadHandling(field.Offset)));
                    }
                    break;
                default:
                    Print(Help);
                    break;
            }
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Host.Start(Directory.GetFiles("scripts", "*.dll").Select(Assembly.LoadFrom).SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(Script)) && !t.IsAbstract));
            Host.Print("game running; type help for the commands");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (Console.IsInputRedirected)
                {
                    Host.Print("> " + line);
                }
                Host.Execute(line);
            }
        }
    }
}
