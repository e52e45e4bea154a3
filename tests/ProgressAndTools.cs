/*
 * Checks that saved state survives a fresh process, and runs the scene tools as menu commands,
 * reading their results off the game screens.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class ProgressAndTools
    {
        [Fact]
        public void Progress_is_kept_after_the_program_quits()
        {
            // Spends 40 of the starting 50 coins on Max Speed, watches two ads for Sport, then
            // finishes two missions with Classic. The second Play starts a new process on the same
            // prefs file.
            var s = new Session().Play("click Start", "click Upgrade", "click Parameter: Max Speed/UpgradeButton", "click Back", "click Next",
                "click SelectCarBtn", "click ShowAds", "click ShowAds", "click Close", "click Prew", "click SelectCarBtn", "click Level 1", "wait 1",
                "drive 0 0 100", "click Continue", "drive 60 0 100", "click Menu", "wait 1", "click Start", "click Next", "click SelectCarBtn");
            Assert.Contains("Coins:\n  \"110\"", s.Last);
            s.Play("click Start", "click Next", "click SelectCarBtn");
            Assert.Contains("Coins:\n  \"110\"", s.After(0));
            // Max Speed at level 2 gives 150 + 33.33 × 2/10 = 156.67.
            Assert.Contains("\"Max Speed\"\n  ValueSlider 156.67", s.After(0));
            Assert.Contains("car shown: Sport", s.After(1));
            Assert.Contains("[SelectCarBtn] \"Select\"", s.After(1));
            Assert.Contains("\"2/5\"", s.After(1));
            Assert.Contains("[Level 3] \"3\"", s.Last);
            Assert.Contains("[Level 4] (disabled)", s.Last);
        }

        [Fact]
        public void Editor_tools_make_and_order_missions_and_place_pivots()
        {
            // After(4) follows OrderByDistance and After(5) follows Cenerate, which renames the
            // missions, gives each a time and drops the third.
            var s = new Session().Play(Session.ToLevel1.Concat(new[] { "menu OrderByDistance", "menu Cenerate", "menu FindRenderers",
                "menu To Center", "menu To Down Center", "wait 1" }).ToArray());
            Assert.Contains(" mission 1: Mission_2 from Gas station to Bridge", s.After(4));
            Assert.Contains("mission 2: Mission_1 from Garage to Gas station", s.After(4));
            Assert.Contains(" mission 3: Mission_3", s.After(4));
            Assert.Matches("mission 1: Mission 1 from (Gas station to Bridge|Bridge to Gas station), time (0|180|240|300),", s.After(5));
            Assert.Matches("mission 2: Mission 2 from (Garage to Gas station|Gas station to Garage), time (0|180|240|300),", s.After(5));
            Assert.DoesNotContain("mission 3:", s.After(5));
            var all = string.Concat(s.Screens);
            Assert.Contains("made Pivot at (-4.50, 3.25, 0.00)", all);
            Assert.Contains("made Down Pivot at (-4.50, 0.00, 0.00)", all);
            // Takes each screen's first billboard line and keeps the distinct ones; more than one
            // means the billboard changed between screens.
            var billboard = s.Screens.Select(screen => screen.Split('\n').FirstOrDefault(line => line.StartsWith("billboard"))).Where(line => line != null).Distinct();
            Assert.True(billboard.Count() > 1);
        }
    }
}
