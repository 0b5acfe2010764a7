/*
 * Checks shifts that put the player in a vehicle or a uniform: when each ends and pays, how
 * landing is judged, pay by the hour for quitting early, no pay after death, and the raise on the
 * 46th shift. Clock times are set directly, and the marker's subtitle shows whether the player is
 * still counted as working.
 */
using System.IO;
using System.Linq;
using GTA;
using GTA.Math;
using JobsV.Locations;
using Xunit;

namespace JobsV.Tests
{
    public class ShiftTests : GameTest
    {
        static readonly Vector3 Runway = new Vector3(1195, 3117, 40);

        int Riders
        {
            // Counts the peds whose current vehicle is Vehicle, whoever they are.
            get { return Host.Entities.OfType<Ped>().Count(p => p.CurrentVehicle == Vehicle); }
        }

        /// <summary>The marker's prompt tells whether the player is still counted as working.</summary>
        string PromptAt(int jobId)
        {
            Goto(Marker[jobId]);
            Run("tick");
            return Host.Subtitle;
        }

        [Fact]
        public void FireFighterShiftStartedAtSixPmEndsSevenHoursLaterAndPays()
        {
            Start();
            Load(FireFighter.JobId, 70);
            Model own = Host.Player.Character.Model;
            Run("clock 18");
            Interact(FireFighter.JobId);
            Assert.Equal(VehicleHash.FireTruck, (VehicleHash)Vehicle.Model.Hash);
            Assert.Equal(3, Riders);
            Assert.Equal(new Model(PedHash.Fireman01SMY), Host.Player.Character.Model);

            // 18 plus 7 wraps to 1, so nothing is paid at hour 0 and the wage is paid at hour 1.
            Run("clock 0", "tick");
            Assert.Equal(0, Money);
            Run("clock 1", "tick");
            Assert.Equal(70, Money);
            Assert.Null(Vehicle);
            // Ending the shift gives back the model the character had before the uniform.
            Assert.Equal(own, Host.Player.Character.Model);
            Assert.EndsWith("to work!", PromptAt(FireFighter.JobId));
        }

        [Fact]
        public void PilotIsPaidForLandingStoppedNearTheZone()
        {
            Start();
            Load(Pilot.JobId, 280, degree: true);
            Interact(Pilot.JobId);
            Assert.Equal(VehicleHash.Luxor, (VehicleHash)Vehicle.Model.Hash);
            Assert.Equal(3, Riders);

            Goto(Runway);
            // Being near the runway while moving gives nothing; pay comes only once Speed is 0,
            // which is what IsStopped checks.
            Run("speed 20", "tick");
            Assert.Equal(0, Money);
            // Emptying the save file shows that the landing writes it again.
            File.WriteAllText(SaveFile, "");
            Run("speed 0", "tick");
            Assert.Equal(280, Money);
            Assert.Equal("6", File.ReadAllLines(SaveFile)[0]);
            Assert.Null(Vehicle);
            Assert.DoesNotContain(Host.Entities, e => e is Vehicle && e.Model == VehicleHash.Luxor);
        }

        [Fact]
        public void TaxiShiftStartedAtEightPmEndsSevenHoursLaterAndReportsTheMoneyMade()
        {
            Start();
            Load(Taxi.JobId, licence: true);
            Run("clock 20");
            Interact(Taxi.JobId);
            Assert.Equal(VehicleHash.Taxi, (VehicleHash)Vehicle.Model.Hash);
            Assert.Equal(11, Host.Blips.Count);

            // 20 plus 7 wraps to 3, and setting the money to 150 during the shift makes the report
            // read $150.
            Run("money 150", "clock 3", "tick");
            Assert.Contains("Today you have earned ~g~$150~s~ today!", Said());
            Assert.Null(Vehicle);
            // One of the eleven blips goes away when the shift ends.
            Assert.Equal(10, Host.Blips.Count);
        }

