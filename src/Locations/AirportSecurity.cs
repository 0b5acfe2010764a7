using GTA.Math;
using GTA.Native;
using GTA;
using JobsV.CustomPed;
using JobsV.API;
using System.Windows.Forms;

namespace JobsV.Locations
{
	public class AirportSecurity
	{
		//Location
		public static Vector3 Location 
		{
			get
			{
				// The job marker position; ReturnLocation below is a separate point close to it.
				return new Vector3 (-1002, -2759, 14);
			}
		}
		/// <summary>
		/// Custom wage for this job
		/// </summary>
		public static int wage = 84;
		/// <summary>
		/// Backed by the public static field, so writing either one changes the wage used for every
		/// new Job built from this class.
		/// </summary>
		public static int Wage
		{
			set
			{
				wage = value;
			}
			get
			{
				return wage;
			}
		}

		/// <summary>
		/// Title of job
		/// </summary>
		public static string Title = "Airport Secuirty";
		/// <summary>
		/// Job id
		/// </summary>
		public static int JobId = 4;
		/// <summary>
		/// Return location
		/// </summary>
		public static Vector3 ReturnLocation
		{
			get
			{
				return new Vector3 (-999, -2747, 13);
			}
		}
	}
}
