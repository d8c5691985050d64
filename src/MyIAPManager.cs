using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases. Entry 0 removes the ads and unlocks every gun.
/// </summary>
public class MyIAPManager : MonoBehaviour
{
    public class PurchaseID
    {
        public string purchaseID;
    }

    public static PurchaseID[] purchaseIDController = { new PurchaseID { purchaseID = "remove_ads" } };

    public void BuyProductID(string productId, int index)
    {
        // Nothing changes unless the store reports the purchase as paid.
        if (!Billing.Purchase(productId))
        {
            Debug.Log("Purchase failed: " + productId);
            return;
        }

        if (index == 0)
        {
            Preferences.Instance.AdsRemoved = 1;
            PlayerPrefs.SetInt("Purchase", 1);
        }
    }
}
