/*
 * Hosts the script entry point and a plain-text save file. Main, created by the ScriptHookVDotNet
 * runtime as a Script subclass, builds the shared CustomPlayer, applies the optional start money,
 * creates the save file if it is missing and places one map blip per job site. Each tick it hands
 * the player to Sequence, and each key release goes first to Sequence, then to SaveData. SaveData
 * keeps six fields, one per line in a fixed order, which SaveGame and CreateData write and
 * Populate reads back by line number.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading.Tasks; using GTA; using GTA.Native; using GTA.Math; using System.Windows.Forms; using System.IO; using JobsV.CustomPed; using JobsV.API; using System.Drawing;

namespace JobsV
{
    public class Main : Script
    {
        public static string Version = Style.GREEN + "[JobsV] " + Style.YELLOW + "Version: (Beta) 0.1.3";
        /// <summary>
        /// Static, so the job classes and SaveData reach the single player object through
        /// Main.customPlayer; it is null until this constructor runs.
        /// </summary>
        public static CustomPlayer customPlayer;
        Player player;
        int startAmount;
        bool isStartAm;

        List<Blip> blips = new List<Blip>();

        public Main()
        {
            Tick += onTick;
            KeyUp += onKeyUp;
            KeyDown += onKeyDown;
            player = Game.Player;
            // Must be set before SaveData.CreateData and the welcome message, since both use it.
            customPlayer = new CustomPlayer(player);
            Config config = new Config();
            startAmount = config.StartAmount;
            isStartAm = config.EnableStartAmount;
            if (config.EnableStartAmount)
            {
                // When enabled, the start amount replaces the player's money on every script load
                // rather than adding to it.
                player.Money = config.StartAmount;
            }
            // Writes the freshly built player's values only when no save file exists; an existing
            // file is left as it is.
            SaveData.CreateData();
            customPlayer.sendMessage("Welcome back! Press " + Style.YELLOW + config.LoadKey.ToString() + Style.NORMAL + " to load previous JobsV save. Press " + Style.YELLOW + config.SaveDataKey.ToString() + Style.NORMAL + " to save.");

            blips.Add(Job.CreateBlip(Locations.College.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.LifeInvader.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.Waiter.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.FireFighter.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.AirportSecurity.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.MusicPerformer.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.DrivingSchool.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.Pilot.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.Taxi.Location, BlipSprite.Store, BlipColor.Yellow));

            blips.Add(Job.CreateBlip(Locations.Helicopter.Location, BlipSprite.Store, BlipColor.Yellow));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removes each of the ten job blips added in the constructor.
            foreach (Blip b in blips)
            {
                b.Remove();
            }
        }

        void onTick(object sender, EventArgs e)
        {
            // The cached Player is reassigned on every tick, before the sequence runs.
            customPlayer.Player = player;
            Sequence.StartSequence(customPlayer);
        }

        void onKeyDown(object sender, KeyEventArgs e)
        {

        }

        void onKeyUp(object sender, KeyEventArgs e)
        {
            Sequence.StartSequenceKey(customPlayer, e);
            SaveData.onKey(e);
        }
    }

    public class SaveData
    {
        /// <summary>
        /// A relative path, so the file is resolved against the process working directory, inside
        /// its scripts folder.
        /// </summary>
        static string path = Path.Combine("scripts", "JobsV.savedata");

        private static CustomPlayer Player
        {
            get
            {
                return Main.customPlayer;
            }
        }

        public static void SaveGame()
        {
            // When the file exists it is overwritten (append false) with the six fields. This line
            // order must match the indexes Populate reads.
            if (HasSavedData)
            {
                using (StreamWriter sw = new StreamWriter(path, false))
                {
                    sw.WriteLine(Player.JobID);
                    sw.WriteLine(Player.HasTaxiLicense);
                    sw.WriteLine(Player.HasDegree);
                    sw.WriteLine(Player.JobTitle);
                    sw.WriteLine(Player.Wage);
                    sw.WriteLine(Player.HasJob);
                }
            }
            else
            {
                // Without a file, CreateData writes the current values, so the result matches a
                // normal save.
                Player.sendMessage(Style.RED + "JobsV.savedata does not exist!");
                Player.sendMessage(Style.YELLOW + "Creating default savegame data now please wait...");
                Script.Wait(10);
                CreateData();
                Script.Wait(500);
                Player.sendMessage(Style.GREEN + "Complete!");
            }
        }

        static private API.Audio audio = new API.Audio();
        /// <summary>
        /// Created once, when SaveData is first used, so the save and load keys are fixed from then
        /// on.
        /// </summary>
        static Config config = new Config();

        static string GetLine(int line)
        {
            if (HasSavedData)
            {
                using (StreamReader r = new StreamReader(path))
                {
                    // Lines are 1-based: GetLine(3) skips two lines and returns the third. Past
                    // the end of the file, ReadLine returns null. The file is reopened on every
                    // call.
                    for (int i = 1; i < line; i++)
                    {
                        r.ReadLine();
                    }
                    return r.ReadLine();
                }
            }
            else return "Error";
        }

        public static void CreateData()
        {
            if (!File.Exists(path))
            {
                using (StreamWriter sw = new StreamWriter(path, false))
                {
                    sw.WriteLine(Player.JobID);
                    sw.WriteLine(Player.HasTaxiLicense);
                    sw.WriteLine(Player.HasDegree);
                    sw.WriteLine(Player.JobTitle);
                    sw.WriteLine(Player.Wage);
                    sw.WriteLine(Player.HasJob);
                }
            }
        }

        public static bool HasSavedData
        {
            get
            {
                if (File.Exists(path))
                {
                    return true;
                }
                else return false;
            }
        }

        public static void onKey(KeyEventArgs e)
        {
            if (e.KeyCode == config.SaveDataKey)
            {
                SaveGame();
                // The confirmation message and sound follow SaveGame whichever of its two branches
                // ran.
                Player.sendMessage(Style.YELLOW + "JobsV Saved!");
                audio.Play_Save();
            }
            if (e.KeyCode == config.LoadKey)
            {
                if (HasSavedData)
                {
                    Populate();
                    Player.sendMessage(Style.YELLOW + "JobsV Loaded!");
                    audio.Play_Save();
                }
                else
                {
                    Player.sendMessage(Style.RED + "JobsV.savedata does not exist!");
                    Player.sendMessage(Style.YELLOW + "Creating default savegame data now please wait...");
                    Script.Wait(10);
                    CreateData();
                    Script.Wait(500);
                    Player.sendMessage(Style.GREEN + "Complete!");
                    audio.Play_Save();
                }
            }
        }

        public static void Populate()
        {
            if (HasSavedData)
            {
                // WriteLine stores bools as True or False, which bool.Parse accepts. A missing or
                // malformed line makes Parse throw. Each GetLine call reopens the file, so it is
                // read six times.
                Player.JobID = int.Parse(GetLine(1));
                Player.HasTaxiLicense = bool.Parse(GetLine(2));
                Player.HasDegree = bool.Parse(GetLine(3));
                Player.JobTitle = GetLine(4);
                Player.Wage = int.Parse(GetLine(5));
                Player.HasJob = bool.Parse(GetLine(6));
            }
        }

    }
}
