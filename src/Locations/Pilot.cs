/*
 * Runs the pilot job as static state shared across calls. Work toggles a shift: on start it spawns
 * two passengers and a Luxor at the airport and seats the player as driver. onTick, when called
 * during a shift, draws the destination marker and ends the shift on death, on leaving the plane,
 * on engine damage, or on a stopped landing near the destination. A landing goes through Land,
 * which pays CustomPlayer.Wage, and leaving the plane goes through Quit, which pays by hours
 * worked; both teleport the player back, count the shift toward promotion and may autosave. Work
 * must run before onTick, because onTick's exits delete the passengers that Work creates.
 */
using GTA; using GTA.Math; using GTA.Native; using JobsV.API; using JobsV.CustomPed; using System; using System.Collections.Generic; using System.Drawing; using System.Linq; using System.Runtime.CompilerServices; using System.Text; using System.Threading.Tasks; using System.Windows.Forms;

namespace JobsV.Locations
{
    public class Pilot
    {
        private static bool hasapp = false;
        static int timesworked = 0;
        static bool isworking = false;
        /// <summary>
        /// Starting daily pay kept by this class. doPromotionLogic raises it and copies it into the
        /// player's Wage, which is what Land actually pays out.
        /// </summary>
        public static int wage = 280;
        public static string Title = "Pilot";
        public static Audio audio = new Audio();
        public static int JobId = 6;

        public static Vehicle fire1;
        public static Blip fire1Blip;

        static Ped biz1;
        static Ped biz2;

        /// <summary>
        /// Read once when the class is first used, then overwritten by Work at each shift start.
        /// Quit measures elapsed in-game hours from this value.
        /// </summary>
        public static int hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);


