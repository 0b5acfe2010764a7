// Stand-in for the game's world as the script hook shows it: the player, the entities and blips
// that JobsV makes, and the markers it draws. It keeps a small world and acts on it; it renders
// nothing, and peds have no AI.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GTA.Math;
using ScriptHookVDotNet;

namespace GTA
{
    public enum BlipSprite { Store = 52, PersonalVehicleCar = 225, HelicopterAnimated = 422 }

    public enum BlipColor { Blue = 3, Yellow = 5 }

    public enum MarkerType { UpsideDownCone = 0, VerticalCylinder = 1 }

    public enum VehicleSeat { Driver = -1, Passenger = 0, LeftRear = 1, RightRear = 2 }

    /// <summary>Vehicle models by the game's hash of their names.</summary>
    public enum VehicleHash : uint { Taxi = 0xC703DB5F, FireTruck = 0x73920F8E, Luxor = 0x250B0C5E, Frogger = 0x2C634FBD }

    /// <summary>Ped models by the game's hash of their names.</summary>
    public enum PedHash : uint
    {
        Fireman01SMY = 0xB6B1EDA8,
        CarBuyerCutscene = 0x8CCE790F,
        FreemodeMale01 = 0x705E61F2,
        Business01AMM = 0x7E6A64B7,
        Business02AFM = 0x1FC37DBC,
    }

    public class Model
    {
        public Model(int hash)
        {
            Hash = hash;
        }

        public Model(PedHash hash) : this((int)hash) { }

        public Model(VehicleHash hash) : this((int)hash) { }

        /// <summary>The game's hash of a model name (Jenkins one-at-a-time, lower case).</summary>
        public Model(string name)
        {
            uint h = 0;
            foreach (char c in name.ToLowerInvariant())
            {
                h += c;
                h += h << 10;
                h ^= h >> 6;
            }
            h += h << 3;
            h ^= h >> 11;
            h += h << 15;
            Hash = (int)h;
        }

        public int Hash { get; private set; }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Any nonzero hash counts as valid and in the CD image here; the game checks that the
        /// model exists.
        /// </summary>
        public bool IsValid
        {
            get { return Hash != 0; }
        }

        public bool IsInCdImage
        {
            get { return Hash != 0; }
        }

        /// <summary>
        /// The timeout is ignored and any nonzero hash loads at once, where the game streams the
        /// model in.
        /// </summary>
        public void Request(int timeout)
        {
            IsLoaded = IsValid;
        }

        public void MarkAsNoLongerNeeded()
        {
            IsLoaded = false;
        }

        public static implicit operator Model(PedHash hash) { return new Model(hash); }

        public static implicit operator Model(VehicleHash hash) { return new Model(hash); }

        public static bool operator ==(Model left, Model right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Model left, Model right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is Model && ((Model)obj).Hash == Hash;
        }

        public override int GetHashCode()
        {
            return Hash;
        }

        public override string ToString()
        {
            foreach (System.Type names in new[] { typeof(VehicleHash), typeof(PedHash) })
                if (System.Enum.IsDefined(names, (uint)Hash))
                    return System.Enum.GetName(names, (uint)Hash);
            return "0x" + Hash.ToString("X8");
        }
    }

    public abstract class Entity
    {
        static int lastHandle;
        Vector3 position;

        protected Entity(Model model, Vector3 position)
        {
            Handle = ++lastHandle;
            Model = model;
            this.position = position;
            Health = 1000;
            Host.Current.Entities.Add(this);
        }

        public int Handle { get; private set; }

        public Model Model { get; internal set; }

        public int Health { get; internal set; }

        public bool IsInAir
        {
            // This is always false here, unlike the game, which reports whether the entity is
            // airborne.
            get { return false; }
        }

        public bool FreezePosition { get; set; }

        public virtual Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Blip AddBlip()
        {
            return new Blip(Position, this);
        }

        public virtual void Delete()
        {
            Host.Current.Entities.Remove(this);
            Host.Current.Blips.RemoveAll(b => b.Entity == this);
        }
    }

    public class Prop : Entity
    {
        internal Prop(Model model, Vector3 position) : base(model, position) { }
    }

    public class Vehicle : Entity
    {
        internal Vehicle(Model model, Vector3 position) : base(model, position)
        {
            EngineHealth = 1000;
        }

        public float Speed { get; internal set; }

        public bool IsStopped
        {
            get { return Speed == 0; }
        }

