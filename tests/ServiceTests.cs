/*
 * Tests that play commands through Played and check the screen text, the printed log lines and
 * PlayerPrefs after shop, store, link, leaderboard, ad and popup commands. Most tests build a
 * Played with no folder, so each gets a fresh temporary data folder. Store.current is static and
 * read by the game, so the paid-store test swaps it and puts the default back in a finally block.
 * Test parallelization is off for the assembly, so no other test sees the swapped store meanwhile.
 */
using System;
using Billing;
using UnityEngine;
using Xunit;

/// <summary>
/// Play that reaches the services: shop, store, links, leaderboards, ads and popups.
/// </summary>
public class ServiceTests
{
    /// <summary>
    /// A store that is paid for everything and owns the removal of ads: set by the tests alone.
    /// </summary>
    private class PaidStore : Store
    {
        /// <summary>
        /// Reports every product as paid at once, inside the call, so the game has the result
        /// before Do returns.
        /// </summary>
        public override void Purchase(string productId, Action<string, bool> onResult) { onResult(productId, true); }
        /// <summary>
        /// Reports only the remove-ads product as owned.
        /// </summary>
        public override void Restore(Action<string> onOwned) { onOwned(ZIAPMgr.PRODUCT_REMOVEADS); }
    }

    [Fact]
    public void TheShopBuysWithEnoughEaglesThenUsesTheBird()
    {
        using (Played played = new Played())
        {
            played.Do("ShowShop");
            Assert.Contains("Shop/ShopBird0: IN USE", played.Screen);
            Assert.Contains("Shop/ShopBird3: 1500", played.Screen);

            // With no eagles, the price still shows and birdbought3 stays 0.
            played.Do("UseBird 3");
            Assert.Contains("Shop/ShopBird3: 1500", played.Screen);
            Assert.Equal(0, PlayerPrefs.GetInt("birdbought3"));

            // Worked numbers: 2000 eagles less the 1500 price leaves 500, and the button turns
            // from the price to USE.
            played.Do("AddCoins 2000", "UseBird 3");
            Assert.Contains("Shop/ShopBird3: USE", played.Screen);
            Assert.Contains("EaglesDown: 500 Eagles Down", played.Screen);

            // Using a bird that is already bought selects it and leaves the shop screen, so no
            // ShopBird lines remain.
            played.Do("UseBird 3");
            Assert.DoesNotContain("ShopBird", played.Screen);
            Assert.Equal(3, PlayerPrefs.GetInt("currentBird"));
        }
    }

    [Fact]
    public void AnUnpaidStoreChangesNothing()
    {
        using (Played played = new Played())
        {
            // Under the default store each request prints not paid, so ads stay, Removeads stays 0
            // and the eagle count stays 0.
            string printed = played.Do("RemoveAds", "BuyCoins", "RestoreAds");
            Assert.Contains("[store] removeads: not paid", printed);
            Assert.DoesNotContain("banner hidden", printed);
            Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
            Assert.Contains("EaglesDown: 0 Eagles Down", played.Screen);
        }
    }

    [Fact]
    public void APaidStoreRemovesAdsForGoodAndAddsEagles()
    {
        string dataPath;
        // Set before the Played is built, so the game uses the paid store for every command here.
        Store.current = new PaidStore();
        try
        {
            using (Played played = new Played())
            {
                // The folder is kept so a later Played starts from the same saved data.
                dataPath = played.m_dataPath;
                Assert.Contains("[ad] banner hidden", played.Do("RemoveAds"));
                Assert.Equal(1, ZAdsMgr.Instance.removeAds);
                // Once ads are removed, this command prints no popup line.
                Assert.DoesNotContain("[popup]", played.Do("ShowAdPopup Watch a video"));
                played.Do("BuyCoins");
                Assert.Contains("EaglesDown: 1500 Eagles Down", played.Screen);
            }
            // Reusing the folder, startup prints no banner line, which shows the removal was
            // saved.
            using (Played played = new Played(dataPath))
            {
                Assert.DoesNotContain("[ad] banner", played.Printed);
            }
            using (Played played = new Played())
            {
                // PaidStore.Restore reports remove-ads as owned, which sets Removeads to 1.
                played.Do("RestoreAds");
                Assert.Equal(1, PlayerPrefs.GetInt("Removeads"));
            }
        }
        finally
        {
            Store.current = new Store();
        }
    }

