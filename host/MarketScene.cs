/*
 * Builds the market scene: Register ties its name to BuildScene, which makes the menu script, its
 * three buttons, three coin packs with their labels, and the coin display.
 */
using UnityEngine;

/// <summary>"Market Scene": back and free-coin buttons, the coin packs (store data, shown with their
/// values) and the coin display.</summary>
public static class MarketScene
{
    public static void Register()
    {
        StandIn.RegisterScene(StringsSource.sceneNameMarketScene, BuildScene);
    }

    static void BuildScene()
    {
        MarketMenuScript market = Build.Add<MarketMenuScript>("Market Menu");
        market.freeCoinValue = 500;
        Transform page = market.transform;
        Build.Button("Back", page, market.OnBackButtonClick);
        Build.Button("Telegram Free Coins", page, market.OnTelegramFreeCoinButtonClick);
        Build.Button("Instagram Free Coins", page, market.OnInstagramFreeCoinButtonClick);

        // Each row is a pack's coins, then its price: the second pack gives 5000 coins for 20000.
        int[,] packs = { { 1000, 5000 }, { 5000, 20000 }, { 20000, 60000 } };
        for (int i = 0; i < packs.GetLength(0); i++)
        {
            BuyCoinButtonScript pack = Build.Add<BuyCoinButtonScript>("Coin Pack " + (i + 1), page);
            pack.coinsValue = packs[i, 0];
            pack.realPrice = packs[i, 1];
            // string.Empty + value turns the number into the label text.
            Build.Label("Coin Pack " + (i + 1) + " Coins", pack.transform, string.Empty + pack.coinsValue);
            Build.Label("Coin Pack " + (i + 1) + " Price", pack.transform, string.Empty + pack.realPrice);
        }

        market.coinUIScr = Build.Add<CoinUIScript>("Coin Display", page);
        // The display shows its value in the label that is set on the next line.
        market.coinUIScr.showCoinValue = true;
        market.coinUIScr.coinText = Build.Label("Coin Text", market.coinUIScr.transform);
    }
}
