/*
 * Keeps a player model in a static field so it can be restored later. ReturnModel gives the saved
 * model, or the player's current model when none has been saved.
 */
using GTA;
using GTA.Native;
using GTA.Math;

namespace JobsV.API
{
    public class Temp
    {
        private static Model model;

        public static void saveModel(Player player)
        {
            model = player.Character.Model;
        }
        public static Model ReturnModel{
            get
            {
                if(model != null)
                { 
                    return model;
                }
                else
                {
                    return Game.Player.Character.Model;
                }
            }
        }
    }
}
