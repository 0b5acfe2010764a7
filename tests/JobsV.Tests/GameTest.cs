using System;
using System.Globalization;
using System.IO;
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

        /// <summary>Writes a save with this job and presses the load key.</summary>
        protected void Load(int jobId, string title, int wage, bool degree = false, bool licence = false)
        {
            File.WriteAllLines(SaveFile, new[] { jobId.ToString(), licence.ToString(), degree.ToString(), title, wage.ToString(), "True" });
            Run("key F11");
        }

        protected string[] Saved
        {
            get { return File.ReadAllLines(SaveFile); }
        }
    }
}
