/*
 * Runs the helicopter-pilot job as static state. Work picks one of two landing areas at random,
 * sets a waypoint to it, spawns a helicopter with two business passengers and seats the player as
 * pilot; a second Work call ends the flight through Quit. While working, onTick draws the target
 * marker and hints, and ends the flight on death, on leaving the vehicle, or when engine health
 * drops below 800. Landing and stopping within 3 units of the target calls Land, which pays the
 * full wage. landId records the chosen area (0 means none) and is shared by Draw, LandArea and
 * onTick. The phone radio state native is set to 0 during a flight and to 5 when it ends.
 */
using System;
using System.Collections.Generic;
using GTA.Math;
using GTA;
using GTA.Native;
using JobsV.API;
using JobsV.CustomPed;
using System.Media;

namespace JobsV.Locations
{
    public class Helicopter
    {
        private static bool hasapp = false;
        private static int timesworked = 0;
        /// <summary>
        /// Raised by 10 per promotion and copied into the player's wage, which Land pays.
        /// </summary>
        public static int wage = 280;
        public static string Title = "Helicopter Pilot";
        public static Vector3 Location
        {
            get
            {
                return new Vector3(-704, -1398, 5);
            }
        }

        /// <summary>
        /// Spawned by Work and deleted by Land and Quit.
        /// </summary>
        public static Vehicle heli;
        /// <summary>
        /// Attached to heli in Work as a blue animated helicopter icon.
        /// </summary>
        static Blip heliblip;
        public static Audio audio = new Audio();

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

        /// <summary>
        /// Start hour, taken at class initialisation and again in Work; Quit pays 40 for each hour
        /// since then.
        /// </summary>
        public static int hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);


