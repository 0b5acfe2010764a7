/*
 * Implements the programmer job as a shift finished in one call. Work fades out, advances the
 * in-game clock by 7 hours, places the player at ReturnLocation, counts the shift toward promotion
 * through CustomPed.PromotionLogic, pays the player's stored wage and autosaves if Config enables
 * it. No vehicle, ped, working flag or tick handler is involved. Draw shows a green marker when
 * this is the player's job and red otherwise.
 */
using System;
using GTA.Math;
using GTA;
using GTA.Native;
using JobsV.API;
using JobsV.CustomPed;
using System.Media;

namespace JobsV.Locations
{
    public class LifeInvader
    {
        private static bool hasapp = false;
        public static int wage = 350;
        public static string Title = "Programmer";
        private static int timesworked = 0;
        private static Audio audio = new Audio();
        public static Vector3 Location
        {
            get
            {
                return new Vector3(-1043, -229, 39);
            }
        }

        /// <summary>
        /// True within 3 units of Location, inclusive.
        /// </summary>
        public static bool IsAtLocation(Ped player)
        {
            if (World.GetDistance(player.Position, Location) <= 3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void Draw()
        {
            if (Main.customPlayer.JobID == JobId)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Green);
            }
            else
            {
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Red);
            }
        }

        public static bool hasApplied
        {
            get { return hasapp; }
            set { hasapp = value; }
        }

        /// <summary>
        /// Returns true for 0 or 1 from Next(0, 3), so about two calls in three succeed.
        /// </summary>
        public static bool GotJob()
        {
            Random rand = new Random();
            int answer = rand.Next(0, 3);
            if (answer == 1)
            {
                return true;
            }
            else if (answer == 0)
            {
                return true;
            }
            else if (answer == 2)
            {
                return false;
            }
            else
                return false;
        }

        public static int Wage
        {
            get { return wage; }
            set { wage = value; }
        }

        public static int TimesWorked
        {
            get { return timesworked; }
            set { timesworked = value; }
        }

        public static Vector3 ReturnLocation
        {
            get
            {
                return new Vector3(-1037, -225, 39);
            }
        }

        /// <summary>
        /// Takes about 4 s of waits in total; since no working state is kept, there is nothing to
        /// quit.
        /// </summary>
        [Obsolete("Use JobsAPI")]
        public static void Work()
        {
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            // Skips 7 in-game hours while the screen is dark.
            Function.Call(Hash.ADD_TO_CLOCK_TIME, 7, 0, 0);
            Main.customPlayer.Ped.Position = ReturnLocation;
            Script.Wait(1000);
            // Promotion goes through the shared PromotionLogic rather than a local method, passing
            // the count and wage by value.
            CustomPed.PromotionLogic.doPromotionLogic(TimesWorked, Wage);
            // Pays Main.customPlayer.Wage, not this class's wage field of 350.
            Main.customPlayer.Money += Main.customPlayer.Wage;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + Main.customPlayer.Wage.ToString());
            var config = new Config();
            if (config.AutoSave)
            {
                JobsV.SaveData.SaveGame();
                Main.customPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }
        }

        /// <summary>
        /// Draw compares this with Main.customPlayer.JobID to choose green or red.
        /// </summary>
        public static int JobId = 1;
    }
}
