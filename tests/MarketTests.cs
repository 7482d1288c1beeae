using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarketTests
{
    /// <summary>The market from the stages page and back; the Telegram coins given once, with the
    /// coins and the options flag saved.</summary>
    [Fact]
    public void TelegramCoinsGivenOnceAndSaved()
    {
        GameHost.Start(Play.NewFolder());
        GameHost.Wait(15);
        Play.Do("load Market Scene");
        int coins = GeneralScript.resourcesManagementInstance.GetCoinNumber();

        Play.Do("click Telegram Free Coins");
        Assert.Equal(StringsSource.linkTelegramChannel, StandIn.lastOpenedUrl);
        Assert.Equal(string.Empty + (coins + 500), Play.Find<Text>("Coin Text").text);
        Assert.Equal(coins + 500, Play.ReadSave().resourcesSave.coinNumber);
        OptionsSave options = OptionsStorageManager.ReadOptionsData();
        Assert.True(options.telegramFreeCoinActivated);
        Assert.False(options.instaFreeCoinActivated);

        Play.Do("click Telegram Free Coins");
        Assert.Equal(coins + 500, GeneralScript.resourcesManagementInstance.GetCoinNumber());
        Assert.Equal(coins + 500, Play.ReadSave().resourcesSave.coinNumber);
    }
}
