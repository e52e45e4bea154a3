/*
 * Drives a Session through menu and game commands as text, then reads the screen text recorded
 * after chosen commands and the log. Play puts Session.ToLevel1 in front of a test's own commands.
 * After(n) therefore takes a position in the whole list, ToLevel1 included. Last is the final
 * screen. Countdown pulls the timer text out of a screen for exact comparison.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The game scene's jobs, reached through the menu as a player does.</summary>
    public class GameJobs
    {
        /// <summary>
        /// Every test but the first starts from level 1 this way, so its own first command sits
        /// just after the ToLevel1 commands in After's numbering.
        /// </summary>
        static Session Play(params string[] commands) => new Session().Play(Session.ToLevel1.Concat(commands).ToArray());

        /// <summary>
        /// Captures the minutes:seconds inside the quoted Timer text: a screen holding Timer:\n
        /// "1:00" gives "1:00". With no timer it gives an empty string, as Groups[1] of a failed
        /// match is empty.
        /// </summary>
        static string Countdown(string screen) => Regex.Match(screen, "Timer:\n  \"(\\d+:\\d+)\"").Groups[1].Value;

        [Fact]
        public void Game_starts_the_chosen_mission_with_the_upgraded_car()
        {
            // Takes the menu path by hand instead of using ToLevel1, so that one Max Speed upgrade
            // is bought before the car is chosen and shows up as max speed 156.67.
            var s = new Session().Play("click Start", "click Upgrade", "click Parameter: Max Speed/UpgradeButton", "click Back",
                "click SelectCarBtn", "click Level 1", "wait 1");
            Assert.StartsWith("Game", s.Last);
            Assert.Contains("*mission 1:", s.Last);
            Assert.Contains("finish at (0.00, 0.00, 100.00)", s.Last);
            Assert.Contains("MissionDescription:\n  \"Drive to the gas station\"", s.Last);
            Assert.DoesNotContain("Timer:", s.Last);
            Assert.Contains("car Classic at (0.00, 0.00, 0.00): engine on, max speed 156.67", s.Last);
            Assert.Contains("camera TPS on Classic", s.Last);
            Assert.Contains("Interstitial shown", s.Log);
        }

        [Fact]
        public void Finish_pays_opens_the_next_level_and_offers_restart_continue_and_menu()
        {
            // Coins add up across finishes: 150 after the first finish of mission 1, 250 after
            // finishing it again, and 400 after mission 2.
            var s = Play("drive 0 0 100", "click Restart", "wait 1", "drive 0 0 100", "click Continue", "drive 60 0 100", "click Menu", "wait 1",
                "click Start", "click SelectCarBtn");
            Assert.Contains("WinPanel:\n  \"Mission complete\"", s.After(4));
            Assert.Contains("Coins:\n  \"150\"", s.After(4));
            Assert.Contains("time scale 0", s.After(4));
            Assert.Contains("car Classic at (0.00, 0.00, 0.00)", s.After(6));
            Assert.Contains("*mission 1:", s.After(6));
            Assert.Contains("finish at (0.00, 0.00, 100.00)", s.After(6));
            Assert.Contains("Coins:\n  \"250\"", s.After(7));
            Assert.Contains("*mission 2:", s.After(8));
            Assert.Contains("finish at (60.00, 0.00, 100.00)", s.After(8));
            Assert.Contains("\"Reach the bridge before time runs out\"", s.After(8));
            // Mission 2 opens with a full minute on the countdown, which the lose and pause tests
            // count down from.
            Assert.Equal("1:00", Countdown(s.After(8)));
            Assert.Contains("Coins:\n  \"400\"", s.After(9));
            Assert.StartsWith("Menu", s.After(11));
            Assert.Contains("[Level 3] \"3\"", s.Last);
            Assert.Contains("[Level 4] (disabled)", s.Last);
        }

        [Fact]
        public void Countdown_running_out_shows_the_lose_panel_once_and_restart_or_menu_play_on()
        {
            var s = Play("drive 0 0 100", "click Menu", "wait 1", "click Start", "click SelectCarBtn", "click Level 2", "wait 1",
                "wait 60", "click Restart", "wait 1", "wait 60", "click Menu", "wait 1", "click Start");
            // One waited second takes the mission 2 countdown from 1:00 to 0:59, so the clock runs
            // only while time scale is 1.
            Assert.Equal("0:59", Countdown(s.After(10)));
            Assert.Contains("LosePanel:\n  \"Time is out\"", s.After(11));
            Assert.Contains("time scale 0", s.After(11));
            Assert.Contains("time scale 1", s.After(12));
            Assert.Contains("*mission 2:", s.After(13));
            // Restart sets the countdown back: after one more second it reads 0:59 again, not a
            // carried-over value.
            Assert.Equal("0:59", Countdown(s.After(13)));
            Assert.Contains("time scale 1", s.After(13));
            Assert.Contains("LosePanel:", s.After(14));
            Assert.StartsWith("Menu", s.After(16));
            Assert.Contains("SelectCar:", s.Last);
        }

        [Fact]
        public void Pause_stops_time_and_offers_continue_restart_and_menu()
        {
            var s = Play("drive 0 0 100", "click Continue", "wait 1", "click Pause", "wait 5", "click Continue", "wait 2",
                "click Pause", "click Restart", "wait 1", "click Pause", "click Menu", "wait 1");
            Assert.Contains("PausePanel:", s.After(7));
            Assert.Contains("time scale 0", s.After(7));
            // The screens before and after a five-second wait while paused hold the same
            // countdown, because time scale 0 stops it.
            Assert.Equal(Countdown(s.After(7)), Countdown(s.After(8)));
            Assert.DoesNotContain("PausePanel:", s.After(9));
            Assert.Contains("time scale 1", s.After(9));
            Assert.Equal("0:56", Countdown(s.After(10)));
            Assert.StartsWith("Game", s.After(13));
            Assert.DoesNotContain("PausePanel:", s.After(13));
            Assert.Contains("time scale 1", s.After(13));
            Assert.StartsWith("Menu", s.Last);
        }

        [Fact]
        public void Camera_button_cycles_the_modes_and_sets_the_mobile_layout()
        {
            var s = Play("click Camera", "click Camera", "click Camera");
            // From the starting TPS mode, each Camera click moves to FPS, then FIXED, then TPS
            // again. Only FPS sets mobile layout 2.
            Assert.Contains("camera FPS on Classic, mobile layout 2", s.After(4));
            Assert.Contains("camera FIXED on Classic, mobile layout 0", s.After(5));
            Assert.Contains("camera TPS on Classic, mobile layout 0", s.After(6));
        }

        [Fact]
        public void Arrow_points_at_the_finish_pitched_down()
        {
            var s = Play("drive 10 0 50", "drive 0 0 100", "click Continue");
            Assert.Contains("arrow heading 0, pitch 325", s.After(3));
            // 348.7 is the compass bearing from (10, 0, 50) to the mission 1 finish at (0, 0,
            // 100): atan2(-10, 50) is about -11.3 degrees.
            Assert.Contains("arrow heading 348.7, pitch 325", s.After(4));
            // Heading 90 points along +x, from (0, 0, 100) toward the mission 2 finish at (60, 0,
            // 100).
            Assert.Contains("arrow heading 90, pitch 325", s.After(6));
        }

        [Fact]
        public void Map_opens_and_closes()
        {
            var s = Play("click Map", "click Close");
            Assert.Contains("Map:\n  \"Map\"\n  [Close]", s.After(4));
            // The check includes the newline so that it matches only the Map panel heading.
            Assert.DoesNotContain("Map:\n", s.After(5));
        }
    }
}
