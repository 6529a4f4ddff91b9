using OnePF;
using UnityEngine;

/// <summary>
/// On the object named "OpenIAB": buys a product through the billing service. A bought
/// "thispremium_pack" sets RemoveAds, which ProjectManager.isRemoveAdsPurchased reads.
/// </summary>
public class InAppBtn : MonoBehaviour {

    void OnEnable()
    {
        OpenIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
        OpenIAB.purchaseFailedEvent += OnPurchaseFailed;
    }

    void OnDisable()
    {
        OpenIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
        OpenIAB.purchaseFailedEvent -= OnPurchaseFailed;
    }

    public void PurchaseCall(string product)
    {
        OpenIAB.purchaseProduct(product);
    }

    void OnPurchaseSucceeded(Purchase purchase)
    {
        if (purchase.Sku == "thispremium_pack")
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }
    }

    void OnPurchaseFailed(string error)
    {
        Debug.Log("Purchase failed: " + error);
    }
}
