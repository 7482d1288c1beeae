/*
 * Goes from the main menu through the stages page to the market, takes the Telegram free coins
 * twice and returns with Back. It checks the link that was opened, the coin label, the saved coin
 * count and both free-coin flags in the options save, so the reward is counted only once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarketTests
{
    /// <summary>From the stages page to the market and back; the Telegram coins given once, with
    /// the coins and the options flag saved.</summary>
    [Fact]
    public void TelegramCoinsGivenOnceAndSaved()
    {
        Play.StartToMenu();
        Play.Do("click Play");
        Play.Do("click Coins");
        Assert.Equal(StringsSource.sceneNameMarketScene, StandIn.ActiveSceneName);
        // Reading the live count first means the test does not depend on the starting balance.
        int coins = GeneralScript.resourcesManagementInstance.GetCoinNumber();

        Play.Do("click Telegram Free Coins");
        Assert.Equal(StringsSource.linkTelegramChannel, StandIn.lastOpenedUrl);
        // Appending the int to an empty string gives its plain decimal text, so a default balance
        // of 500 is expected to show as "1000".
        Assert.Equal(string.Empty + (coins + 500), Play.Find<Text>("Coin Text").text);
        Assert.Equal(coins + 500, Play.ReadSave().resourcesSave.coinNumber);
        OptionsSave options = OptionsStorageManager.ReadOptionsData();
        Assert.True(options.telegramFreeCoinActivated);
        Assert.False(options.instaFreeCoinActivated);

        // On the second click, both the live count and the saved count must stay at coins + 500.
        Play.Do("click Telegram Free Coins");
        Assert.Equal(coins + 500, GeneralScript.resourcesManagementInstance.GetCoinNumber());
        Assert.Equal(coins + 500, Play.ReadSave().resourcesSave.coinNumber);

        Play.Do("click Back");
        Assert.Equal(StringsSource.sceneNameStagesScene, StandIn.ActiveSceneName);
        Assert.Empty(StandIn.exceptions);
    }
}
