/*
 * Holds the game's inline text color codes, which are prepended to message strings; NORMAL
 * restores the default color.
 */
using System;

namespace JobsV.API
{
    public class Style
    {
        public static String GREEN = "~g~";

        public static String RED = "~r~";

        public static String NORMAL = "~s~";

        public static String YELLOW = "~y~";

        public static String PURPLE = "~p~";
    }    
}
