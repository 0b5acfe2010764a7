using System.IO;
using System.Linq;
using GTA;
using Xunit;

namespace JobsV.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartGreetsSeedsTheSaveAndPlacesTenBlipsThatGoOnUnload()
        {
            File.WriteAllLines(ConfigFile, new[] { "", "true", "", "2500", "", "E", "", "true", "", "H", "", "F5", "", "F6", "", "true" });
            Start();

            Assert.Contains("Press ~y~F6~s~ to load previous JobsV save. Press ~y~F5~s~ to save.", Said());
            Assert.Equal(2500, Money);
            Assert.Equal(new[] { "0", "False", "False", "None", "0", "False" }, Saved);
            Assert.Equal(10, Host.Blips.Count);
            Assert.All(Host.Blips, b => Assert.True(b.Sprite == BlipSprite.Store && b.Color == BlipColor.Yellow && b.IsShortRange));
            Assert.Contains(Host.Blips, b => b.Position.X == -1636 && b.Position.Y == 181);

            Run("quit");
            Assert.Empty(Host.Blips);
        }
    }
}
