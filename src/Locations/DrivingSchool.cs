/*
 * Runs the taxi license driving test through static state shared by every call: the test flag, the
 * start hour, the spawned instructor and an off-road counter. onKey, pressed at the school with at
 * least 1000, calls BuyLicenseTest, which spawns the taxi and instructor, seats the player,
 * records the start hour, charges 1000 and sets IsWorking. While that flag is set, onTick checks
 * the drive each tick and either calls Fail or, two clock hours on, grants HasTaxiLicense on the
 * shared player. Fail clears the flags, returns the player and deletes the vehicle and instructor.
 */
using System;
using GTA.Math;
using GTA;
using GTA.Native;
using System.Drawing;
using JobsV.API;
using System.Windows.Forms;
using JobsV.CustomPed;
using System.Runtime.Remoting;

namespace JobsV.Locations
{
	public class DrivingSchool
	{
		/// <summary>
		/// Result of the last test: set true on passing, cleared by Fail or by death during the
		/// test.
		/// </summary>
		static bool passed = false;
		public static bool Passed
		{
			set{
				passed = value;
			}
			get
			{
				return passed;
			}
		}

		/// <summary>
		/// True from the end of BuyLicenseTest until the test passes or fails; onTick uses it to
		/// choose between checking the drive and showing the purchase prompt.
		/// </summary>
		static bool isWorking = false;
		public static bool IsWorking
		{
			set
			{
				isWorking = value;
			}
			get
			{
				return isWorking;
			}
		}

		static Audio audio = new Audio ();
        public static Vector3 Location
        {
            get
            {
                return new Vector3(-1603.611f, 205.9608f, 60);
            }
        }

        /// <summary>
        /// The instructor is kept here between calls so the pass and fail paths can delete the ped
        /// that BuyLicenseTest spawned.
        /// </summary>
        static Vehicle taxi = null;
        static Ped instructor = null;
        /// <summary>
        /// Clock hour the test started; the initializer reads it once on first use of the class,
        /// and BuyLicenseTest overwrites it, so the two-hour check counts from the purchase.
        /// </summary>
        public static int hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);

