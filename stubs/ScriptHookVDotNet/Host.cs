// Stand-in for the script hook's host: like the hook, it loads every .dll in scripts/ under the
// working directory and creates each script in it; then it reads commands from standard input,
// one a line, that stand in for the game's frames, the player's keys and what happens in the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Math;

namespace ScriptHookVDotNet
{
    public class Host
    {
        /// <summary>The host whose world the GTA calls act on.</summary>
        public static Host Current { get; private set; }

        public readonly TextWriter Out;
        public readonly List<Script> Scripts = new List<Script>();
        public readonly List<Entity> Entities = new List<Entity>();
        public readonly List<Blip> Blips = new List<Blip>();

        /// <summary>What the last frame drew: texts, rectangles and markers, in order.</summary>
        public readonly List<string> Frame = new List<string>();

        public readonly Player Player;
        public int Hour = 12;
        public bool OnRoad = true;

        /// <summary>The subtitle on screen.</summary>
        public string Subtitle;

        public Host(TextWriter output)
        {
            Current = this;
            Out = output;
            Player = new Player(new Ped(new Model(0x0D7114C9), new Vector3(0, 0, 70)));
        }

        static void Main()
        {
            Host host = new Host(Console.Out);
            foreach (string dll in Directory.GetFiles("scripts", "*.dll"))
                host.Try(() => host.Start(Assembly.LoadFrom(dll)));
            string line;
            bool running = true;
            while (running && (line = Console.ReadLine()) != null)
                host.Try(() => running = host.Run(line));
            if (running) host.Run("quit");
        }

        void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Out.WriteLine("[error] " + e.GetBaseException());
            }
        }

        /// <summary>Creates each script class in the assembly, as the hook does on load.</summary>
        public void Start(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
                if (type.IsSubclassOf(typeof(Script)) && !type.IsAbstract)
                    Scripts.Add((Script)Activator.CreateInstance(type));
        }

        /// <summary>Runs one command; false once the host has quit.</summary>
        public bool Run(string command)
        {
            string[] w = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Vehicle vehicle = Player.Character.CurrentVehicle;
            switch (w.Length == 0 ? "" : w[0])
            {
                case "":
                    break;
                case "tick":
                    for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0; i--)
                    {
                        Frame.Clear();
                        // Every script's Tick runs here one after another on the host's own
                        // thread, so a frame ends only when all handlers return. In the real hook
                        // each script runs on a thread of its own.
                        foreach (Script script in Scripts) script.RaiseTick();
                    }
                    break;
                case "key":
                    Keys key = (Keys)Enum.Parse(typeof(Keys), w[1], true);
                    foreach (Script script in Scripts) script.RaiseKey(key);
                    break;
                case "goto":
                    Vector3 to = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
                    if (vehicle != null) vehicle.Position = to;
                    else Player.Character.Position = to;
                    break;
                case "clock":
                    Hour = int.Parse(w[1]) % 24;
                    break;
                case "money":
                    Player.Money = int.Parse(w[1]);
                    break;
                case "speed":
                    if (vehicle == null) Out.WriteLine("not in a vehicle");
                    else vehicle.Speed = Number(w[1]);
                    break;
                case "offroad":
                case "onroad":
                    OnRoad = w[0] == "onroad";
                    break;
                case "damage":
                    if (vehicle == null) Out.WriteLine("not in a vehicle");
                    else vehicle.Health = (int)(vehicle.EngineHealth = Number(w[1]));
                    break;
                case "wanted":
                    Player.WantedLevel = int.Parse(w[1]);
                    break;
                case "die":
                    Player.IsDead = true;
                    break;
                case "leave":
                    Player.Character.Position = Player.Character.Position;
                    break;
                case "screen":
                    foreach (string drawn in Frame) Out.WriteLine(drawn);
                    break;
                case "state":
                    Out.WriteLine("clock {0:00}:00  money ${1}  position {2}  vehicle {3}  wanted {4}  model {5}{6}", Hour, Player.Money,
                        Player.Character.Position, vehicle == null ? "none" : vehicle.Model.ToString(), Player.WantedLevel,
                        Player.Character.Model, Player.IsDead ? "  dead" : "");
                    break;
                case "quit":
                    foreach (Script script in Scripts) script.Dispose();
                    Scripts.Clear();
                    return false;
                default:
                    Out.WriteLine("unknown command: " + w[0]);
                    break;
            }
            return true;
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