        /// <summary>
        /// Adds a green marker at Area1 only when landId is 1; Area2's marker is drawn only by
        /// onTick. The job marker is then drawn green when this is the player's job and yellow
        /// otherwise.
        /// </summary>
        public static void Draw()
        {
            if (landId == 1)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, Area1, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Green);

            }
            if (Main.customPlayer.JobID == JobId)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Green);
            }
            else
            {
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Yellow);
            }
        }

        public static bool hasApplied
        {
            get { return hasapp; }
            set { hasapp = value; }
        }
        /// <summary>
        /// Next(0, 3) yields 0, 1 or 2, and only 2 fails, so about two calls in three succeed.
        /// </summary>
        [Obsolete("Use JobsAPI")]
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

        /// <summary>
        /// The player is dropped here after Land or Quit, and Work also spawns the passengers here
        /// before seating them.
        /// </summary>
        public static Vector3 ReturnLocation
        {
            get
            {
                return new Vector3(-721, -1401, 5);
            }
        }

        private static CustomPed.CustomPlayer CustomPlayer
        {
            get { return Main.customPlayer; }
        }

        private static Player Player
        {
            get
            {
                return Game.Player;
            }
        }


        static bool isworking = false;
        public static bool IsWorking
        {
            get { return isworking; }
            set { isworking = value; }
        }

        /// <summary>
        /// Finishes a successful flight. It stops the engine, clears both working flags, plays the
        /// completion sound, and sends the passengers out to use their phones. After 2 s it fades
        /// out, teleports the player, counts the shift toward promotion, pays the player's stored
        /// wage, and deletes the passengers and helicopter. It reads CurrentVehicle first, so the
        /// player must still be seated.
        /// </summary>
        static void Land()
        {
            Game.Player.Character.CurrentVehicle.EngineRunning = false;
            IsWorking = false;
            CustomPlayer.isWorking = false;
            Script.Wait(1000);
            audio.Play_Complete();

            // The passengers get their tasks before the fade so they leave the helicopter in view;
            // they are deleted only after the payout.
            biz1.Task.LeaveVehicle();
            biz2.Task.LeaveVehicle();
            biz1.Task.UseMobilePhone();
            biz2.Task.UseMobilePhone();
            Script.Wait(2000);

            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            Player.Character.Position = Helicopter.ReturnLocation;
            Script.Wait(1000);
            doPromotionLogic(TimesWorked, 46, 10);
            Player.Money += CustomPlayer.Wage;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + CustomPlayer.Wage.ToString());
            Function.Call(Hash.SET_MOBILE_PHONE_RADIO_STATE, 5);
            biz1.Delete();
            biz2.Delete();
            heli.Delete();
            var config = new Config();
            if (config.AutoSave)
            {
                JobsV.SaveData.SaveGame();
                CustomPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }

        }

        /// <summary>
        /// Ends a flight early. It clears landId and both working flags, teleports the player,
        /// counts the shift toward promotion, pays by hours flown, deletes the helicopter and
        /// clears the wanted level. It does not delete the passengers, so Work and the onTick exits
        /// delete them before calling it.
        /// </summary>
        public static void Quit()
        {
            landId = 0;
            Function.Call(Hash.SET_MOBILE_PHONE_RADIO_STATE, 5);

            IsWorking = false;
            CustomPlayer.isWorking = false;
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            Player.Character.Position = Helicopter.ReturnLocation;
            Script.Wait(1000);
            doPromotionLogic(TimesWorked, 46, 10);
            // Early quit pays 40 per in-game hour flown, e.g. 2 hours gives 80; the hours are
            // counted modulo 24, so a flight across midnight pays too.
            int pay = 40 * ((Function.Call<int>(Hash.GET_CLOCK_HOURS) - hours + 24) % 24);
            Player.Money += pay;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + pay.ToString());
            heli.Delete();
            Player.WantedLevel = 0;
            var config = new Config();
            if (config.AutoSave)
            {
                JobsV.SaveData.SaveGame();
                CustomPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }

        }

        /// <summary>
        /// One of the two landing targets: Work sets a waypoint to its X and Y, and LandArea tests
        /// arrival within 3 units.
        /// </summary>
        public static Vector3 Area1
        {
            get
            {
                return new Vector3(-1583, -569, 117);
            }
        }

        public static Vector3 Area2
        {
            get
            {
                return new Vector3(-75, -818, 325);
            }
        }

        /// <summary>
        /// True only when the player is within 3 units of the area landId selects, is not airborne,
        /// and the current vehicle has stopped. With landId 0 it returns false without touching
        /// CurrentVehicle.
        /// </summary>
        static bool LandArea
        {
            get
            {
                if (landId == 1)
                {
                    if (World.GetDistance(Game.Player.Character.Position, Area1) <= 3 && !Game.Player.Character.IsInAir && Game.Player.Character.CurrentVehicle.IsStopped)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (landId == 2)
                {
                    if (World.GetDistance(Game.Player.Character.Position, Area2) <= 3 && !Game.Player.Character.IsInAir && Game.Player.Character.CurrentVehicle.IsStopped)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
        }
        public static void Work()
        {
            if (!IsWorking)
            {

                Function.Call(Hash.SET_MOBILE_PHONE_RADIO_STATE, 0);

                var rand = new Random();
                // Next(1, 3) returns only 1 or 2, so one of the two cases always runs and landId
                // is never left at 0 here.
                var i = rand.Next(1, 3);
                switch (i)
                {
                    case 1:
                        landId = 1;
                        Function.Call(Hash.SET_NEW_WAYPOINT, Area1.X, Area1.Y);
                        break;
                    case 2:
                        landId = 2;
                        Function.Call(Hash.SET_NEW_WAYPOINT, Area2.X, Area2.Y);
                        break;
                }

                IsWorking = true;
                CustomPlayer.isWorking = true;
                Game.FadeScreenOut(1000);
                Script.Wait(1000);

                // The passengers are created at ReturnLocation and moved into the helicopter after
                // a 1 s wait.
                biz1 = World.CreatePed(PedHash.Business01AMM, ReturnLocation);
                biz2 = World.CreatePed(PedHash.Business02AFM, ReturnLocation);
                heli = World.CreateVehicle(VehicleHash.Frogger, new Vector3(-701, -1445, 5), 190);
                Script.Wait(1000);
                biz1.SetIntoVehicle(heli, VehicleSeat.Passenger);
                biz2.SetIntoVehicle(heli, VehicleSeat.RightRear);
                Script.Wait(30);
                hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);
                Script.Wait(30);
                Player.Character.SetIntoVehicle(heli, VehicleSeat.Driver);
                Script.Wait(1000);
                Game.FadeScreenIn(2000);
                audio.Play_Custom(Game.Player.Character, "GENERIC_HOWS_IT_GOING", Audio.FORCE);
                heliblip = heli.AddBlip();
                heliblip.Sprite = BlipSprite.HelicopterAnimated;
                heliblip.Color = BlipColor.Blue;
            }
            else
            {
                // Ending through a second Work call deletes the passengers here, because Quit does
                // not.
                biz1.Delete();
                biz2.Delete();
                Quit();
            }
        }

        static List<Blip> list = new List<Blip>();

        /// <summary>
        /// Adds one to the count passed in; at amountTillPromoted it raises wage, resets the count,
        /// announces the change and copies the wage to the player. For example, with 46 and 10 the
        /// 46th shift turns 280 into 290. The count is always written back to TimesWorked.
        /// </summary>
        public static void doPromotionLogic(int timesworked, int amountTillPromoted, int addToNewWage)
        {
            timesworked += 1;
            if (timesworked >= amountTillPromoted)
            {
                wage += addToNewWage;
                timesworked = 0;
                Main.customPlayer.sendMessage("You have earned a promotion! You now make: $" + wage + " daily!");
                Main.customPlayer.Wage = wage;
            }
            TimesWorked = timesworked;
        }



        public static int JobId = 8;

        /// <summary>
        /// 0 means no target, 1 means Area1 and 2 means Area2. Work sets it; Quit, the death and
        /// engine branches and the landing step clear it.
        /// </summary>
        public static int landId = 0;
        static Ped biz1;
        static Ped biz2;
        /// <summary>
        /// While working, each call draws the chosen area's marker and hint and reapplies radio
        /// state 0. It then checks exits in order: death, leaving the vehicle, engine health below
        /// 800. Finally it tests for a landing.
        /// </summary>
        public static void onTick()
        {
            if (IsWorking)
            {
                if (landId == 1)
                {
                    World.DrawMarker(MarkerType.VerticalCylinder, Area1, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Green);

                    // "Land" shows within 5 units while still moving, while LandArea needs 3 units
                    // and a stop, so the hint appears before a landing counts.
                    if (World.GetDistance(Game.Player.Character.Position, Area1) <= 5 && Game.Player.Character.IsInVehicle() && !Game.Player.Character.CurrentVehicle.IsStopped)
                    {
                        CustomPlayer.sendSubMessage(Style.YELLOW + "Land");
                    }
                    else
                    {
                        CustomPlayer.sendSubMessage("Fly to the " + Style.PURPLE + "destination.");
                    }
                }
                else if (landId == 2)
                {
                    if (World.GetDistance(Game.Player.Character.Position, Area2) <= 5 && Game.Player.Character.IsInVehicle() && !Game.Player.Character.CurrentVehicle.IsStopped)
                    {
                        CustomPlayer.sendSubMessage(Style.YELLOW + "Land");
                    }
                    else
                    {
                        CustomPlayer.sendSubMessage("Fly to the " + Style.PURPLE + "destination.");
                    }
                    World.DrawMarker(MarkerType.VerticalCylinder, Area2, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), System.Drawing.Color.Green);
                }
                Function.Call(Hash.SET_MOBILE_PHONE_RADIO_STATE, 0);
                // Death deletes the passengers and clears landId, with no pay, promotion or
                // teleport.
                if (Player.IsDead)
                {
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Script.Wait(1000);
                    biz1.Delete();
                    biz2.Delete();
                    landId = 0;
                }
                else
                    if (!Player.Character.IsInVehicle())
                    {
                        IsWorking = false;
                        CustomPlayer.isWorking = false;
                        Script.Wait(1000);
                        biz1.Delete();
                        biz2.Delete();
                        Script.Wait(1000);
                        Quit();
                    }
                    else
                        if (Player.Character.CurrentVehicle.EngineHealth < 800)
                        {
                            IsWorking = false;
                            CustomPlayer.isWorking = false;
                            biz1.Delete();
                            biz2.Delete();
                            landId = 0;
                            Quit();
                        }
                // Still evaluated after the exits above; it is false for them because each exit
                // has already set landId to 0, so CurrentVehicle is not read then.
                if (LandArea)
                {
                    Land();
                    Player.WantedLevel = 0;
                    landId = 0;
                }

            }
        }
    }
}