        /// <summary>
        /// Inclusive distance check, so a ped exactly 3 units from Location counts as at the
        /// school.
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
            // Yellow while the license can be bought, red once the shared player holds it.
            if (!Main.customPlayer.HasTaxiLicense)
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1.0f, 1.0f, 1.0f), Color.Yellow);
            else
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1.0f, 1.0f, 1.0f), Color.Red);
        }

        /// <summary>
        /// Text form of the license state, "Taxi" or "None".
        /// </summary>
        public static string TaxiLicenseRet
        {
            get
            {
                if (Main.customPlayer.HasTaxiLicense)
                {
                    return "Taxi";
                }
                else
                {
                    return "None";
                }
            }
        }

        private static void sendMessage(string message)
        {
            GTA.UI.Notify(Style.GREEN + "[JobsV] " + Style.NORMAL + message);
        }

        public static Vector3 ReturnLocation
        {
            get
            {
                return new Vector3(-1606, 198, 59);
            }
        }

		//Buy license method
		public static void BuyLicenseTest(Player player)
		{
            GTA.Game.FadeScreenOut(1000);
            GTA.Script.Wait(1000);
            // The taxi spawns near the school facing heading 180; the instructor is created at
            // ReturnLocation and then moved into its passenger seat.
            taxi = World.CreateVehicle(VehicleHash.Taxi, new Vector3(-1609, 170, 59), 180f);
            instructor = World.CreatePed(new Model(2120901815), ReturnLocation);
            instructor.SetIntoVehicle(taxi, VehicleSeat.Passenger);
            Script.Wait(100);
            // The start hour is read here, after the vehicles are set up, so onTick's pass check
            // counts two hours from the purchase.
            hours = Function.Call<int>(Hash.GET_CLOCK_HOURS);
            Script.Wait(30);
            Game.Player.Character.SetIntoVehicle(taxi, VehicleSeat.Driver);
            Script.Wait(1000);
            GTA.Game.FadeScreenIn(2000);
            sendMessage("Drive around for a 2 in-game hours and " + Style.RED + "don't " + Style.NORMAL + "crash or else you won't pass!");
            taxi.TaxiLightOn = false;
            // The fee is taken without a check here; onKey only calls this when Money is at least
            // 1000.
            Game.Player.Money = Game.Player.Money - 1000;
            // Set only after the player is seated, because onTick fails the test at once whenever
            // the player is not in a vehicle.
            IsWorking = true;
            Function.Call((Hash)0x3B988190C0AA6C0B, taxi, false);
            
            Script.Wait(1500);
            audio.Play_Custom(Game.Player.Character, "GENERIC_HI", Audio.FORCE);
            Script.Wait(1200);
            audio.Play_Custom(instructor, "GENERIC_HOWS_IT_GOING", Audio.FORCE);

        }

        static int warning = 0;

        /// <summary>
        /// Colours the off-road count by band: under 200 green, 200 to 399 normal, 400 to 599
        /// yellow, 600 and up red, so 450 shows as a yellow 450; a negative count falls through to
        /// plain text.
        /// </summary>
        private static string WarningLevel()
        {
            if(warning >= 0 && warning < 200)
            {
                return Style.GREEN + warning;
            }
            else if(warning >= 200 && warning < 400)
            {
                return Style.NORMAL + warning;
            }
            else if(warning >= 400 && warning < 600)
            {
                return Style.YELLOW + warning;
            }
            else if(warning >= 600)
            {
                return Style.RED + warning;
            }
            return warning.ToString();
        }

        /// <summary>
        /// HUD
        /// </summary>
        public static void HUD()
        {
            float boxX = 0.04f;
            float boxY = 0.35f;
            float titleY = 0.25f;
            float boxWidth = 0.2f;
            float boxHeight = 0.15f;
            float titleHeight = 0.05f;
            // DRAW_RECT takes the centre, width and height as screen fractions plus an RGBA
            // colour; alpha 100 makes the white box and red title strip translucent.
            Function.Call(Hash.DRAW_RECT, boxX, boxY, boxWidth, boxHeight, 255, 255, 255, 100);
            Function.Call(Hash.DRAW_RECT, boxX, titleY, boxWidth, titleHeight, 234, 67, 53, 100);
            new CustomDraw("[JobsV] Instructor Review", 100, 170, Color.Black, GTA.Font.ChaletLondon, 0.3f);
            // Shows the coloured off-road count against the 1000 limit that onTick enforces.
            new CustomDraw("Offroad Warning: " + WarningLevel() + Style.NORMAL + " /1000", 100, 210, Color.Black, GTA.Font.ChaletLondon, 0.3f);
            new CustomDraw("Current Hour: " + Function.Call<int>(Hash.GET_CLOCK_HOURS).ToString(), 100, 235, Color.Black, GTA.Font.ChaletLondon, 0.3f);
            new CustomDraw("Vehicle Condition: " + Style.GREEN + "OK", 100, 260, Color.Black, GTA.Font.ChaletLondon, 0.3f);

            

        }

        /// <summary>
        /// Hour driving
        /// </summary>
        public static void onTick()
        {

            //if working
            Ped player = Game.Player.Character;
            Config conf = new Config();
            if (IsWorking)
            {
                if (Game.Player.Character.IsInVehicle())
                {
                    CustomPlayer.sendSubMessage("Drive around for 2 in-game hours and " + Style.RED + "don't" + Style.NORMAL + " crash!");//instructions

                    // A speed from 30 up to 38 only warns and makes the instructor react; at 38 or
                    // more the warning still shows, and the fail branch below runs in the same
                    // tick.
                    if (Game.Player.Character.CurrentVehicle.Speed >= 30 ) //warning
                    {
                        Main.customPlayer.sendSubMessage(Style.YELLOW + "WARNING: " + Style.RED + "You are going too fast! SLOW DOWN");
                        Function.Call(Hash._PLAY_AMBIENT_SPEECH1, instructor.Handle, "GENERIC_FRIGHTENED_MED", Audio.FORCE);
                    }

                    if (Game.Player.Character.CurrentVehicle.Speed >= 38) //fail state
                    {
                        instructor.Task.ReactAndFlee(Game.Player.Character);
                        Script.Wait(1050);
                        Game.Player.Character.CurrentVehicle.FreezePosition = true;
                        Script.Wait(2800);
                        Fail("you went to fast!");
                    }
                    else if (!Function.Call<bool>(Hash.IS_POINT_ON_ROAD, player.Position.X, player.Position.Y, player.Position.Z, player)) //warning
                    {
                        // The checks from here on form one else-if chain, so each tick handles at
                        // most one of off-road, damage, wanted or death, and the off-road count
                        // only grows while speed is under 38.
                        Main.customPlayer.sendSubMessage(Style.YELLOW + "WARNING: " + Style.RED + "Get back on the road!");
                        warning = warning + 1;
                        // One is added per off-road tick and on-road ticks never lower it, so the
                        // test fails on the 1001st such tick.
                        if (warning > 1000)
                        {
                            Fail("you went off road too long!");
                            warning = 0;
                        }
                    }
                    else if (Game.Player.Character.CurrentVehicle.Health < 900) //fail state
                    {
                        // Vehicle health below 900 counts as a crash.
                        Function.Call(Hash._PLAY_AMBIENT_SPEECH1, instructor.Handle, "GENERIC_CURSE_HIGH", Audio.FORCE);
                        Script.Wait(2000);
                        Fail("you crashed!");//autofail
                    }
                    else if (Game.Player.WantedLevel >= 1)
                    {
                        Fail("you are wanted!");
                    }
                    else if (Game.Player.IsDead)
                    {
                        // Death ends the test here without Fail's fade and teleport; clearing the
                        // flag also keeps the pass check below from running.
                        IsWorking = false;
                        passed = false;
                        sendMessage("You have " + Style.RED + "failed" + Style.NORMAL + " the Taxi Driving License Course!");
                        Script.Wait(1000);
                        Game.Player.LastVehicle.Delete();
                    }

                    // The test passes when the clock reaches the start hour plus 2, wrapping at
                    // midnight, unless a branch above has just ended it; a start at 23 finishes
                    // when the clock reads 1.
                    if (IsWorking && (hours + 2) % 24 == Function.Call<int>(Hash.GET_CLOCK_HOURS)) //if player is pase two hours
                    {

                        //end working and teleport player back
                        IsWorking = false;
                        GTA.Game.FadeScreenOut(1000);
                        GTA.Script.Wait(1000);
                        Game.Player.Character.Position = ReturnLocation;
                        GTA.Script.Wait(1000);
                        GTA.Game.FadeScreenIn(2000);
                        Main.customPlayer.sendMessage(Style.YELLOW + "Congratulations" + Style.NORMAL + ", you passed! You have earned your Taxi License!");
                        // The license is stored on the shared player, which CustomPlayer's prompts
                        // and Draw read to treat the license as owned.
                        Passed = true;
                        Main.customPlayer.HasTaxiLicense = true;
                        GTA.Script.Wait(1000);
                        Game.Player.LastVehicle.Delete();
                        instructor.Delete();
                        audio.Play_Complete();
                        audio.Play_Thank_You();

                        //Save if enabled
                        if (conf.AutoSave)
                        {
                            // With AutoSave enabled in Config, the new license is saved at once.
                            SaveData.SaveGame();
                            Main.customPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                            audio.Play_Save();
                        }

                    }
                }
                else
                {
                    // Any tick where the player is outside a vehicle ends the test.
                    Fail("you went to left the vehicle!");
                }
            }
            else
            {
                // Outside a test, standing at the school shows a prompt that matches what onKey
                // will do on the interact key.
                if (CustomPlayer.isAtDrivingSchool)
                {
                    if (CustomPlayer.HasTaxiLicense)
                    {

                        CustomPlayer.sendSubMessage(Style.RED + "You already have your Taxi License!");

                    }
                    else
                    {
                        // 1000 is the same amount BuyLicenseTest deducts.
                        if (Game.Player.Money >= 1000)
                            CustomPlayer.sendSubMessage("Press " + Style.YELLOW + conf.InteractKey + Style.NORMAL + " to Purchase Driving Course");
                        else
                            CustomPlayer.sendSubMessage("You cannot afford the cost of of this course! You need: " + Style.RED + "$1000" + Style.NORMAL + " for this course.");
                    }
                }

            }

        }

        /// <summary>
        /// Because this property has the same name as its type, calls such as
        /// CustomPlayer.sendSubMessage in this class bind to the shared instance from Main.
        /// </summary>
        public static CustomPlayer CustomPlayer
        {
            get
            {
                return Main.customPlayer;
            }
        }

        ///<summary>
        ///Fail method
        ///</summary>
		public static void Fail(String reason)
		{
            
            // The flags are cleared first so onTick stops running the drive checks and skips the
            // pass check for this tick.
            isWorking = false;
			passed = false;
			Script.Wait (5);
            GTA.Game.FadeScreenOut(1000);
            GTA.Script.Wait(1000);
            GTA.Script.Wait(100);
            Game.Player.Character.Position = ReturnLocation;
            GTA.Script.Wait(1000);
            GTA.Game.FadeScreenIn(2000);
            sendMessage("You have " + Style.RED + "failed" + Style.NORMAL + " the Taxi Driving Course because " + reason); //fail message
            Script.Wait(1000);
            Game.Player.LastVehicle.Delete();
            Script.Wait(30);
            instructor.Delete();
            // Resets the off-road count so the next test starts from zero.
            warning = 0;
            audio.Play_Speech_Mad(0);
		}

        
          
        /// <summary>
        /// Starts a test only when the Config interact key is pressed at the school, the shared
        /// player has no license yet and holds at least 1000.
        /// </summary>
        public static void onKey(KeyEventArgs e)
        {
            Config conf = new Config();
            if (e.KeyCode == conf.InteractKey)
            {
                
                if (CustomPlayer.isAtDrivingSchool)
                {
                    if (CustomPlayer.HasTaxiLicense)
                    {
                        sendMessage("You already have your Taxi License!");
                    }
                    else
                    {
                        if (Game.Player.Money >= 1000)
                            BuyLicenseTest(Game.Player);
                        else
                            sendMessage("You cannot afford the cost of of this course! You need: " + Style.RED + "$1000" + Style.NORMAL + " for this course.");
                    }
                }
            }
        }


	}

}
