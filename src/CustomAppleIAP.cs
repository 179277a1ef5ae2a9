/*
 * Store back end that fits the BaseIAP interface but sells nothing. Every purchase request is
 * reported back at once as failed, using the requested id. Restore does nothing, and product
 * lookup always returns null.
 */
using UnityEngine;
using GalberioLibs;

public class CustomAppleIAP : BaseIAP {

    public override void InitIAP(IAP iap, string[] itemIDs, string[] nonConsumeItems = null)
    {
        base.InitIAP(iap ,itemIDs, nonConsumeItems);
    }

    public override void PurchaseItem(string itemID)
    {
        if(null != iapManager.failedIAPCallback)
        {
            iapManager.failedIAPCallback(itemID);
        }
        return;
    }

    public override void RestoreItems()
    {
        return;
    }

    public override GalberioLibs.IAPInfo findIAPInfoWithID(string productID)
    {
        return null;
    }
}
