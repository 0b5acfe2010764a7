/*
 * Checks the job markers: an interview that moves the clock three hours and may or may not hire,
 * and refusals for a missing degree or licence. It also checks a plain shift that moves the clock
 * seven hours, pays the wage and raises it on the 46th shift.
 */
using System.IO;
using JobsV.Locations;
using Xunit;

namespace JobsV.Tests
{
    public class JobTests : GameTest
    {
        [Fact]
        public void InterviewSkipsThreeHoursAndHiresOrRefuses()
        {
            Start();
            Load(0, degree: true);
            Interact(LifeInvader.JobId);

            Assert.Equal(15, Host.Hour);
            Assert.Equal("(-1037, -225, 39)", Host.Player.Character.Position.ToString());
            string said = Said();
            // The interview result is not fixed, so both outcomes are accepted, each with its own
            // expected state.
            if (said.Contains("Congratulations, you got the job!"))
            {
                Assert.Equal(new object[] { 1, "Programmer", 350 }, new object[] { Main.customPlayer.JobID, Main.customPlayer.JobTitle, Main.customPlayer.Wage });
                Assert.Equal(new[] { "1", "False", "True", "Programmer", "350", "True" }, File.ReadAllLines(SaveFile));
            }
            else
            {
                Assert.Contains("I am sorry, you did not get the job!", said);
                Assert.Equal(0, Main.customPlayer.JobID);
            }
        }

        [Theory]
        [InlineData(6, "requires ~s~you to have a college degree!", "this job requires a college degree!")]
        [InlineData(7, "requires ~s~you to have a taxi license!", "this job requires a taxi license!")]
        public void AJobRefusesWithoutItsRequirement(int jobId, string prompt, string refusal)
        {
            Start();
            Interact(jobId);
            Assert.EndsWith(prompt, Host.Subtitle);
            Assert.Contains(refusal, Said());
            // A refusal leaves the clock at its starting hour of 12.
            Assert.Equal(12, Host.Hour);
            Assert.Equal(0, Main.customPlayer.JobID);
        }

        [Fact]
        public void PlainShiftSkipsSevenHoursAndPaysTheWage()
        {
            Start();
            Load(Waiter.JobId, 63);
            Interact(Waiter.JobId);

            // 12 plus 7 hours is 19, and one shift pays the whole wage of 63.
            Assert.Equal(19, Host.Hour);
            Assert.Equal(63, Money);
            Assert.Contains("Today you have earned ~g~$63", Said());
            Assert.Equal("(-1050, -1398, 5)", Host.Player.Character.Position.ToString());
            Assert.Equal("3", File.ReadAllLines(SaveFile)[0]);
        }

        [Fact]
        public void The46thShiftRaisesTheWageByTheJobsAddToWage()
        {
            Start();
            Load(MusicPerformer.JobId, 5000);
            for (int shift = 1; shift < 46; shift++) Interact(MusicPerformer.JobId);
            Assert.Equal(5000, Main.customPlayer.Wage);

            Interact(MusicPerformer.JobId);
            Assert.Contains("You have earned a promotion! You now make: $5100 daily!", Said());
            // The total is 45 shifts at 5000 and a 46th at the raised 5100, so the raise already
            // applies to the shift that earns it.
            Assert.Equal(45 * 5000 + 5100, Money);
            Assert.Equal("5100", File.ReadAllLines(SaveFile)[4]);
        }
    }
}
