using GTA;
using GTA.Math;
using GTA.Native;
using JobsV.API;
using JobsV.Locations;
using System.Windows.Forms;

namespace JobsV.CustomPed
{
	/// <summary>
	/// My set player class
	/// Contains many useful variables that will be used for many other classes. 
	/// </summary>
	public class CustomPlayer
	{
		private GTA.Player player;
		/// <summary>
		/// Users current job ID
		/// </summary>
		private int jobid=0;

		/// <summary>
		/// has pilot license?
		/// </summary>
		private bool haspilot = false;

		/// <summary>
		/// does the user have degree
		/// </summary>
		private bool hasdegree = false;

		/// <summary>
		/// does the user have job
		/// </summary>
		private bool hasjob = false;

		/// <summary>
		/// The users wage
		/// </summary>
		private int wage = 0;

		/// <summary>
		/// has the user worked today?
		/// </summary>
		private bool hasworkedtoday = false;

		/// <summary>
		/// The jobtitle
		/// </summary>
		private string jobtitle = null;

		/// <summary>
		/// Does the user have a taxi license?
		/// </summary>
		private bool hastaxi = false;

		/// <summary>
		/// is the user working?
		/// </summary>
		private bool isworking = false;

		/// <summary>
		/// audio class
		/// </summary>
		JobsV.API.Audio audio = new JobsV.API.Audio();

		/// <summary>
		/// Job Classes
		/// </summary>
		JobsV.API.Job lifeinvader = null;
		JobsV.API.Job firefighter = null;
		JobsV.API.Job waiter = null;
		JobsV.API.Job security = null;
		JobsV.API.Job performer = null;
		JobsV.API.Job pilot = null;
		JobsV.API.Job taxi = null;
        JobsV.API.Job heli = null;

		/// <summary>
		/// Custom player constructor
		/// </summary>
		/// <param name="player"></param>
		public CustomPlayer (Player player)
		{
			this.player = player;

			// The job objects are built once, so the shift count each Job holds survives between
			// ticks.
			lifeinvader = new JobsV.API.Job (GTA.Game.Player, LifeInvader.Location, LifeInvader.Wage, LifeInvader.Title, LifeInvader.JobId, LifeInvader.ReturnLocation, true);
			firefighter = new JobsV.API.Job (GTA.Game.Player, FireFighter.Location, FireFighter.Wage, FireFighter.Title, FireFighter.JobId, FireFighter.ReturnLocation);
			waiter = new JobsV.API.Job (GTA.Game.Player, Waiter.Location, Waiter.Wage, Waiter.Title, Waiter.JobId, Waiter.ReturnLocation);
			security = new JobsV.API.Job (GTA.Game.Player, AirportSecurity.Location, AirportSecurity.Wage, AirportSecurity.Title, AirportSecurity.JobId, AirportSecurity.ReturnLocation);
			performer = new JobsV.API.Job (GTA.Game.Player, MusicPerformer.Location, MusicPerformer.Wage, MusicPerformer.Title, MusicPerformer.JobId, MusicPerformer.ReturnLocation);
			performer.AddToWage = 100;
			pilot = new JobsV.API.Job (GTA.Game.Player, Locations.Pilot.Location, Locations.Pilot.Wage, Locations.Pilot.Title, Locations.Pilot.JobId, Locations.Pilot.ReturnLocation, true);
			pilot.AddToWage = 100;
			// The last two flags differ from the other jobs; this is the only job built with the
			// final argument true.
			taxi = new JobsV.API.Job (GTA.Game.Player, Locations.Taxi.Location, Locations.Taxi.Wage, Locations.Taxi.Title, Locations.Taxi.JobId, Locations.Taxi.ReturnLocation, false, true);
			heli = new JobsV.API.Job (GTA.Game.Player, Locations.Helicopter.Location, Locations.Helicopter.Wage, Locations.Helicopter.Title, Locations.Helicopter.JobId, Locations.Helicopter.ReturnLocation, true);
		}

		//HERE YOU CAN PUT ONTICK CODE IF/IF ELSE etc
		public void onTick()
		{
			//JOB CLASSES

			//Set Config
			Config conf = new Config ();
            //Locations
            if (isAtCollege){
                // Only the prompt is shown here; the purchase itself happens in onKey when the
                // interact key is pressed.
                if (HasDegree)
                    sendSubMessage(Style.RED + "You already have your degree!");
                else
                    if (Money >= 8000)
                        sendSubMessage("Press " + Style.YELLOW + conf.InteractKey + Style.NORMAL + " to Purchase College Course");
                    else
                        sendSubMessage("You cannot afford the cost of college! You need: " + Style.RED + "$8000" + Style.NORMAL + " for this course.");
                
            }
            
            // The driving school runs its own prompt and test logic each tick, independent of the
            // job objects.
            DrivingSchool.onTick();


			lifeinvader.onTick ();
			firefighter.onTick ();
			waiter.onTick ();
			security.onTick ();
			performer.onTick ();
			pilot.onTick ();
			taxi.onTick ();
			heli.onTick ();
		}

