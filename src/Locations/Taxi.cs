/*
 * Runs the taxi job as static state. Work starts a shift by recording the player's money and the
 * in-game hour, spawning a taxi with a yellow blip and seating the player; a second Work call ends
 * the shift through Quit. onTick, while a shift runs, ends it on death or once the clock reaches
 * seven hours past the start, teleporting the player back in the timed case. Earnings are the
 * change in the player's money since Work, so pay comes from whatever raises that money during the
 * shift; this class adds none itself.
 */
using System;
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;
using JobsV.CustomPed;
using JobsV.API;
using System.Windows.Forms;
using System.Drawing;

namespace JobsV.Locations
{
    public class Taxi
    {
        private static bool hasapp = false;
        static int timesworked = 0;
        static bool isworking = false;
        /// <summary>
        /// Starts at 0 and changes here only through promotion; the earnings shown at shift end do
        /// not use it.
        /// </summary>
        public static int wage = 0;
        public static string Title = "Taxi Driver";
        public static Audio audio = new Audio();
        public static int JobId = 7;

        public static Vehicle taxi1;
        static Blip taxiblip;

        /// <summary>
        /// Money snapshot taken at shift start. Quit and the timed end in onTick both report the
        /// difference from it as the day's earnings.
        /// </summary>
        static int currentMoney;

        static List<Blip> list = new List<Blip>();
        /// <summary>
        /// Overwritten by Work at each shift start; onTick ends the shift seven hours after this
        /// value.
        /// </summary>
        public static int hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);

        public static Vector3 Location
        {
            get
            {
                return new Vector3(-562, 302, 83);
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
            // Green when the player holds this job (JobId 7), yellow otherwise.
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
                return new Vector3(-547, 304, 83);
            }
        }

        private static CustomPlayer CustomPlayer
        {
            get
            {
                return Main.customPlayer;
            }
        }

        private static Player Player
        {
            get
            {
                return Game.Player;
            }
        }

        public static bool IsWorking
        {
            get
            {
                return isworking;
            }
            set
            {
                isworking = value;
            }
        }

        public static void Quit()
        {
            IsWorking = false;
            CustomPlayer.isWorking = false;
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            Player.Character.Position = ReturnLocation;
            Script.Wait(1000);
            // Quit deletes the taxi1 that Work set, so it relies on a prior Work call. Here the
            // cab is removed after the teleport, while the screen is still dark.
            taxi1.Delete();
            doPromotionLogic(TimesWorked, 46, 10);
            Game.FadeScreenIn(2000);
            // For example, starting with 1000 and ending with 1350 reports $350. Money spent
            // during the shift lowers the figure, which can go below zero.
            int earned = Game.Player.Money - currentMoney;
            Main.customPlayer.sendMessage("Today you have earned " + Style.GREEN + "$" + earned.ToString() + Style.NORMAL + " today!");
            Config config = new Config();
            if (config.AutoSave)
            {
                SaveData.SaveGame();
                CustomPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }
        }

        public static void Work()
        {
            if (!IsWorking)
            {
                // Taken before anything else, so only money changes made during the shift count.
                currentMoney = Game.Player.Money;
                Script.Wait(30);
                IsWorking = true;
                CustomPlayer.isWorking = true;
                Game.FadeScreenOut(1000);
                Script.Wait(1000);
                taxi1 = World.CreateVehicle(VehicleHash.Taxi, new Vector3(-548f, 301f, 83f), 275f);
                Script.Wait(100);
                // Start hour for the seven-hour limit checked in onTick.
                hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);
                Script.Wait(30);
                Player.Character.SetIntoVehicle(taxi1, VehicleSeat.Driver);
                Script.Wait(1000);
                Game.FadeScreenIn(2000);
                Script.Wait(0);
                // The blip is attached after the fade-in and a one-frame yield.
                taxiblip = taxi1.AddBlip();
                taxiblip.Sprite = BlipSprite.PersonalVehicleCar;
                taxiblip.Color = BlipColor.Yellow;
                // In this class, the shift ends through a second Work call or the timed check in
                // onTick.
                CustomPlayer.sendMessage("Press " + Style.YELLOW + "[E]" + Style.NORMAL + " to start Taxi Missions, Return back to quit working!");
            }
            else
            {
                Quit();
            }
        }

        // +10 every 46 days
        public static void doPromotionLogic(int timesworked, int amountTillPromoted, int addToNewWage)
        {
            // Same promotion rule as Pilot: TimesWorked 45 becomes 46, which meets the threshold
            // of 46, so wage goes from 0 to 10, the count resets and the player's Wage becomes 10.
            timesworked++;
            if (timesworked >= amountTillPromoted)
            {
                wage = wage + addToNewWage;
                timesworked = 0;
                Main.customPlayer.sendMessage("You have earned a promotion! You now make: $" + wage + " daily!");
                Main.customPlayer.Wage = wage;
            }
            TimesWorked = timesworked;
        }

        public static void onTick()
        {
            if (IsWorking)
            {
                // Death stops the shift and removes the cab, and shows no summary.
                if (Player.IsDead)
                {
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Script.Wait(1000);
                    taxi1.Delete();
                }

                // This is an exact match, not a range, wrapping at midnight. For example, a shift
                // started at 8 ends when the clock reads 15, and one started at 20 at 3, unless
                // death has ended it. This repeats Quit's steps except for the order of the cab
                // removal.
                if (IsWorking && (hours + 7) % 24 == Function.Call<int>(Hash.GET_CLOCK_HOURS))
                {
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Game.FadeScreenOut(1000);
                    Script.Wait(1000);
                    Player.Character.Position = ReturnLocation;
                    Script.Wait(1000);
                    doPromotionLogic(TimesWorked, 46, 10);
                    taxi1.Delete();
                    Game.FadeScreenIn(2000);
                    int earned = Game.Player.Money - currentMoney;
                    Main.customPlayer.sendMessage("Today you have earned " + Style.GREEN + "$" + earned.ToString() + Style.NORMAL + " today!");
                    Config config = new Config();
                    if (config.AutoSave)
                    {
                        SaveData.SaveGame();
                        CustomPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                        audio.Play_Save();
                    }
                }
            }
        }
    }
}
