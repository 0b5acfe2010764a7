/*
 * Checks the on-screen panel drawn each tick and its toggle key. It also checks the six-line save
 * file: writing it, reading it back, and creating the default file when it is missing.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace JobsV.Tests
{
    public class HudAndSaveTests : GameTest
    {
        string[] Texts
        {
            // Each text entry carries its string between the first pair of double quotes, so
            // element 1 of the split is the drawn text.
            get { return Host.Frame.Where(f => f.StartsWith("text")).Select(f => f.Split('"')[1]).ToArray(); }
        }

        [Fact]
        public void HudShowsThePanelEveryTickAndTheHudKeyHidesAndShowsIt()
        {
            Start();
            Load(4, 84, degree: true, licence: true, title: "Airport Secuirty");
            Run("tick");
            Assert.Equal(new[] { "~g~[JobsV] ~y~Version: (Beta) 0.1.3", "[JobsV]", "Degree: Yes", "*", "Job: Airport Secuirty", "*",
                "Daily Salary: $84", "*", "Special License: Taxi", "*", "Toggle Key: K", "*" }, Texts);
            Assert.Equal(2, Host.Frame.Count(f => f.StartsWith("rect")));

            // Shown, the panel is twelve texts and two rectangles; hidden, only the version line
            // is drawn and no rectangle.
            Run("key K", "tick");
            Assert.Equal(new[] { "~g~[JobsV] ~y~Version: (Beta) 0.1.3" }, Texts);
            Assert.DoesNotContain(Host.Frame, f => f.StartsWith("rect"));

            Run("key K", "tick");
            Assert.Equal(12, Texts.Length);
        }

        [Fact]
        public void SaveKeyWritesTheSixFieldsAndLoadKeyBringsThemBack()
        {
            Start();
            Load(3, 63, licence: true, title: "Waiter");
            // Emptying the file first means the lines asserted next can only have come from the
            // key press.
            File.WriteAllText(SaveFile, "");
            Run("key K");
            Assert.Contains("JobsV Saved!", Said());
            Assert.Equal(new[] { "3", "True", "False", "Waiter", "63", "True" }, File.ReadAllLines(SaveFile));

            CustomPed.CustomPlayer player = Main.customPlayer;
            // Every field is changed away from the loaded values, so the load must restore each
            // one for the assert below to pass.
            player.JobID = player.Wage = 0;
            player.HasTaxiLicense = player.HasJob = false;
            player.HasDegree = true;
            player.JobTitle = "Pilot";
            Run("key F11");
            Assert.Contains("JobsV Loaded!", Said());
            Assert.Equal(new object[] { 3, true, false, "Waiter", 63, true },
                new object[] { player.JobID, player.HasTaxiLicense, player.HasDegree, player.JobTitle, player.Wage, player.HasJob });
        }

        [Fact]
        public void LoadWithNoFileCreatesTheDefaultFileAndSaysSo()
        {
            Start();
            File.Delete(SaveFile);
            Run("key F11");
            Assert.Contains("JobsV.savedata does not exist!", Said());
            Assert.Equal(new[] { "0", "False", "False", "None", "0", "False" }, File.ReadAllLines(SaveFile));
        }
    }
}
