/*
 * Holds only fixed data for the music performer job: marker location, return point, a wage of
 * 5000, its title and job id 5, with no work logic of its own.
 */
using GTA.Math;
using GTA;
using GTA.Native;

namespace JobsV.Locations
{
    public class MusicPerformer
    {

        public static Vector3 Location
        {
            get
            {
                return new Vector3(686, 578, 131);
            }
        }
        public static int wage = 5000;
        public static string Title = "Music Performer";
        public static int Wage
        {
            get { return wage; }
            set { wage = value; }
        }
        public static Vector3 ReturnLocation
        {
            get
            {
                return new Vector3(657, 594, 129);
            }
        }

        public static int JobId = 5;


    }
}
