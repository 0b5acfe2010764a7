/*
 * Models one workplace: a marker in the world where the player can apply for a job with a wage,
 * title and ID, and later work it. Every tick, onTick draws the marker, forwards to the tick
 * handler of the player's current job type, and shows a prompt when the player is within 3 units.
 * onKey reacts to the configured interact key there by running Work for a job the player holds, or
 * InterViewPlayer otherwise. A successful interview copies this job's wage, title and ID into the
 * shared Main.customPlayer, which the other members read back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using GTA;
using GTA.Native;
using GTA.Math;

using JobsV.Locations;
using JobsV.CustomPed;

namespace JobsV.API
{
    public class Job
    {
        Audio audio;

        Player player;

        /// <summary>
        /// Backing field for IsWorking. The prompts in onTick read CustomPlayer.isWorking instead.
        /// </summary>
        bool isworking;

        Vector3 location;

        /// <summary>
        /// Captured from Main.customPlayer at construction. The CustomPlayer property reads
        /// Main.customPlayer again on every access instead of using this field.
        /// </summary>
        CustomPlayer customplayer;

        public int wage;

        public String title;

        /// <summary>
        /// Shifts worked since the last promotion. It is reset to 0 whenever a promotion is
        /// granted.
        /// </summary>
        int timesworked = 0;

        /// <summary>
        /// Shifts needed for one promotion.
        /// </summary>
        int amounttillpromoted = 46;

        public int JobId;

        /// <summary>
        /// Where the player is placed after an interview or a generic shift.
        /// </summary>
        Vector3 returnlocation;

        bool requiredegree;

        /// <summary>
        /// Result of the most recent interview: true after a hire, false after a rejection.
        /// </summary>
        bool gotjob;

        /// <summary>
        /// Wage raise per promotion.
        /// </summary>
        int addtowage = 10;

        bool requirelicense;

        /// <summary>
        /// Each Job has its own Config. Every Config getter rereads the file when accessed, so
        /// AutoSave and InteractKey pick up edits to the file.
        /// </summary>
        public Config config;

        /// <summary>
        /// requireTaxi sets the taxi-license requirement. Wherever both requirements are consulted,
        /// the degree requirement is checked first.
        /// </summary>
        public Job(Player player, Vector3 jobLocation, int wage, String jobTitle, int jobID, Vector3 returnLocation, bool requiresDegree = false, bool requireTaxi = false)
        {
            this.player = player;

            location = jobLocation;

            this.wage = wage;

            title = jobTitle;

            JobId = jobID;

            requiredegree = requiresDegree;

            returnlocation = returnLocation;

            customplayer = Main.customPlayer;

            requirelicense = requireTaxi;

            config = new Config();

            audio = new Audio();
        }

        public bool RequiresLicense
        {
            get
            {
                if (requirelicense)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public CustomPlayer CustomPlayer
        {
            get
            {
                return Main.customPlayer;
            }
        }

        public Player Player
        {
            get
            {
                return Game.Player;
            }
        }
        /// <summary>
        /// Compares against the shared player's current JobID. It becomes true as soon as an
        /// interview here succeeds, and false once the player takes another job.
        /// </summary>
        public Boolean PlayerHasThisJob
        {
            get
            {
                if (Main.customPlayer.JobID == JobID)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean IsWorking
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

        public Boolean GotJob
        {
            get
            {
                return gotjob;
            }
            set
            {
                gotjob = value;
            }
        }

        public bool RequiresDegree
        {
            get
            {
                return requiredegree;
            }
        }

        /// <summary>
        /// Uses an inclusive 3-unit radius around Location. Both the prompt in onTick and the key
        /// handling in onKey depend on it.
        /// </summary>
        public bool IsAtJobLocation
        {
            get
            {
                if (World.GetDistance(Game.Player.Character.Position, Location) <= 3)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Vector3 Location
        {
            get
            {
                return location;
            }
        }

        public int Wage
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

        public String Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public int JobID
        {
            get
            {
                return JobId;
            }
        }

        public Vector3 ReturnLocation
        {
            get
            {
                return returnlocation;
            }
        }

        /// <summary>
        /// Green marks the job the player holds and yellow marks any other. The cone is 1 unit in
        /// each dimension, with no direction or rotation.
        /// </summary>
        public void Draw()
        {
            if (Main.customPlayer.JobID == JobID)
            {
                World.DrawMarker(MarkerType.UpsideDownCone, Location, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), Color.Green);
            }
            else
            {
                World.DrawMarker(MarkerType.UpsideDownCone, Location, Vector3.Zero, Vector3.Zero, new Vector3(1, 1, 1), Color.Yellow);
            }
        }

        public int TimesWorked
        {
            get
            {
                return timesworked;
            }
        }

        /// <summary>
        /// Rolls 0, 1 or 2 with equal chance. Rolls 0 and 1 hire the player and 2 rejects, so about
        /// two in three interviews succeed. Every outcome fades out, advances the clock 3 hours and
        /// moves the player to ReturnLocation before fading back in.
        /// </summary>
        public void InterViewPlayer()
        {
            Random random = new Random();

            int roll = random.Next(0, 3);

            if (roll == 0)
            {
                GotJob = true;

                Game.FadeScreenOut(1000);

                Script.Wait(1000);

                Function.Call(Hash.ADD_TO_CLOCK_TIME, 3, 0, 0);

                // The player is moved while the screen is faded out, between the two 1-second
                // waits, so the teleport is hidden.
                player.Character.Position = ReturnLocation;

                Script.Wait(1000);

                Game.FadeScreenIn(2000);

                // Overwrites any previous job on the shared player. From here on, PlayerHasThisJob
                // is true for this job.
                CustomPlayer.HasJob = true;

                CustomPlayer.Wage = Wage;

                CustomPlayer.JobTitle = Title;

                CustomPlayer.JobID = JobID;

                CustomPlayer.sendMessage("Congratulations, you got the job!");

                audio.Play_Complete();

                // On this branch the two sounds are spaced 500 ms apart. On the roll-1 branch they
                // play back to back, each after only its own 100 ms wait.
                Script.Wait(500);

                audio.Play_Thank_You();

                CustomPlayer.SendClanMessage("Great to have you on board, come back when you are ready to get started!", 9, "Work", "Boss", "CHAR_DEFAULT");
                // AutoSave rereads the config file and defaults to true when the file is missing,
                // so a hire then saves immediately.
                if (config.AutoSave)
                {
                    SaveData.SaveGame();
                    CustomPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                    audio.Play_Save();
                }
            }
            else
            {
                if (roll == 1)
                {
                    GotJob = true;

                    Game.FadeScreenOut(1000);

                    Script.Wait(1000);

                    Function.Call(Hash.ADD_TO_CLOCK_TIME, 3, 0, 0);

                    player.Character.Position = ReturnLocation;

                    Script.Wait(1000);

                    Game.FadeScreenIn(2000);

                    CustomPlayer.HasJob = true;

                    CustomPlayer.Wage = Wage;

                    CustomPlayer.JobTitle = Title;

                    CustomPlayer.JobID = JobID;

                    GotJob = true;

                    CustomPlayer.sendMessage("Congratulations, you got the job!");

                    audio.Play_Complete();

                    audio.Play_Thank_You();

                    CustomPlayer.SendClanMessage("Great to have you on board, come back when you are ready to get started!", 9, "Work", "Boss", "CHAR_DEFAULT");
                    if (config.AutoSave)
                    {
                        SaveData.SaveGame();
                        CustomPlayer.sendMessage(Style.YELLOW + "JobsV Saved!");
                        audio.Play_Save();
                    }
                }
                else
                {
                    // A rejection leaves the shared player's job fields untouched, so any previous
                    // job is kept.
                    GotJob = false;

                    Game.FadeScreenOut(1000);

                    Script.Wait(1000);

                    Function.Call(Hash.ADD_TO_CLOCK_TIME, 3, 0, 0);

                    player.Character.Position = ReturnLocation;

                    Script.Wait(1000);

                    Game.FadeScreenIn(2000);

                    CustomPlayer.sendMessage("I am sorry, you did not get the job!");

                    audio.Play_Speech_Mad(1);
                }
            }

        }
        /// <summary>
        /// Called every frame. It draws the marker first, then hands off to the player's job type,
        /// and only then shows any prompt for this location.
        /// </summary>
        public void onTick()
        {
            Draw();

            // Dispatch uses the player's JobID, not this instance's, so the tick runs for
            // whichever job type the player holds.
            if (CustomPlayer.JobID == JobsV.Locations.FireFighter.JobId)
                FireFighter.onTick();

            else if (CustomPlayer.JobID == JobsV.Locations.Pilot.JobId)
                Pilot.onTick();

            else if (CustomPlayer.JobID == JobsV.Locations.Taxi.JobId)
                Taxi.onTick();
            
            else if (CustomPlayer.JobID == JobsV.Locations.Helicopter.JobId)
                Helicopter.onTick();

            if (IsAtJobLocation)
            {
                if(PlayerHasThisJob)
                {
                    // Reads the shared player's working flag, not this Job's IsWorking.
                    if (CustomPlayer.isWorking)
                    {
                        CustomPlayer.sendSubMessage("Press " + Style.YELLOW + config.InteractKey + Style.NORMAL + " to quit working!");
                    }
                    else
                    {
                        CustomPlayer.sendSubMessage("Welcome back, press " + Style.YELLOW + config.InteractKey + Style.NORMAL + " to work!");
                    }
                }
                else
                {
                    // The degree requirement is checked first. When it is set, the license
                    // requirement is not consulted at all, which matches onKey.
                    if (RequiresDegree)
                    {
                        if (CustomPlayer.HasDegree)
                        {
                            CustomPlayer.sendSubMessage("Welcome, press " + Style.YELLOW + config.InteractKey + Style.NORMAL + " to apply!");

                        }
                        else
                        {
                            CustomPlayer.sendSubMessage("Im sorry, this job " + Style.RED + "requires " + Style.NORMAL + "you to have a college degree!");
                        }
                    }
                    else
                    {
                        if (RequiresLicense)
                        {
                            if (CustomPlayer.HasTaxiLicense)
                            {
                                CustomPlayer.sendSubMessage("Welcome, press " + Style.YELLOW + config.InteractKey + Style.NORMAL + " to apply!");
                            }
                            else
                            {
                                CustomPlayer.sendSubMessage("Im sorry, this job " + Style.RED + "requires " + Style.NORMAL + "you to have a taxi license!");
                            }
                        }
                        else
                        {
                            CustomPlayer.sendSubMessage("Welcome, press " + Style.YELLOW + config.InteractKey + Style.NORMAL + " to apply!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors onTick's prompt branches, and acts only on the interact key pressed within 3
        /// units of Location. The job holder works. Other players are interviewed if they meet the
        /// requirement shown in the prompt, or otherwise get a message naming what they lack.
        /// </summary>
        public void onKey(KeyEventArgs e)
        {
            if (IsAtJobLocation)
            {
                if (e.KeyCode == config.InteractKey)
                {
                    if (PlayerHasThisJob)
                    {
                        Work();
                    }
                    else
                    {
                        if (RequiresDegree)
                        {
                            if (CustomPlayer.HasDegree)
                            {
                                InterViewPlayer();
                            }
                            else
                            {
                                   CustomPlayer.sendMessage("I am sorry but this job requires a college degree!");
                            }
                        }
                        else
                        {
                            if (RequiresLicense)
                            {
                                if (CustomPlayer.HasTaxiLicense)
                                {
                                    InterViewPlayer();
                                }
                                else
                                {
                                    CustomPlayer.sendMessage("I am sorry but this job requires a taxi license!");
                                }
                            }
                            else
                            {
                                InterViewPlayer();
                            }
                        }                        
                    }
                }
            }
        }

        public int AddToWage
        {
            get
            {
                return addtowage;
            }
            set
            {
                addtowage = value;
            }
        }
        public int AmountTillPromoted
        {
            get
            {
                return amounttillpromoted;
            }
            set
            {
                amounttillpromoted = value;
            }
        }

        /// <summary>
        /// Takes the current count as a parameter, increments it and stores it back into the field.
        /// Reaching the threshold adds the raise to this Job's wage, resets the count to 0 and
        /// copies the new wage to the shared player. Example with the defaults: wage 100, threshold
        /// 46 and raise 10, so the 46th call sets the wage to 110 and the count back to 0.
        /// </summary>
        public void doPromotionLogic(int timesworked, int amountTillPromoted, int addToNewWage)
        {
            timesworked++;
            this.timesworked = timesworked;
            if (timesworked >= amountTillPromoted)
            {
                this.wage = this.wage + addToNewWage;
                timesworked = 0;
                this.timesworked = 0;
                Main.customPlayer.sendMessage("You have earned a promotion! You now make: $" + wage + " daily!");
                // The wage must be copied to the shared player because Work pays
                // CustomPlayer.Wage, not this Job's wage.
                Main.customPlayer.Wage = this.wage;
            }
        }

        /// <summary>
        /// A short-range blip shows on the radar only when the player is near it.
        /// </summary>
        public static Blip CreateBlip(Vector3 location, BlipSprite sprite, BlipColor color)
        {
            Blip b = World.CreateBlip(location);
            b.Sprite = sprite;
            b.Color = color;
            b.IsShortRange = true;

            return b;

        }

        /// <summary>
        /// Four job IDs get their own Work implementation. Every other job runs the generic shift
        /// below, which fades out, advances the clock 7 hours, returns the player, pays one wage
        /// and counts the shift toward promotion.
        /// </summary>
        public void Work()
        {
            if (JobId == FireFighter.JobId)
                FireFighter.Work();
            else if (JobId == Pilot.JobId)
                Pilot.Work();
            else if (JobId == Taxi.JobId)
                Taxi.Work();
            else if (JobId == Helicopter.JobId)
                Helicopter.Work();
            else
            {
                Game.FadeScreenOut(1000);

                Script.Wait(1000);

                Function.Call(Hash.ADD_TO_CLOCK_TIME, 7, 0, 0);

                Player.Character.Position = ReturnLocation;

                Script.Wait(1000);

                // Promotion runs before payment, so on the promoting shift the player is already
                // paid the raised wage that doPromotionLogic wrote to CustomPlayer.Wage.
                doPromotionLogic(this.TimesWorked, AmountTillPromoted, AddToWage);

                Player.Money += CustomPlayer.Wage;

                Game.FadeScreenIn(2000);

                Main.customPlayer.sendMessage("Today you have earned " + Style.GREEN + "$" + CustomPlayer.Wage);

                // Short pause after the on-screen message before the cash sound, which then waits
                // a further 100 ms.
                Script.Wait(110);

                audio.Play_Cash_Pickup();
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