    [Fact]
    public void EachLinkOpensItsOwnAddress()
    {
        using (Played played = new Played())
        {
            ZGameMgr addresses = ZGameMgr.instance;
            // Each command prints "[open] " followed by its Android address field from ZGameMgr.
            Assert.Contains("[open] " + addresses.FOLLOWUS_URL_ANDROID, played.Do("FollowUs"));
            Assert.Contains("[open] " + addresses.LIKEUS_URL_ANDROID, played.Do("LikeUs"));
            Assert.Contains("[open] " + addresses.RATEUS_URL_ANDROID, played.Do("RateUs"));
            Assert.Contains("[open] " + addresses.MOREGAMES_URL_ANDROID, played.Do("MoreGames"));
        }
    }

    [Fact]
    public void TheLeaderboardShownIsTheModes()
    {
        using (Played played = new Played())
        {
            Assert.Contains("[leaderboard] LEADERBOARD_ID_LEVEL shown", played.Do("OpenLeaderboard"));
            // One ChangeMode switches from the level leaderboard to the quick one.
            Assert.Contains("[leaderboard] LEADERBOARD_ID_QUICK shown", played.Do("ChangeMode", "OpenLeaderboard"));
        }
    }

    [Fact]
    public void AFinishedRewardedVideoContinuesTheLevelAndNoPlaysNothing()
    {
        using (Played played = new Played())
        {
            Assert.Contains("[popup] Watch: a video  [0 Yes] [1 No]", played.Do("ShowRewardedAdPopup Watch a video"));
            // Answer 0 is the Yes button; the finished video turns the level text to Continue.
            Assert.Contains("[ad] video rewardedVideo shown", played.Do("answer 0"));
            Assert.Contains("LevelText: Continue", played.Screen);

            played.Do("ShowAdPopup Watch a video");
            // Answer 1 is No, so no video plays, and the popup closes, so a further answer finds
            // none.
            Assert.DoesNotContain("[ad] video", played.Do("answer 1"));
            Assert.Contains("no popup is showing", played.Do("answer 0"));
        }
    }

    [Fact]
    public void ANativeMessageCompletesWithYesOnAnyButton()
    {
        using (Played played = new Played())
        {
            MNDialogResult result = MNDialogResult.NO;
            // Create prints its popup at once, so the line is read from Printed rather than from a
            // Do result.
            MNAndroidMessage.Create("Hello", "There").OnComplete += answer => result = answer;
            Assert.Contains("[popup] Hello: There  [0 Ok]", played.Printed);
            // Button 3 is not listed, yet the message still completes with YES and its
            // AndroidPopUp object is gone.
            played.Do("answer 3");
            Assert.Equal(MNDialogResult.YES, result);
            Assert.False(GameObject.Find("AndroidPopUp"));
        }
    }

    [Fact]
    public void ClearingLevelFiveAsksForARatingOnce()
    {
        using (Played played = new Played())
        {
            // The level is saved before playing, so scoring 5 clears level five and prints the
            // rating popup.
            PlayerPrefs.SetInt("Level", 5);
            string printed = played.Do("ChangeMode", "ChangeMode", "ChangeMode", "Play", "Score 5");
            Assert.Contains("[popup] Rate Us", printed);
            Assert.Contains("[open] " + ZGameMgr.instance.RATEUS_URL_ANDROID, played.Do("answer 0"));
            Assert.Equal(1, PlayerPrefs.GetInt("isRateUs"));
        }
    }
}
