// Stand-in for ScriptHookVDotNet's GTA.Native: the natives the script calls act on the stand-in's vehicle,
// cameras and screen; any other is only recorded. The enum values are the stand-in's own numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using GTA.Math;

namespace GTA.Native
{
    public enum Hash : ulong
    {
        SET_VEHICLE_ENGINE_ON = 1,
        GET_IS_VEHICLE_ENGINE_RUNNING,
        _SET_VEHICLE_ENGINE_TORQUE_MULTIPLIER,
        MODIFY_VEHICLE_TOP_SPEED,
        SET_VEHICLE_MOD_KIT,
        GET_VEHICLE_MOD,
        SET_VEHICLE_MOD,
        GET_PED_BONE_COORDS,
        GET_FOLLOW_VEHICLE_CAM_VIEW_MODE,
        SET_FOLLOW_VEHICLE_CAM_VIEW_MODE,
        SET_CAM_AFFECTS_AIMING,
        DRAW_RECT,
        SET_TEXT_SCALE,
        SET_TEXT_FONT,
        SET_TEXT_COLOUR,
        SET_TEXT_EDGE,
        BEGIN_TEXT_COMMAND_DISPLAY_TEXT,
        ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME,
        END_TEXT_COMMAND_DISPLAY_TEXT
    }

    public sealed class InputArgument
    {
        internal readonly object Value;

        private InputArgument(object value)
        {
            Value = value;
        }

        public static implicit operator InputArgument(bool value) => new InputArgument(value);
        public static implicit operator InputArgument(int value) => new InputArgument(value);
        public static implicit operator InputArgument(float value) => new InputArgument(value);
        public static implicit operator InputArgument(string value) => new InputArgument(value);
        public static implicit operator InputArgument(Entity value) => new InputArgument(value);
        public static implicit operator InputArgument(Camera value) => new InputArgument(value);
    }

    public static class Function
    {
        // What the last frame drew, in order, and the text being put together for the next draw.
        internal static List<string> Drawn = new List<string>();
        internal static List<string> Drawing = new List<string>();
        internal static readonly Dictionary<Hash, object[]> Recorded = new Dictionary<Hash, object[]>();
        private static float textScale;
        private static int textFont;
        private static string textColour;
        private static string text;

        public static void Call(Hash hash, params InputArgument[] arguments) => Invoke(hash, arguments);

        public static T Call<T>(Hash hash, params InputArgument[] arguments) => (T)Invoke(hash, arguments);

        private static object Invoke(Hash hash, InputArgument[] arguments)
        {
            object[] a = Array.ConvertAll(arguments, argument => argument.Value);
            Vehicle vehicle = a.Length > 0 ? a[0] as Vehicle : null;
            switch (hash)
            {
                case Hash.SET_VEHICLE_ENGINE_ON:
                    vehicle.EngineRunning = (bool)a[1];
                    return null;
                case Hash.GET_IS_VEHICLE_ENGINE_RUNNING:
                    return vehicle.EngineRunning;
                case Hash._SET_VEHICLE_ENGINE_TORQUE_MULTIPLIER:
                    vehicle.TorqueMultiplier = Convert.ToSingle(a[1]);
                    return null;
                case Hash.MODIFY_VEHICLE_TOP_SPEED:
                    vehicle.PowerMultiplier = Convert.ToSingle(a[1]);
                    return null;
                case Hash.GET_VEHICLE_MOD:
                    // Always -1, the game's value for a stock part, whatever mod is fitted.
                    return -1;
                case Hash.SET_VEHICLE_MOD:
                    // Fitting a suspension part rebuilds the wheels from the handling data.
                    if ((int)a[1] == 15)
                    {
                        vehicle.SuspensionRefits++;
                    }
                    return null;
                case Hash.GET_PED_BONE_COORDS:
                    Entity ped = (Entity)a[0];
                    // The bone index is ignored: every bone sits 0.65 above the given offset,
                    // where the game uses that bone's own position.
                    return ped.GetOffsetInWorldCoords(new Vector3(Convert.ToSingle(a[2]), Convert.ToSingle(a[3]), Convert.ToSingle(a[4]) + 0.65f));
                case Hash.GET_FOLLOW_VEHICLE_CAM_VIEW_MODE:
                    return GameplayCamera.ViewMode;
                case Hash.SET_FOLLOW_VEHICLE_CAM_VIEW_MODE:
                    GameplayCamera.ViewMode = (int)a[0];
                    return null;
                case Hash.DRAW_RECT:
                    Drawing.Add(Format("rect x {0:F4} y {1:F4} width {2:F4} height {3:F4} colour {4},{5},{6},{7}", a));
                    return null;
                case Hash.SET_TEXT_SCALE:
                    textScale = Convert.ToSingle(a[1]);
                    return null;
                case Hash.SET_TEXT_FONT:
                    textFont = (int)a[0];
                    return null;
                case Hash.SET_TEXT_COLOUR:
                    textColour = Format("{0},{1},{2},{3}", a);
                    return null;
                case Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME:
                    text = (string)a[0];
                    return null;
                case Hash.END_TEXT_COMMAND_DISPLAY_TEXT:
                    Drawing.Add(Format("text \"{0}\" x {1:F4} y {2:F4} font {3} size {4:F4} colour {5}", text, a[0], a[1], textFont, textScale, textColour));
                    return null;
                default:
                    // Other natives return null, so Call<T> with a value type throws here, where
                    // the game gives a value.
                    Recorded[hash] = a;
                    return null;
            }
        }

        private static string Format(string format, params object[] values) => string.Format(CultureInfo.InvariantCulture, format, values);
    }
}
