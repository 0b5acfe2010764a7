/*
 * Builds the mod's on-screen panel and routes the player's per-frame updates and key presses.
 * StartSequence draws the version text when the config enables the HUD. While the shared static
 * show flag is set, it also draws a translucent panel with degree, job, wage, license and toggle
 * key, plus the driving school HUD during work. It then updates the player and draws the college
 * and driving school activities. StartSequenceKey passes each key to the player and flips show
 * when the configured HUD key is pressed.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using JobsV.CustomPed;
using System;
using System.Drawing;
using System.Windows.Forms;
using JobsV.Locations;

namespace JobsV
{
    public class Sequence
    {
        /// <summary>
        /// Holds the prop most recently created by SpawnProp; each new spawn overwrites the
        /// reference.
        /// </summary>
        private static Prop backpack;

        /// <summary>
        /// Shared by StartSequence and StartSequenceKey; the panel starts visible.
        /// </summary>
        private static bool show = true;

        private static Vector3 BACKPACK_POSITION = new Vector3(-809f, 190f, 68f);

        /// <summary>
        /// Main sequence
        /// </summary>
        /// <param name="customPlayer"></param>
        public static void StartSequence(CustomPlayer customPlayer)
        {
            // A new Config is built on each call, and DisplayHUD and HUDKey are read from it.
            Config config = new Config();

            #region Drawing (DirectX)
            if (config.DisplayHUD)
            {
                // DRAW_RECT takes centre coordinates and sizes as screen fractions, so with POS_X
                // 0.04 and WIDTH 0.2 the panel spans -0.06 to 0.14 and runs off the left edge.
                float POS_X = 0.04f;
                float POS_Y = 0.05f;
                float POS_Y2 = 0.01f;
                const float WIDTH = 0.2f;
                float HEIGHT = 0.3f;
                float HEIGHT2 = 0.05f;
                #region JobsV start screen
                // This is drawn outside the show check, so the version stays visible when the
                // panel is toggled off.
                new CustomDraw(Main.Version, 6, 705, System.Drawing.Color.White, GTA.Font.ChaletComprimeCologne, 0.300f);
                
                if (show)
                {
                    // Vertical trace: centre 0.05 and height 0.3 cover -0.10 to 0.20. The last
                    // four values are RGBA, and alpha 100 of 255 makes the panel translucent.
                    Function.Call(Hash.DRAW_RECT, POS_X, POS_Y, WIDTH, HEIGHT, 255, 255, 255, 100);

                    // Header bar: centre 0.01 and height 0.05 cover -0.015 to 0.035, over the top
                    // of the panel.
                    Function.Call(Hash.DRAW_RECT, POS_X, POS_Y2, WIDTH, HEIGHT2, 0, 153, 51, 100);

                    new CustomDraw("[JobsV]", 20, 5, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.300f);

                    // Each row pairs a label at x 60 with a larger asterisk at x 100 on the same
                    // y, with rows about 23 to 25 apart.
                    new CustomDraw("Degree: " + College.Degree, 60, 30, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.300f);

                    new CustomDraw("*", 100, 30, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.500f);

                    new CustomDraw("Job: " + Main.customPlayer.JobTitle, 60, 53, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.300f);

                    new CustomDraw("*", 100, 53, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.500f);

                    new CustomDraw("Daily Salary: $" + Main.customPlayer.Wage.ToString(), 60, 77, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.300f);

                    new CustomDraw("*", 100, 77, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.500f);


                    new CustomDraw("Special License: " + DrivingSchool.TaxiLicenseRet, 60, 100, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.300f);

                    new CustomDraw("*", 100, 100, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.500f);

                    new CustomDraw("Toggle Key: " + config.HUDKey, 60, 125, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.300f);

                    new CustomDraw("*", 100, 125, System.Drawing.Color.Black, GTA.Font.ChaletLondon, 0.500f);




                    
                    // The driving school HUD appears only while that job is active and the panel
                    // is shown.
                    if (DrivingSchool.IsWorking)
                    {
                        DrivingSchool.HUD();
                    }
                }
                #endregion
            }
            #endregion

            // The player update runs whether or not the HUD is enabled.
            customPlayer.onTick();

            #region JobsV Activites

            College.Draw();
            DrivingSchool.Draw();

            #endregion
        }

        public static void StartSequenceKey(CustomPlayer customPlayer, KeyEventArgs e)
        {
            // The player sees every key before the HUD toggle check.
            customPlayer.onKey(e);
            Config config = new Config();
            if (e.KeyCode == config.HUDKey)
            {
                if (show)
                {
                    show = false;
                }
                else
                {
                    show = true;
                }
            }
        }

        /// <summary>
        /// Creates short-range blips at the job locations
        /// </summary>
        [Obsolete("Use Job.CreateBlip")]
        public static void StartBlipTask()
        {
            // Each call creates four new blips that are not stored, and all of them get the same
            // sprite and colour.
            Blip college = World.CreateBlip(JobsV.Locations.College.Location);
            Blip lifeInvader = World.CreateBlip(JobsV.Locations.LifeInvader.Location);
            Blip fireFighter = World.CreateBlip(JobsV.Locations.FireFighter.Location);
            Blip waiter = World.CreateBlip(JobsV.Locations.Waiter.Location);
            college.Sprite = (BlipSprite)374;
            college.Color = (BlipColor)66;
            college.IsShortRange = true;
            lifeInvader.Sprite = (BlipSprite)374;
            lifeInvader.Color = (BlipColor)66;
            lifeInvader.IsShortRange = true;
            fireFighter.Sprite = (BlipSprite)374;
            fireFighter.Color = (BlipColor)66;
            fireFighter.IsShortRange = true;
            waiter.Sprite = (BlipSprite)374;
            waiter.Color = (BlipColor)66;
            waiter.IsShortRange = true;
        }

        private static void SpawnProp(string prop, Vector3 position)
        {
            Model model = new Model(prop);
            // This waits up to 250 ms for the request. The loop below then polls every 50 ms, with
            // no limit, until the model is loaded.
            model.Request(250);

            // If the model is missing or invalid, no prop is made and backpack keeps its old
            // value.
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded)
                {
                    Script.Wait(50);
                }
                // The prop is created as dynamic and is not snapped to the ground.
                backpack = World.CreateProp(model, position, true, false);
            }
            // The model request is released here, and the created prop remains in the world.
            model.MarkAsNoLongerNeeded();
        }
    }
}
