using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using GTA.Math;
using JobsV.Locations;
using ScriptHookVDotNet;
using Xunit;

// JobsV keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JobsV.Tests
{
    /// <summary>
    /// Each test gets a new host stand-in in a working folder of its own with an empty scripts/,
    /// and drives JobsV.Main through the host's commands, as a player would.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly string home = Environment.CurrentDirectory;
        readonly StringWriter output = new StringWriter();
        protected readonly Host Host;
        protected const string SaveFile = "scripts/JobsV.savedata";
        protected const string ConfigFile = "scripts/JobsV.config";

        protected GameTest()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "jobsv-" + Guid.NewGuid())).FullName;
            Directory.CreateDirectory("scripts");
            Host = new Host(output);
            FireFighter.TimesWorked = Pilot.TimesWorked = Taxi.TimesWorked = Helicopter.TimesWorked = 0;
        }

        public void Dispose()
        {
            Host.Run("quit");
            DrivingSchool.IsWorking = FireFighter.IsWorking = Pilot.IsWorking = Taxi.IsWorking = Helicopter.IsWorking = false;
            Helicopter.landId = 0;
            typeof(Sequence).GetField("show", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = home;
            Directory.Delete(folder, true);
        }

        /// <summary>Loads scripts the way the host does: every Script in the JobsV assembly.</summary>
        protected void Start()
        {
            Host.Start(typeof(Main).Assembly);
        }

        protected void Run(params string[] commands)
        {
            foreach (string command in commands) Host.Run(command);
        }

        protected void Goto(Vector3 place)
        {
            Run(string.Format(CultureInfo.InvariantCulture, "goto {0} {1} {2}", place.X, place.Y, place.Z));
        }

        /// <summary>Everything printed since the last call.</summary>
        protected string Said()
        {
            string said = output.ToString();
            output.GetStringBuilder().Clear();
            return said;
        }

        protected int Money
        {
            get { return Host.Player.Money; }
        }

        /// <summary>Each job's marker, by job id.</summary>
        protected static Vector3[] Marker
        {
            get
            {
                return new[] { Vector3.Zero, LifeInvader.Location, FireFighter.Location, Waiter.Location, AirportSecurity.Location,
                    MusicPerformer.Location, Pilot.Location, Taxi.Location, Helicopter.Location };
            }
        }

        /// <summary>Writes a save with this job (none for 0) and presses the load key.</summary>
        protected void Load(int jobId, int wage = 0, bool degree = false, bool licence = false, string title = "Worker")
        {
            File.WriteAllLines(SaveFile, new[] { jobId.ToString(), licence.ToString(), degree.ToString(), title, wage.ToString(), (jobId != 0).ToString() });
            Run("key F11");
        }

        /// <summary>Goes to the job's marker and presses the interact key.</summary>
        protected void Interact(int jobId)
        {
            Goto(Marker[jobId]);
            Run("tick", "key Return");
        }

        protected GTA.Vehicle Vehicle
        {
            get { return Host.Player.Character.CurrentVehicle; }
        }

        protected string[] Saved
        {
            get { return File.ReadAllLines(SaveFile); }
        }
    }
}
