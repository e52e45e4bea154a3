/*
 * Plays the menu through Session, one child process per Play, and checks the printed screens.
 * After(n) is the screen printed once command n (counted from zero) has run. A second Play on the
 * same Session reuses its prefs file, so coins and purchases carry over.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The menu jobs, played from the start program.</summary>
    public class MenuJobs
    {
        [Fact]
        public void Boot_shows_the_loading_screen_then_the_menu()
        {
            // With no commands only quit is sent, so just the loading screen and the menu are
            // printed.
            var s = new Session().Play();
            Assert.StartsWith("Loader", s.Screens[0]);
            Assert.Contains("Loading...", s.Screens[0]);
            Assert.StartsWith("Menu", s.Screens[1]);
            Assert.Contains("StartScreen:\n  \"Car Engine\"\n  [Start]", s.Screens[1]);
            Assert.DoesNotContain("Loading...", s.Screens[1]);
        }

        [Fact]
        public void Start_opens_the_car_browser_and_ToStart_goes_back_blending_the_camera()
        {
            // After(1) and After(3) follow each wait 1, when the camera blend has reached 1.00 at
            // the car browser and 0.00 back at the start screen.
            var s = new Session().Play("click Start", "wait 1", "click ToStart", "wait 1");
            Assert.Contains("SelectCar:", s.After(1));
            Assert.Contains("camera blend start 1.00", s.After(1));
            Assert.Contains("StartScreen:", s.After(3));
            Assert.Contains("camera blend start 0.00", s.After(3));
        }

        [Fact]
        public void Car_browser_walks_the_cars_both_ways_with_their_stats_price_and_lock()
        {
            // The three cars form a ring: the third Next returns to Classic, and Prew from Classic
            // wraps to Monster. At level 1 the sliders give Classic 150 + 33.33/10 = 153.33, and
            // Sport with a 1.1 bonus gives 165 + 3.33 = 168.33.
            var s = new Session().Play("click Start", "click Next", "click Next", "click Next", "click Prew");
            Assert.Contains("car shown: Classic", s.After(0));
            Assert.Contains("[SelectCarBtn] \"Select\"", s.After(0));
            Assert.DoesNotContain("\"Locked\"", s.After(0));
            Assert.Contains("\"Max Speed\"\n  ValueSlider 153.33 (0..250)", s.After(0));
            Assert.Contains("car shown: Sport", s.After(1));
            Assert.Contains("[SelectCarBtn] \"150\"", s.After(1));
            Assert.Contains("\"Locked\"", s.After(1));
            Assert.Contains("\"0/5\"", s.After(1));
            Assert.Contains("\"Max Speed\"\n  ValueSlider 168.33 (0..250)", s.After(1));
            Assert.Contains("car shown: Classic", s.After(3));
            Assert.Contains("car shown: Monster", s.After(4));
            Assert.Contains("[SelectCarBtn] \"1000\"", s.After(4));
        }

        [Fact]
        public void Select_takes_an_open_car_buys_a_locked_one_or_offers_ads_when_coins_are_short()
        {
            // The first four commands reach level 1 and the drive ends it. After(8) shows Sport
            // with 150 coins, exactly its price, so Select buys it and leaves 0.
            var s = new Session().Play(Session.ToLevel1.Concat(new[] { "drive 0 0 100", "click Menu", "wait 1", "click Start", "click Next", "click SelectCarBtn" }).ToArray());
            Assert.Contains("SlelectLevelScreen:", s.After(1));
            Assert.Contains("Coins:\n  \"150\"", s.After(8));
            Assert.Contains("SlelectLevelScreen:", s.Last);
            Assert.Contains("Coins:\n  \"0\"", s.Last);
            // With 0 coins left in the reused prefs, Monster at 1000 opens the ads popup instead
            // of the level list.
            s.Play("click Start", "click Next", "click Next", "click SelectCarBtn");
            Assert.Contains("AdsCounterPopup:", s.Last);
            Assert.Contains("[SelectCarBtn] \"1000\"", s.Last);
            Assert.DoesNotContain("SlelectLevelScreen:", s.Last);
        }

        [Fact]
        public void Five_watched_videos_unlock_the_car_for_one_mission()
        {
            // Commands 3 to 7 are the five ShowAds clicks, so After(3) shows one view and After(7)
            // shows five, where Unlock replaces ShowAds.
            var watch = Enumerable.Repeat("click ShowAds", 5);
            var s = new Session().Play(new[] { "click Start", "click Next", "click SelectCarBtn" }.Concat(watch)
                .Concat(new[] { "click Unlock", "click Level 1", "wait 1", "drive 0 0 100", "click Continue", "wait 1", "click Start", "click Next" }).ToArray());
            Assert.Contains("Progress 1 (0..5)", s.After(3));
            Assert.Contains("\"1/5\"", s.After(3));
            Assert.Contains("\"5/5\"", s.After(7));
            Assert.Contains("[Unlock]", s.After(7));
            Assert.DoesNotContain("[ShowAds]", s.After(7));
            Assert.Contains("SlelectLevelScreen:", s.After(8));
            Assert.Contains("car Sport", s.After(10));
            // Continue after the finished mission leads back to the menu, where Sport is locked
            // again with its ad count reset.
            Assert.StartsWith("Menu", s.After(13));
            Assert.Contains("[SelectCarBtn] \"150\"", s.Last);
            Assert.Contains("\"0/5\"", s.Last);
        }

        [Fact]
        public void Upgrade_raises_a_level_for_its_price_and_the_coins_label_follows()
        {
            // Coins start at 50 and Max Speed level 1 costs 1 × 40, leaving 10. The next level
            // costs 2 × 40 = 80, so the popup appears, and Yes adds 100 without upgrading.
            var s = new Session().Play("click Start", "click Upgrade", "click Parameter: Max Speed/UpgradeButton",
                "click Parameter: Max Speed/UpgradeButton", "click Yes", "click Back");
            Assert.Contains("Coins:\n  \"50\"", s.After(1));
            // Splitting gives one more piece than there are matches, so this counts four
            // parameters at level 1.
            Assert.Equal(4, s.After(1).Split("Level 1 (1..10)").Length - 1);
            Assert.Contains("\"Max Speed\"\n  Level 2 (1..10)", s.After(2));
            Assert.Contains("Coins:\n  \"10\"", s.After(2));
            Assert.Contains("\"Not Enouth Money watch ads from Get 100 Coins?\"", s.After(3));
            Assert.Contains("\"Max Speed\"\n  Level 2 (1..10)", s.After(3));
            Assert.Contains("Coins:\n  \"110\"", s.After(4));
            Assert.DoesNotContain("[Yes]", s.After(4));
            Assert.Contains("SelectCar:", s.After(5));
        }

        [Fact]
        public void Level_select_opens_levels_up_to_the_last_and_starts_the_game_at_one()
        {
            var s = new Session().Play("click Start", "click SelectCarBtn", "click Level 2", "click Level 1", "wait 1");
            Assert.Contains("[Level 1] \"1\"", s.After(1));
            Assert.Contains("[Level 2] (disabled)", s.After(1));
            // The complaint about the disabled Level 2 is printed before the next == header, so
            // Session's split files it under After(1).
            Assert.Contains("no button Level 2 to click", s.After(1));
            Assert.StartsWith("Game", s.Last);
            Assert.Contains("*mission 1:", s.Last);
        }
    }
}
