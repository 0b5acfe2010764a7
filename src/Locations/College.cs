/*
 * Places the college spot and tests whether a ped stands within 3 units of it. It also runs the
 * degree purchase on the shared player: the degree flag is set, the screen fades while the clock
 * jumps 7 hours and the ped is moved, then 8000 is taken and, with auto-save on, the game is
 * saved.
 */
using GTA;
using GTA.Native;
using GTA.Math;
using System.Windows.Forms;
using System.Drawing;
using JobsV.CustomPed;
using JobsV.API;
using System.Runtime.Remoting;


namespace JobsV.Locations
{
	public class College
	{
        static Audio audio = new Audio();

        public static Vector3 Location
        {
            get
            {     
                return new Vector3(-1636, 181, 63);
            }
        }
        public static bool IsAtLocation(Ped player)
        {
            // The distance check is inclusive, so a ped exactly 3 units away counts as at the
            // college.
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
            // The marker is yellow while the degree can still be bought and red once the shared
            // player holds it.
            if (!Main.customPlayer.HasDegree)
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1.0f, 1.0f, 1.0f), Color.Yellow);
            else
                World.DrawMarker(MarkerType.VerticalCylinder, Location, Vector3.Zero, Vector3.Zero, new Vector3(1.0f, 1.0f, 1.0f), Color.Red);
        }

        private static void sendMessage(string message)
        {
            GTA.UI.Notify(Style.GREEN + "[JobsV] " + Style.NORMAL + message);
        }

        public static void BuyCollege(Player player)
        {
            Main.customPlayer.HasDegree = true;
            GTA.Game.FadeScreenOut(1000);
            GTA.Script.Wait(1000);
            // Advances the in-game clock by 7 hours while the screen is faded, so the course
            // appears to take a day's time.
            Function.Call(Hash.ADD_TO_CLOCK_TIME, 7, 0, 0);
            player.Character.Position = new Vector3(-1628, 184, 60);
            GTA.Script.Wait(1000);
            GTA.Game.FadeScreenIn(2000);
            sendMessage(Style.YELLOW + "Congratulations" + Style.NORMAL + ", you have earned your degree!");
            // Funds are not checked here; CustomPlayer.onKey only calls this when Money is at
            // least 8000.
            player.Money = player.Money - 8000;
            Main.customPlayer.SendClanMessage("Now that you have your degree, apply to college entry jobs!", 9, "Your Degree", "ULSA", "CHAR_DEFAULT");

            Config conf = new Config ();
            // Config is read at purchase time, so the AutoSave setting in force at that moment
            // decides whether the degree is saved at once.
            if(conf.AutoSave)
            {
                SaveData.SaveGame();
                Main.customPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }

        }

        /// <summary>
        /// Text form of the degree state, "Yes" or "No", read from the shared player.
        /// </summary>
        public static string Degree
        {
            get
            {
                if (Main.customPlayer.HasDegree)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }
	}
}