		public void onKey(KeyEventArgs e)
		{
			Config conf = new Config ();

			lifeinvader.onKey(e);
			firefighter.onKey(e);
			waiter.onKey(e);
			security.onKey(e);
			performer.onKey(e);
			pilot.onKey(e);
			taxi.onKey(e);
			heli.onKey(e);

			// The 8000 check is repeated here because the money may have changed since the prompt
			// was shown.
			if (e.KeyCode == conf.InteractKey) {
                //COLLEGE
                if (isAtCollege)
                {
                    if (!HasDegree)
                    {
                        if (Money >= 8000)
                        {
                            Locations.College.BuyCollege(Player);
                            // These waits block this script's tick, so no other JobsV logic runs
                            // while the sounds are spaced out.
                            Script.Wait(2000);
                            audio.Play_Passed();
                            Script.Wait(2000);
                            audio.Play_Thank_You();
                        }
                        else
                        {
                            sendMessage("You cannot afford the cost of college! You need: $8000 for this course.");
                        }

                    }
                }
			}

            DrivingSchool.onKey(e);

        }
        /// <summary>
        /// Builds a game notification in three native calls; the text entry must be set before the
        /// substring is added and before the message is posted.
        /// </summary>
        public void SendClanMessage(string message, int icon, string subject, string author, string sender) //SEND MY COMPUTER MESSAGE METHOD
        {
            Function.Call(Hash.SET_NOTIFICATION_TEXT_ENTRY, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, message);
            Function.Call(Hash.SET_NOTIFICATION_MESSAGE_CLAN_TAG_2, sender, "CHAR_DEFAULT", true, 2, subject, "~c~ " + author, 0.5f, "", icon);
        }

        /// <summary>
        /// true/false for has taxi license
        /// </summary>
        public bool HasTaxiLicense
        {
            get { return hastaxi; }
            set { hastaxi = value; }
        }

        /// <summary>
        /// true/false for is pilot license?
        /// </summary>
        public bool HasPilotLicense
        {
            get { return haspilot; }
            set { haspilot = value; }
        }

        /// <summary>
        /// True or false is working
        /// </summary>
        public bool isWorking
        {
            get { return isworking; }
            set { isworking = value; }
        }

        /// <summary>
        /// Get or set player
        /// </summary>
        public GTA.Player Player
        {
            get { return player; }
            set { player = value; }
        }

        /// <summary>
        /// Get custom player
        /// </summary>
        public GTA.Ped Ped
        {
            get
            {
                return Player.Character;
            }
        }

        /// <summary>
        /// Do player has degree?
        /// </summary>
        public bool HasDegree
        {
            get { return hasdegree; }
            set { hasdegree = value; }
        }

        /// <summary>
        /// Set and Get users job ID
        /// </summary>
        public int JobID
        {
            set
            {
                jobid = value;
            }
            get
            {
                return jobid;
            }
        }

		/// <summary>
		/// true/false user has job
		/// </summary>
		public bool HasJob
		{
			set
			{
				hasjob = value;
			}
			get
			{
				return hasjob;
			}
		}

        /// <summary>
        /// Users wage
        /// </summary>
        public int Wage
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
		/// true or false has worked today?
		/// </summary>
		public bool HasWorkedToday
		{
			set
			{
				hasworkedtoday = value;
			}
			get
			{
				return hasworkedtoday;
			}
		}

		/// <summary>
		/// Users job title
		/// </summary>
		public string JobTitle
		{
			set
			{
				jobtitle = value;	
			}
			get
			{
				// Without a job this reports "None" even if a title is still stored.
				if (HasJob) {
					return jobtitle;
				} else {
					return "None";
				}
			}
		}

        /// <summary>
        /// Is at college?
        /// </summary>
        public bool isAtCollege
        {
            get
            {
                if (College.IsAtLocation(Player.Character))
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
        }

        /// <summary>
        /// is at the driving school?
        /// </summary>
        public bool isAtDrivingSchool
        {
            get
            {
                if (DrivingSchool.IsAtLocation(Player.Character))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }


        /// <summary>
        /// Set and can player manipulate his money
        /// </summary>
        public int Money
        {
            // Reads and writes the game's own player money, so changes are immediate and not
            // cached here.
            set
            {
                player.Money = value;
            }
            get
            {
                return player.Money;
            }
        }

		/// <summary>
		/// quickly send message
		/// </summary>
		/// <param name="message"></param>
		public void sendMessage(string message)
		{
			GTA.UI.Notify(Style.GREEN + "[JobsV] " + Style.NORMAL + message);
		}

        /// <summary>
        /// send subtitle
        /// </summary>
        /// <param name="message"></param>
        public void sendSubMessage(string message)
        {
            GTA.UI.ShowSubtitle(Style.GREEN + "[JobsV] " + Style.NORMAL + message);
        }
    }
}
