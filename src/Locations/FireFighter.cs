/*
 * Runs the fire-fighter job as static state shared by the whole session. Work acts as a toggle:
 * the first call starts a shift and a second call ends it through Quit. Starting a shift saves the
 * player's model, spawns a fire truck with two crew peds, records the clock hour in hours, and
 * seats the player as driver in a crew model. onTick watches the running shift and ends it on
 * death or when the clock reaches seven hours past the start. Every ending deletes the truck and
 * crew and restores the saved model, and isworking and CustomPlayer.isWorking are always set and
 * cleared together.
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
    public class FireFighter
    {
        private static bool hasapp = false;
        /// <summary>
        /// Counts shifts since the last promotion; doPromotionLogic advances it and resets it to 0
        /// on reaching 46.
        /// </summary>
        private static int timesworked = 0;
        /// <summary>
        /// Raised by 10 on each promotion and then copied into Main.customPlayer.Wage, which is the
        /// value the full-shift payout in onTick actually pays.
        /// </summary>
        public static int wage = 70;
        public static string Title = "Fire Fighter";
        public static Vector3 Location
        {
            get
            {
                return new Vector3(-633, -122, 39);
            }
        }

        public static Vehicle fire1;
        static Ped crew1;
        static Ped crew2;
        public static Blip fire1Blip;
        public static Audio audio = new Audio();

        /// <summary>
        /// True when the ped is within 3 units of Location, inclusive.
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
            // Green marks the spot when the player holds this job; any other job shows yellow.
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
        /// Next(0, 3) yields only 0, 1 or 2, and 0 and 1 both return true, so about two calls in
        /// three succeed.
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
        /// The player is placed here when a shift ends by Quit or by time; a death in onTick does
        /// not move the player.
        /// </summary>
        public static Vector3 ReturnLocation
        {
            get
            {
                return new Vector3(-643, -119, 37);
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
        /// Requests the model with a 500 ms timeout. Only if the model exists in the game files and
        /// is valid does it poll every 100 ms until loaded, swap the player model and reset
        /// clothing to defaults. The model is released afterwards in every case.
        /// </summary>
        public static void SetModel(PedHash pedhash)
        {
            var model = new Model(pedhash);
            model.Request(500);

            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded)
                {
                    Script.Wait(100);
                }
                Function.Call(Hash.SET_PLAYER_MODEL, Game.Player, model.Hash);
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, Game.Player.Character.Handle);

            }
            model.MarkAsNoLongerNeeded();
        }

        /// <summary>
        /// Ends a shift early and pays by hours worked rather than the daily wage, after counting
        /// the shift toward promotion. It depends on Work having run first, because fire1, crew1,
        /// crew2 and the saved model are set only there.
        /// </summary>
        public static void Quit()
        {
            IsWorking = false;
            CustomPlayer.isWorking = false;
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            Player.Character.Position = FireFighter.ReturnLocation;
            fire1.Delete();
            crew1.Delete();
            crew2.Delete();
            // Casts the model hash saved by API.Temp.saveModel in Work back to a PedHash to
            // restore the player's look.
            SetModel((PedHash)API.Temp.ReturnModel.Hash);
            Script.Wait(1000);
            // TimesWorked is passed by value; doPromotionLogic writes the new count back through
            // the TimesWorked property itself.
            doPromotionLogic(TimesWorked, 46, 10);
            // Early quit pays by whole in-game hours: starting at 9 and quitting at 12 pays 10 * 3
            // = 30. The hours are counted modulo 24, so a shift across midnight pays too.
            int pay = 10 * ((Function.Call<int>(Hash.GET_CLOCK_HOURS) - hours + 24) % 24);
            Player.Money += pay;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + pay.ToString());
            var config = new Config();
            if (config.AutoSave)
            {
                JobsV.SaveData.SaveGame();
                Main.customPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }

        }

        public static void Work()
        {
            if (!IsWorking)
            {
                // Saves the current model before SetModel replaces it, so each exit path can
                // restore it.
                API.Temp.saveModel(Player);
                IsWorking = true;
                CustomPlayer.isWorking = true;
                Game.FadeScreenOut(1000);
                Script.Wait(1000);
                fire1 = World.CreateVehicle(VehicleHash.FireTruck, new Vector3(-644, -112, 37), 1);
                crew1 = fire1.CreatePedOnSeat(VehicleSeat.Passenger, PedHash.Fireman01SMY);
                crew2 = fire1.CreatePedOnSeat(VehicleSeat.LeftRear, PedHash.Fireman01SMY);
                Script.Wait(100);
                // This start hour is what Quit's hourly pay and onTick's seven-hour end check both
                // measure from.
                hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);
                Script.Wait(30);
                SetModel(PedHash.Fireman01SMY);
                Player.Character.SetIntoVehicle(fire1, VehicleSeat.Driver);
                Script.Wait(1000);
                Game.FadeScreenIn(2000);
            }
            else
            {
                Quit();
            }
        }

        /// <summary>
        /// Adds one to the count passed in. On reaching amountTillPromoted it raises wage by
        /// addToNewWage, resets the count to 0, announces the new wage and copies it to the player.
        /// For example, with 46 and 10 the 46th counted shift turns 70 into 80. The count is stored
        /// in TimesWorked either way.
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

        /// <summary>
        /// Holds the clock hour from class initialisation until Work overwrites it with the shift's
        /// start hour.
        /// </summary>
        public static int hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);

        /// <summary>
        /// Does nothing unless IsWorking is set. The death check runs first, so a dead player is
        /// never paid by the time check below.
        /// </summary>
        public static void onTick()
        {
            if (IsWorking)
            {
                // On death the truck and crew are removed and the model is restored without pay,
                // promotion or return teleport.
                if (Player.IsDead)
                {
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Script.Wait(1000);
                    fire1.Delete();
                    crew1.Delete();
                    crew2.Delete();
                    SetModel((PedHash)API.Temp.ReturnModel.Hash);
                }
                // Exact equality: the shift ends only when the clock reads start hour plus 7,
                // wrapping at midnight, e.g. 8 to 15 or 18 to 1, and death has not ended it.
                if (IsWorking && (hours + 7) % 24 == Function.Call<int>(Hash.GET_CLOCK_HOURS))
                {
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Game.FadeScreenOut(1000);
                    Script.Wait(1000);
                    Player.Character.Position = FireFighter.ReturnLocation;
                    fire1.Delete();
                    crew1.Delete();
                    crew2.Delete();
                    SetModel((PedHash)API.Temp.ReturnModel.Hash);
                    Script.Wait(1000);
                    doPromotionLogic(TimesWorked, 46, 10);
                    // Pays the player's stored wage, not this class's wage field; the two match
                    // only after a promotion has copied one into the other.
                    Player.Money += CustomPlayer.Wage;
                    Game.FadeScreenIn(2000);
                    Main.customPlayer.sendMessage("Today you have earned $" + CustomPlayer.Wage.ToString());
                    audio.Play_Cash_Pickup();
                    var config = new Config();
                    if (config.AutoSave)
                    {
                        JobsV.SaveData.SaveGame();
                        Main.customPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                        audio.Play_Save();
                    }

                }
            }
        }

        /// <summary>
        /// Draw compares this with Main.customPlayer.JobID to pick the marker colour.
        /// </summary>
        public static int JobId = 2;
    }
}
