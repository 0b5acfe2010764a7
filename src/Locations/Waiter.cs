/*
 * Defines the waiter job as a fixed location plus a one-step shift. Work fades out, moves the
 * player to ReturnLocation, hands TimesWorked and Wage to the shared PromotionLogic, and adds the
 * player's Wage to their money, with no running state or per-tick check.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;
using JobsV.CustomPed;
using JobsV.API;
using System.Windows.Forms;
using System.Drawing;

namespace JobsV.Locations
{
    public class Waiter
    {
        private static bool hasapp = false;
        static int timesworked = 0;
        /// <summary>
        /// Starting pay for this class; Work pays customPlayer.Wage, not this field.
        /// </summary>
        public static int wage = 63;
        public static string Title = "Waiter";
        public static int JobId = 3;

        public static Vector3 Location
        {
            get
            {
                return new Vector3(-1042f, -1396f, 6f);
            }
        }

        public static bool IsAtLocation(Ped player)
        {
            // A distance of up to 3 units from Location, inclusive, counts as being at the job
            // site.
            if (World.GetDistance(player.Position, Location) <= 3f)
            {
                return true;
            }
            return false;
        }

        public static void Draw()
        {
            // Green when the player holds this job (JobId 3), yellow otherwise.
            if (Main.customPlayer.JobID == JobId)
            {
                World.DrawMarker(MarkerType.UpsideDownCone, Location, Vector3.Zero, Vector3.Zero, new Vector3(1f, 1f, 1f), Color.Green);
            }
            else
            {
                World.DrawMarker(MarkerType.UpsideDownCone, Location, Vector3.Zero, Vector3.Zero, new Vector3(1f, 1f, 1f), Color.Yellow);
            }
        }

        public static bool hasApplied
        {
            get
            {
                return hasapp;
            }
            set
            {
                hasapp = value;
            }
        }
        [Obsolete("Use JobsAPI")]
        public static bool GotJob()
        {
            Random r = new Random();
            // Values 0 and 1 return true and 2 returns false, so about two calls in three succeed.
            int i = r.Next(0, 3);
            if (i == 1)
            {
                return true;
            }
            if (i == 0)
            {
                return true;
            }
            if (i == 2)
            {
                return false;
            }
            return false;
        }

        public static int Wage
        {
            get
            {
                return wage;
            }
            set
            {
                wage = value;
            }
        }

        public static int TimesWorked
        {
            get
            {
                return timesworked;
            }
            set
            {
                timesworked = value;
            }
        }

        public static Vector3 ReturnLocation
        {
            get
            {
                return new Vector3(-1050f, -1398f, 5f);
            }
        }

        [Obsolete("Use JobsAPI")]
        public static void Work()
        {
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            Function.Call(Hash.SET_INSTANT_WANTED_ATTACK_PARAMS, 7, 0, 0);
            Main.customPlayer.Ped.Position = ReturnLocation;
            Script.Wait(1000);
            // Both ints are passed by value, so this class's TimesWorked and Wage change only if
            // PromotionLogic sets them itself.
            CustomPed.PromotionLogic.doPromotionLogic(TimesWorked, Wage);
            // Pays through CustomPlayer.Money, whereas Pilot and Taxi change Game.Player.Money
            // directly.
            Main.customPlayer.Money = Main.customPlayer.Money + Main.customPlayer.Wage;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + Main.customPlayer.Wage.ToString());
        }
    }
}
