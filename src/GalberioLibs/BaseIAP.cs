using UnityEngine;

namespace GalberioLibs
{
    /// <summary>
    /// One store's billing, set up by IAP: keeps the manager to answer and the product ids.
    /// </summary>
    public abstract class BaseIAP : MonoBehaviour
    {
        public IAP iapManager;
        public string[] ProductIDs;
        public string[] NonConsumeIDs;

        public virtual void InitIAP(IAP iap, string[] itemIDs, string[] nonConsumeItems = null)
        {
            iapManager = iap;
            ProductIDs = itemIDs;
            NonConsumeIDs = nonConsumeItems;
        }

        public abstract void PurchaseItem(string itemID);

        public abstract void RestoreItems();

        public abstract IAPInfo findIAPInfoWithID(string productID);
    }
}
