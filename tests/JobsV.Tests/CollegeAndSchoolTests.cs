/*
 * Checks the college and the driving school by feeding the host commands. It covers buying the
 * degree, refusing short money or a qualification already held, and the taxi driving test, which
 * passes two hours after it starts and ends without the licence on any of several faults.
 */
using System.IO;
using GTA;
using JobsV.Locations;
using Xunit;

namespace JobsV.Tests
{
    public class CollegeAndSchoolTests : GameTest
    {
        [Fact]
        public void CollegeSellsTheDegreeForEightThousand()
        {
            Start();
            Run("money 8000", "clock 20");
            Goto(College.Location);
            Run("tick", "key Return");

            Assert.True(Main.customPlayer.HasDegree);
            Assert.Equal(0, Money);
            // The clock went from 20 to 3, which is seven hours wrapped past midnight by the
            // host's modulo 24.
            Assert.Equal(3, Host.Hour);
            Assert.Equal("(-1628, 184, 60)", Host.Player.Character.Position.ToString());
            Assert.Contains("you have earned your degree!", Said());
            // Index 2 of the save file is the degree flag, in the field order that HudAndSaveTests
            // asserts.
            Assert.Equal("True", File.ReadAllLines(SaveFile)[2]);
        }

        [Fact]
        public void CollegeAndDrivingSchoolRefuseShortMoneyAndSayWhatIsHeld()
        {
            Start();
            // 7999 is one below the 8000 that buys the degree in the test above.
            Run("money 7999");
            Goto(College.Location);
            Run("tick", "key Return");
            Assert.False(Main.customPlayer.HasDegree);
            Assert.Equal(7999, Money);
            Assert.Contains("You cannot afford the cost of college!", Said());

            Run("money 999");
            Goto(DrivingSchool.Location);
            Run("tick", "key Return");
            Assert.Null(Vehicle);
            Assert.Equal(999, Money);
            Assert.Contains("You cannot afford the cost of of this course!", Said());

            // The player still stands at the driving school, and 9000 covers both prices, so these
            // refusals can only come from the flags already held.
            Load(0, degree: true, licence: true);
            Run("money 9000", "tick", "key Return");
            Assert.Null(Vehicle);
            Assert.Contains("You already have your Taxi License!", Said());
            Goto(College.Location);
            Run("tick", "key Return");
            Assert.Equal(9000, Money);
            Assert.Equal("~g~[JobsV] ~s~~r~You already have your degree!", Host.Subtitle);
        }

        [Fact]
        public void DrivingTestPassesWhenTheClockReadsTheStartHourPlusTwoAcrossMidnight()
        {
            Start();
            Run("money 1000", "clock 23");
            Goto(DrivingSchool.Location);
            Run("tick", "key Return", "tick");
            Assert.Equal(VehicleHash.Taxi, (VehicleHash)Vehicle.Model.Hash);
            Assert.Equal(0, Money);
            Assert.Contains(Host.Frame, f => f.StartsWith("text \"[JobsV] Instructor Review\""));

            // 23 plus 2 wraps to 1, so the test must not pass at hour 0 and must pass at hour 1.
            Run("clock 0", "tick");
            Assert.False(Main.customPlayer.HasTaxiLicense);
            Run("clock 1", "tick");
            Assert.True(Main.customPlayer.HasTaxiLicense);
            Assert.Null(Vehicle);
            Assert.Equal("True", File.ReadAllLines(SaveFile)[1]);
        }

        [Theory]
        [InlineData("speed 38", "tick")]
        [InlineData("offroad", "tick 1001")]
        [InlineData("damage 899", "tick")]
        [InlineData("wanted 1", "tick")]
        [InlineData("leave", "tick")]
        [InlineData("clock 14", "speed 38", "tick")]
        public void EachWayToFailTheDrivingTestEndsItWithoutTheLicence(params string[] commands)
        {
            Start();
            Run("money 1000");
            Goto(DrivingSchool.Location);
            Run("tick", "key Return", "tick");
            // Three entities exist while the test runs; after any failure only the player's
            // character is left, so everything the test made has been deleted.
            Assert.Equal(3, Host.Entities.Count);

            Run(commands);
            Assert.Contains("You have ~r~failed~s~ the Taxi Driving Course", Said());
            Assert.False(DrivingSchool.IsWorking || Main.customPlayer.HasTaxiLicense);
            Assert.Equal(new Entity[] { Host.Player.Character }, Host.Entities);
        }
    }
}
