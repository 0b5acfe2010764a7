/*
 * Exercises the mod's startup and settings through the GameTest harness: each test writes or
 * copies a config file, calls Start, drives the game with Run commands, and then checks the
 * greeting, money, save file, blips, subtitle and drawn frame.
 */
using System.IO;
using GTA;
using JobsV.Locations;
using Xunit;

namespace JobsV.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartGreetsSeedsTheSaveAndPlacesTenBlipsThatGoOnUnload()
        {
            // Values sit on every second line; here start money is 2500 and the save and load keys
            // are F5 and F6, which the greeting below echoes.
            File.WriteAllLines(ConfigFile, new[] { "", "true", "", "2500", "", "E", "", "true", "", "H", "", "F5", "", "F6", "", "true" });
            Start();

            Assert.Contains("Press ~y~F6~s~ to load previous JobsV save. Press ~y~F5~s~ to save.", Said());
            Assert.Equal(2500, Money);
            // A fresh save holds six lines.
            Assert.Equal(new[] { "0", "False", "False", "None", "0", "False" }, File.ReadAllLines(SaveFile));
            Assert.Equal(10, Host.Blips.Count);
            Assert.All(Host.Blips, b => Assert.True(b.Sprite == BlipSprite.Store && b.Color == BlipColor.Yellow && b.IsShortRange));
            Assert.Contains(Host.Blips, b => b.Position.X == College.Location.X && b.Position.Y == College.Location.Y);

            Run("quit");
            Assert.Empty(Host.Blips);
        }

        [Fact]
        public void StartMoneyIsLeftAloneWhenDisabled()
        {
            // The shipped default config leaves start money off, so the 300 set beforehand
            // survives Start.
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "JobsV.config"), ConfigFile);
            Run("money 300");
            Start();
            Assert.Equal(300, Money);
        }

        [Fact]
        public void SettingsHoldTheDefaultsWithoutAFileAndAreReadOnEveryUse()
        {
            Start();
            Run("money 9000");
            Goto(College.Location);
            Run("tick");
            Assert.Equal("~g~[JobsV] ~s~Press ~y~Enter~s~ to Purchase College Course", Host.Subtitle);
            Assert.Contains(Host.Frame, f => f.StartsWith("text \"Degree: No\""));

            // The config is rewritten mid-test and takes effect on the next tick without another
            // Start.
            File.WriteAllLines(ConfigFile, new[] { "", "false", "", "0", "", "E", "", "false", "", "K", "", "K", "", "F11", "", "false" });
            Run("tick");
            Assert.Equal("~g~[JobsV] ~s~Press ~y~E~s~ to Purchase College Course", Host.Subtitle);
            Assert.DoesNotContain(Host.Frame, f => f.StartsWith("text") || f.StartsWith("rect"));

            // Return was the old purchase key, so it now does nothing; E then buys the course for
            // 8000, taking money from 9000 to 1000, while the save file's third line still reads
            // False.
            Run("key Return");
            Assert.Equal(9000, Money);
            Run("key E");
            Assert.Equal(1000, Money);
            Assert.Equal("False", File.ReadAllLines(SaveFile)[2]);
        }
    }
}
