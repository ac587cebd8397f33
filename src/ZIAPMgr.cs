/*
 * Starts store purchases and restores, and routes each result through OnPurchase. For a paid
 * remove-ads product it saves the Removeads flag, updates ZAdsMgr and hides the banner. For the
 * coins product it adds m_coinsPerPurchase coins to the game.
 */
using Billing;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Buys through the store; only a paid answer changes anything.
/// </summary>
public class ZIAPMgr : ZSingleton<ZIAPMgr>
{
    public const string PRODUCT_REMOVEADS = "removeads";
    public const string PRODUCT_COINS = "coins";
    public int m_coinsPerPurchase = 1500;

    public void PurchaseRemoveAds()
    {
        Store.current.Purchase(PRODUCT_REMOVEADS, OnPurchase);
    }

    public void PurchaseCoins()
    {
        Store.current.Purchase(PRODUCT_COINS, OnPurchase);
    }

    public void RestorePurchases()
    {
        // A restored product is treated as paid, so a restore replays the same effects as a
        // purchase.
        Store.current.Restore(product => OnPurchase(product, true));
    }

    private void OnPurchase(string product, bool paid)
    {
        if (!paid)
        {
            return;
        }

        // A product matching neither name changes nothing.
        if (product == PRODUCT_REMOVEADS)
        {
            PlayerPrefs.SetInt("Removeads", 1);
            PlayerPrefs.Save();
            ZAdsMgr.Instance.removeAds = 1;
            Advertisement.Banner.Hide();
        }
        else if (product == PRODUCT_COINS)
        {
            GameScene.instance.AddCoins(m_coinsPerPurchase);
        }
    }
}