        public float EngineHealth { get; internal set; }

        public bool EngineRunning { get; set; }

        public bool TaxiLightOn { get; set; }

        public Ped CreatePedOnSeat(VehicleSeat seat, Model model)
        {
            Ped ped = World.CreatePed(model, Position);
            ped.SetIntoVehicle(this, seat);
            return ped;
        }

        /// <summary>A deleted vehicle leaves its occupants standing where it was.</summary>
        public override void Delete()
        {
            foreach (Ped ped in Host.Current.Entities.OfType<Ped>().Where(p => p.CurrentVehicle == this).ToList())
                ped.Position = Position;
            base.Delete();
        }
    }

    public class Ped : Entity
    {
        internal Ped(Model model, Vector3 position) : base(model, position)
        {
            Task = new Tasks(this);
        }

        public Vehicle CurrentVehicle { get; private set; }

        internal Vehicle LastVehicle { get; private set; }

        public Tasks Task { get; private set; }

        /// <summary>A ped in a vehicle is where the vehicle is; moving him takes him out of it.</summary>
        public override Vector3 Position
        {
            get { return CurrentVehicle != null ? CurrentVehicle.Position : base.Position; }
            set
            {
                CurrentVehicle = null;
                base.Position = value;
            }
        }

        public bool IsInVehicle()
        {
            return CurrentVehicle != null;
        }

        /// <summary>
        /// The seat is ignored here; the ped only records the vehicle.
        /// </summary>
        public void SetIntoVehicle(Vehicle vehicle, VehicleSeat seat)
        {
            CurrentVehicle = LastVehicle = vehicle;
        }
    }

    /// <summary>A ped's tasks. Peds here have no AI, so only leaving a vehicle has an effect.</summary>
    public class Tasks
    {
        readonly Ped ped;

        internal Tasks(Ped ped)
        {
            this.ped = ped;
        }

        public void LeaveVehicle()
        {
            ped.Position = ped.Position;
        }

        public void ChatTo(Ped other) { }

        public void ClearAll() { }

        public void ReactAndFlee(Ped other) { }

        public void UseMobilePhone() { }
    }

    public class Player
    {
        internal Player(Ped character)
        {
            Character = character;
        }

        public Ped Character { get; private set; }

        public int Money { get; set; }

        public int WantedLevel { get; set; }

        public bool IsDead { get; internal set; }

        public Vehicle LastVehicle
        {
            get { return Character.LastVehicle; }
        }
    }

    public class Blip
    {
        internal Blip(Vector3 position, Entity entity)
        {
            Position = position;
            Entity = entity;
            Host.Current.Blips.Add(this);
        }

        public Vector3 Position { get; private set; }

        internal Entity Entity { get; private set; }

        public BlipSprite Sprite { get; set; }

        public BlipColor Color { get; set; }

        public bool IsShortRange { get; set; }

        public void Remove()
        {
            Host.Current.Blips.Remove(this);
        }
    }

    public static class World
    {
        public static Blip CreateBlip(Vector3 position)
        {
            return new Blip(position, null);
        }

        /// <summary>
        /// The heading is ignored, and entities in this stub have none.
        /// </summary>
        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading)
        {
            return new Vehicle(model, position);
        }

        public static Ped CreatePed(Model model, Vector3 position)
        {
            return new Ped(model, position);
        }

        /// <summary>
        /// The dynamic and placeOnGround flags are ignored; the prop stays exactly at the given
        /// position.
        /// </summary>
        public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround)
        {
            return new Prop(model, position);
        }

        public static float GetDistance(Vector3 a, Vector3 b)
        {
            float x = a.X - b.X, y = a.Y - b.Y, z = a.Z - b.Z;
            return (float)System.Math.Sqrt(x * x + y * y + z * z);
        }

        public static Ped[] GetNearbyPeds(Ped ped, float radius)
        {
            return Host.Current.Entities.OfType<Ped>().Where(p => p != ped && GetDistance(p.Position, ped.Position) <= radius).ToArray();
        }

        /// <summary>
        /// Direction, rotation and scale are ignored; only the type, position and color name reach
        /// the frame log, and nothing is rendered.
        /// </summary>
        public static void DrawMarker(MarkerType type, Vector3 position, Vector3 direction, Vector3 rotation, Vector3 scale, Color color)
        {
            Host.Current.Frame.Add("marker " + type + " at " + position + " " + color.Name);
        }
    }
}