        public static Vector3 Location
        {
            get
            {
                return new Vector3(-1135f,-2685f,14f);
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
            // Green when the player's current job is this one (JobId 6), yellow otherwise.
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
            // r.Next(0, 3) yields 0, 1 or 2. Both 0 and 1 return true and 2 returns false, so
            // about two calls in three succeed.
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
                return new Vector3(-1116f, -2687f, 13f);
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

        public static void SetModel(PedHash pedhash)
        {
            Model model = new Model(pedhash);
            // Waits up to 500 ms for the request, then swaps only if the game data holds the model
            // and it is valid. The loop below then blocks this script in 100 ms steps until
            // loading finishes, with no upper limit.
            model.Request(500);
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded) Script.Wait(100);
                Function.Call(Hash.SET_PLAYER_MODEL, Game.Player, model.Hash);
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, Game.Player.Character.Handle);
            }
            // Runs in both branches, so the model is released after a swap and also after a
            // rejected hash.
            model.MarkAsNoLongerNeeded();
        }

        public static void Quit()
        {
            Function.Call(Hash.SET_AUDIO_FLAG, 5);
            IsWorking = false;
            CustomPlayer.isWorking = false;
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            // The fade-out and the one-second wait hide the teleport back to the desk.
            Player.Character.Position = ReturnLocation;
            Script.Wait(1000);
            // The shift counts toward promotion even though it ended early.
            doPromotionLogic(TimesWorked, 46, 10);
            // Early quit pays $40 per in-game hour since the shift started. For example, starting
            // at 9 and quitting at 13 gives 40 * 4 = $160, and at 22 to 1 gives 40 * 3.
            int earn = 40 * ((Function.Call<int>(Hash.GET_CLOCK_HOURS) - hours + 24) % 24);
            Player.Money = Player.Money + earn;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + earn.ToString());
            // Compares the model, not the instance, so any Luxor the player last used is removed,
            // including the one Work spawned.
            if (Game.Player.LastVehicle.Model == VehicleHash.Luxor)
            {
                Script.Wait(100);
                Game.Player.LastVehicle.Delete();
            }
            Player.WantedLevel = 0;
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
                Function.Call(Hash.SET_AUDIO_FLAG, 0);
                // Collision is requested at the same X and Y as the landing point that onTick
                // marks and LandArea measures from.
                Function.Call(Hash.REQUEST_COLLISION_AT_COORD, 1191f, 3117f);
                IsWorking = true;
                CustomPlayer.isWorking = true;
                Game.FadeScreenOut(1000);
                Script.Wait(1000);
                // Both passengers spawn at ReturnLocation and are moved into the plane's rear
                // seats only after the one-second wait that follows the vehicle's creation.
                biz1 = World.CreatePed(PedHash.CarBuyerCutscene, ReturnLocation);
                biz2 = World.CreatePed(PedHash.FreemodeMale01, ReturnLocation);
                Vehicle v = World.CreateVehicle(VehicleHash.Luxor, new Vector3(-950f, -3171f, 13f), 58f);
                Script.Wait(1000);
                biz1.SetIntoVehicle(v, VehicleSeat.LeftRear);
                biz2.SetIntoVehicle(v, VehicleSeat.RightRear);
                Script.Wait(30);
                // Taken after spawning; Quit subtracts this hour from the clock to compute the
                // early-quit payout.
                hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);
                Script.Wait(30);
                Player.Character.SetIntoVehicle(v, VehicleSeat.Driver);
                Script.Wait(1000);
                Game.FadeScreenIn(2000);
            }
            else
            {
                // A second Work call during a shift removes both passengers and ends it through
                // Quit, which pays by hours.
                biz1.Delete();
                biz2.Delete();
                Quit();
            }
        }

        private static bool LandArea
        {
            get
            {
                // Landing needs all three conditions: within 10 units of the destination point,
                // not airborne, and the current vehicle stopped.
                if (World.GetDistance(Game.Player.Character.Position, new Vector3(1191f, 3117f, 40f)) <= 10f && (!Game.Player.Character.IsInAir) && Game.Player.Character.CurrentVehicle.IsStopped)
                {
                    return true;
                }
                return false;
            } 
        }

        // +10 every 46 days
        public static void doPromotionLogic(int timesworked, int amountTillPromoted, int addToNewWage)
        {
            // The count arrives by value and is incremented locally, then stored back through
            // TimesWorked, so callers pass TimesWorked. For example, TimesWorked 45 with a
            // threshold of 46 becomes 46, which raises wage from 280 to 290, resets the count to 0
            // and copies 290 to the player's Wage.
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
        
        private static void Land()
        {
            IsWorking = false;
            CustomPlayer.isWorking = false;
            // Freezing the plane holds it in place while both passengers get out and the screen
            // fades.
            Game.Player.Character.CurrentVehicle.FreezePosition = true;
            Script.Wait(1000);
            audio.Play_Complete();
            biz1.Task.LeaveVehicle();
            biz2.Task.LeaveVehicle();
            biz1.Task.UseMobilePhone();
            biz2.Task.UseMobilePhone();
            Script.Wait(2000);
            Game.FadeScreenOut(1000);
            Script.Wait(1000);
            Player.Character.Position = ReturnLocation;
            Script.Wait(1000);
            doPromotionLogic(TimesWorked, 46, 10);
            // Pays the player's Wage, not this class's wage field; the two agree after a
            // promotion, because doPromotionLogic copies wage into it.
            Player.Money = Player.Money + CustomPlayer.Wage;
            Game.FadeScreenIn(2000);
            Main.customPlayer.sendMessage("Today you have earned $" + CustomPlayer.Wage.ToString());
            Function.Call(Hash.SET_AUDIO_FLAG, 5);
            audio.Play_Cash_Pickup();
            biz1.Delete();
            biz2.Delete();
            if (Game.Player.LastVehicle.Model == VehicleHash.Luxor)
            {
                Script.Wait(100);
                Game.Player.LastVehicle.Delete();
            }
            var config = new Config();
            if (config.AutoSave)
            {
                JobsV.SaveData.SaveGame();
                Main.customPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }
        }

        public static void onTick()
        {
            if (IsWorking)
            {
                // Marks the same point LandArea measures from.
                World.DrawMarker(MarkerType.UpsideDownCone, new Vector3(1191f, 3117f, 40f), Vector3.Zero, Vector3.Zero, new Vector3(1f, 1f, 1f), Color.Green);
                Function.Call(Hash.SET_AUDIO_FLAG, 0);
                CustomPlayer.sendSubMessage("Fly to the " + Style.PURPLE + "destination.");
                // Death ends the shift with no pay, teleport or promotion; only the passengers are
                // removed.
                if (Player.IsDead)
                {
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Script.Wait(1000);
                    biz1.Delete();
                    biz2.Delete();
                }
                else if (!Player.Character.IsInVehicle())
                {
                    // Leaving the vehicle removes the passengers and then goes through Quit, which
                    // pays by hours and clears the flags again.
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    Script.Wait(1000);
                    biz1.Delete();
                    biz2.Delete();
                    Script.Wait(1000);
                    Quit();
                }
                else if (Player.Character.CurrentVehicle.EngineHealth < 800f)
                {
                    // Engine health below 800 ends the shift like death does: the passengers are
                    // removed, nothing is paid, and the player and plane stay where they are.
                    IsWorking = false;
                    CustomPlayer.isWorking = false;
                    biz1.Delete();
                    biz2.Delete();
                }
                // This is checked after the failure branches. It only reaches Land while the
                // shift still runs and the player is in a vehicle, because LandArea reads
                // CurrentVehicle.
                if (IsWorking && LandArea)
                {
                    Land();
                    Player.WantedLevel = 0;
                }
            }
        }
    }
}