        [Fact]
        public void HelicopterIsPaidOnlyOnItsOwnPad()
        {
            Start();
            Load(Helicopter.JobId, 280, degree: true);
            Interact(Helicopter.JobId);
            Assert.Equal(VehicleHash.Frogger, (VehicleHash)Vehicle.Model.Hash);
            Assert.Equal(3, Riders);

            // landId picks which of the two pads pays, and the other pad gives nothing.
            Goto(Helicopter.landId == 1 ? Helicopter.Area2 : Helicopter.Area1);
            Run("tick");
            Assert.Equal(0, Money);
            Goto(Helicopter.landId == 1 ? Helicopter.Area1 : Helicopter.Area2);
            Run("tick");
            Assert.Equal(280, Money);
            Assert.Null(Vehicle);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void LeavingTheHelicopterOnItsPadQuitsTheShift(int pad)
        {
            Start();
            Load(Helicopter.JobId, 280, degree: true);
            Interact(Helicopter.JobId);
            // Setting landId makes the chosen pad the paying one, so both pads are covered
            // whatever the shift chose.
            Helicopter.landId = pad;
            Goto(pad == 1 ? Helicopter.Area1 : Helicopter.Area2);
            Run("leave", "tick");

            Assert.False(Helicopter.IsWorking);
            Assert.Equal(Helicopter.ReturnLocation.ToString(), Host.Player.Character.Position.ToString());
            Assert.DoesNotContain(Host.Entities, e => e.Model == VehicleHash.Frogger);
        }

        [Theory]
        [InlineData(2, "key Return", 10)]
        [InlineData(6, "leave", 40)]
        [InlineData(8, "damage 700", 40)]
        public void QuittingEarlyAcrossMidnightPaysByTheHour(int jobId, string quit, int rate)
        {
            Start();
            Load(jobId, 500, degree: true);
            Run("clock 22");
            Interact(jobId);
            Run("clock 1");
            if (quit.StartsWith("key")) Interact(jobId);
            else Run(quit, "tick");

            // From 22 to 1 is three hours across midnight, so the pay is three times the rate: 30
            // for job 2, and 120 for jobs 6 and 8.
            Assert.Equal(3 * rate, Money);
            Assert.Null(Vehicle);
        }

        [Theory]
        [InlineData(2)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(2, "clock 19")]
        [InlineData(7, "clock 19")]
        public void DeathEndsTheShiftWithoutPay(int jobId, string when = "clock 12")
        {
            Start();
            Load(jobId, 500, degree: true, licence: true);
            Interact(jobId);
            // Dying and then ticking past hour 20 must pay nothing; the clock 19 cases die seven
            // hours after the start at 12.
            Run(when, "die", "tick", "clock 20", "tick");

            Assert.Equal(0, Money);
            Assert.DoesNotContain("Today you have earned", Said());
            Assert.EndsWith("to work!", PromptAt(jobId));
        }

        [Fact]
        public void PilotsAndTaxiDriversArePromotedOnThe46thShift()
        {
            Start();
            Load(Pilot.JobId, Pilot.Wage, degree: true);
            int wage = Pilot.Wage;
            for (int shift = 0; shift < 46; shift++)
            {
                Interact(Pilot.JobId);
                Goto(Runway);
                Run("tick");
            }
            // 46 shifts raise the wage by 10, for the pilot here and for the taxi below.
            Assert.Equal(wage + 10, Main.customPlayer.Wage);

            Load(Taxi.JobId, Taxi.Wage, licence: true);
            wage = Taxi.Wage;
            for (int shift = 0; shift < 46; shift++)
            {
                // The second interaction ends the taxi shift that the first began, so each pass of
                // the loop is one shift.
                Interact(Taxi.JobId);
                Interact(Taxi.JobId);
            }
            Assert.Equal(wage + 10, Main.customPlayer.Wage);
        }
    }
}
