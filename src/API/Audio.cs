/*
 * Wraps game native calls that play frontend sounds and player or ped ambient speech as feedback
 * for job events. Every method first pauses the running script for 100 ms with Script.Wait and
 * then issues its native call, so callers block briefly and a series of calls plays one after
 * another. The speech methods pass one of the speech parameter strings, and StartConvo chains
 * Play_Custom with ped chat tasks.
 */
using System;
using System.Threading.Tasks;
using GTA;
using GTA.Native;

namespace JobsV.API
{
    public class Audio
    {
        public static string PARAM_Megaphone = "Speech_Params_Force_Megaphone";

        /// <summary>
        /// Speech parameter passed by most of the speech methods here and by StartConvo's
        /// greetings.
        /// </summary>
        public static string FORCE = "SPEECH_PARAMS_FORCE";
        
        public void Play_Cash_Pickup()
        {
            Script.Wait(100);
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "ROBBERY_MONEY_TOTAL", "HUD_FRONTEND_CUSTOM_SOUNDSET", 1);
        }

        public void Play_Complete()
        {
            Script.Wait(100);
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Player_Collect", "DLC_PILOT_MP_HUD_SOUNDS", 0);
        }

        public void Play_Death_Flash()
        {
            Script.Wait(100);
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "ScreenFlash", "MissionFailedSounds", 1);
        }

        public void Play_Passed()
        {
            Script.Wait(100);
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "FLIGHT_SCHOOL_LESSON_PASSED", "HUD_AWARDS", 1);
        }

        public void Play_Speech_Mad(int level)
        {
            // Level 0 picks the medium curse line. Any other value, negative ones included, picks
            // the high line.
            if (level == 0)
            {
                Script.Wait(100);
                Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "GENERIC_CURSE_MED", FORCE);
            }
            else
            {
                Script.Wait(100);
                Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "GENERIC_CURSE_HIGH", FORCE);
            }
        }

        public void Play_Scared(int level)
        {
            // Uses the same level rule as Play_Speech_Mad: 0 gives the medium frightened line, and
            // anything else gives the high one.
            if (level == 0)
            {
                Script.Wait(100);
                Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "GENERIC_FRIGHTENED_MED", FORCE);
            }
            else
            {
                Script.Wait(100);
                Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "GENERIC_FRIGHTENED_HIGH", FORCE);
            }
        }

        public void Play_FU()
        {
            Script.Wait(100);
            Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "GENERIC_FUCK_YOU", FORCE);
        }

        public void Play_Chat_Response()
        {
            Script.Wait(100);
            Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "Chat_Resp", FORCE);
        }

        public void Play_Sex_Climax()
        {
            Script.Wait(100);
            Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "Sex_Climax", "Speech_Params_Force_Shouted_Clear");
        }

        public void Play_Moan()
        {
            Script.Wait(100);
            Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "Sex_Generic", "Speech_Params_Force_Normal_Clear");
        }

        public void Play_Thank_You()
        {
            Script.Wait(100);
            Function.Call(Hash._PLAY_AMBIENT_SPEECH1, Game.Player.Character.Handle, "GENERIC_THANKS", FORCE);
        }

        /// <summary>
        /// Speaks on whichever ped is passed, and the caller chooses both the speech name and the
        /// parameter string. The ped's Handle is read, so the ped must exist.
        /// </summary>
        public void Play_Custom(Ped ped, String speech, String param)
        {
            Script.Wait(100);
            Function.Call(Hash._PLAY_AMBIENT_SPEECH1, ped.Handle, speech, param);
        }

        public void Play_Save()
        {
            Script.Wait(100);
            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "HACKING_CLICK_GOOD", 0, 1);
        }

        public void StartConvo()
        {
            // Runs the whole exchange for each ped within 2 units, one ped after another. Each ped
            // holds the script for about 11 seconds: two 100 ms speech waits plus the 1 s and 10 s
            // pauses. Three nearby peds therefore block for about 33 seconds.
            foreach (Ped p in World.GetNearbyPeds(Game.Player.Character, 2f))
            {
                Game.Player.Character.Task.ChatTo(p);

                p.Task.ChatTo(Game.Player.Character);

                Play_Custom(Game.Player.Character, "GENERIC_HI", FORCE);

                Script.Wait(1000);

                Play_Custom(p, "GENERIC_HI", FORCE);

                // Keeps both chat tasks running for 10 seconds before they are cleared below.
                Script.Wait(10000);

                p.Task.ClearAll();

                Game.Player.Character.Task.ClearAll();
            }                            
        }      
                
    }
}
