// Stand-in for the script hook's GTA.Native namespace: the natives that JobsV calls, run against
// the stand-in's small world. Natives with no effect on that world do nothing.
using System.Globalization;
using System.Linq;
using ScriptHookVDotNet;

namespace GTA.Native
{
    /// <summary>Native functions by the game's hash.</summary>
    public enum Hash : ulong
    {
        ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME = 0x6C188BE134E074AA,
        ADD_TO_CLOCK_TIME = 0xD716F30D8C8980E2,
        DRAW_RECT = 0x3A618A217E5154F0,
        GET_CLOCK_HOURS = 0x25223CA6B4D20B7F,
        IS_POINT_ON_ROAD = 0x125BF4ABFC536B09,
        PLAY_SOUND_FRONTEND = 0x67C540AA08E4A6F5,
        REQUEST_COLLISION_AT_COORD = 0x07503F7948F491A7,
        SET_AUDIO_FLAG = 0xB9EFD5C25018725A,
        SET_INSTANT_WANTED_ATTACK_PARAMS = 0x0000000000000001,
        SET_MOBILE_PHONE_RADIO_STATE = 0xBF286C554784F3DF,
        SET_NEW_WAYPOINT = 0xFE43368D2AA4F2FC,
        SET_NOTIFICATION_MESSAGE_CLAN_TAG_2 = 0x531B84E7DA981FB6,
        SET_NOTIFICATION_TEXT_ENTRY = 0x202709F4C58A0424,
        SET_PED_DEFAULT_COMPONENT_VARIATION = 0x45EEE61580806D63,
        SET_PLAYER_MODEL = 0x00A1CADD00108836,
        _PLAY_AMBIENT_SPEECH1 = 0x8E04FEDD28D42462,
    }

    /// <summary>One argument of a native call.</summary>
    public class InputArgument
    {
        internal readonly object Value;

        InputArgument(object value)
        {
            Value = value;
        }

        public static implicit operator InputArgument(int value) { return new InputArgument(value); }
        public static implicit operator InputArgument(float value) { return new InputArgument(value); }
        public static implicit operator InputArgument(bool value) { return new InputArgument(value); }
        public static implicit operator InputArgument(string value) { return new InputArgument(value); }
        public static implicit operator InputArgument(Entity value) { return new InputArgument(value); }
        public static implicit operator InputArgument(Player value) { return new InputArgument(value); }
    }

    public static class Function
    {
        public static void Call(Hash hash, params InputArgument[] arguments)
        {
            Invoke(hash, arguments.Select(a => a.Value).ToArray());
        }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            object result = Invoke(hash, arguments.Select(a => a.Value).ToArray());
            return result == null ? default(T) : (T)result;
        }

        static object Invoke(Hash hash, object[] a)
        {
            Host host = Host.Current;
            switch (hash)
            {
                case Hash.GET_CLOCK_HOURS:
                    return host.Hour;
                case Hash.ADD_TO_CLOCK_TIME:
                    // Only the hours argument is used; the game's native also adds the minutes and
                    // seconds passed after it.
                    host.Hour = (host.Hour + (int)a[0]) % 24;
                    return null;
                case Hash.IS_POINT_ON_ROAD:
                    // The point is ignored here; the answer comes from the host's onroad and
                    // offroad commands.
                    return host.OnRoad;
                case Hash.SET_PLAYER_MODEL:
                    ((Player)a[0]).Character.Model = new Model((int)a[1]);
                    return null;
                case Hash.DRAW_RECT:
                    host.Frame.Add(string.Format(CultureInfo.InvariantCulture, "rect at {0} {1} size {2} {3} color {4} {5} {6} {7}", a));
                    return null;
                // Every other native does nothing here, and the generic Call returns default(T),
                // where the game would run the native.
                default:
                    return null;
            }
        }
    }
}
