using UnityEngine;

namespace GalberioLibs
{
    /// <summary>
    /// In-app purchase manager: sets up the store of the platform (App Store on an iPhone, Google Play
    /// elsewhere) on its own object and passes its results on through the callbacks.
    /// </summary>
    public class IAP : MonoBehaviour
    {
        public System.Action<string> completeIAPCallback;
        public System.Action<string> failedIAPCallback;
        /// <summary>(non-consumable ids, consumable ids) owned by the player.</summary>
        public System.Action<string[], string[]> restoreIAPCallback;

        protected BaseIAP baseIAP;

        public void InitIAP(string[] skus, string[] nonConsumables)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                baseIAP = gameObject.AddComponent<CustomAppleIAP>();
            else
                baseIAP = gameObject.AddComponent<CustomGoogleIAB>();

            baseIAP.InitIAP(this, skus, nonConsumables);
        }

        public void RestoreProducts()
        {
            baseIAP.RestoreItems();
        }

        public void ConsumeProducts(string[] ids)
        {
            // Only Google Play keeps consumables to consume.
            CustomGoogleIAB google = baseIAP as CustomGoogleIAB;
            if (google != null)
                google.ConsumeItems(ids);
        }
    }
}
