/*
 * Connects BaseIAP's purchase interface to Google Play billing through GoogleIAB calls and
 * GoogleIABManager events. InitIAP starts the billing service with iabKey; the billing-supported
 * event then queries inventory for ProductIDs. When that query succeeds, the product details and
 * owned purchases are stored and RestoreItems runs. A purchase goes through purchaseProduct, and
 * on success products listed in NonConsumeIDs complete at once. Other products are consumed first
 * and complete only when the consume event arrives. The game is told of results through
 * iapManager's complete, failed and restore callbacks. Handlers stay attached only while the
 * component is enabled, and the billing service is unbound when it is destroyed.
 */
using UnityEngine;
using GalberioLibs;
using System.Collections.Generic;

public class CustomGoogleIAB : BaseIAP {

    #region iab
    /// <summary>
    /// Google Play 라이선스 공개 키
    /// </summary>
    public string iabKey
        = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    
    /// <summary>
    /// 각종 이벤트에서 구분하기 위해 고유하게 해당 어플을 식별할 수 있는 값을 넣음. 임의 등록이 가능함.
    /// </summary>
    public string devPayload = "@AONEGCHOCOAPP";

    /// <summary>
    /// IAB에서 리턴해준 리스트
    /// </summary>
    List<GoogleSkuInfo> IABList;

    /// <summary>
    /// Owned purchases from the last successful inventory query; null until then, which
    /// RestoreItems treats as having nothing to restore.
    /// </summary>
    List<GooglePurchase> PurchaseItems;
    #endregion

    #region 이벤트 관련 설정 필요.
    /// <summary>
    /// Each handler added here is removed in OnDisable, so a disabled component receives no billing
    /// events.
    /// </summary>
    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void OnDestroy()
    {
        GoogleIAB.unbindService();
    }

    /// <summary>
    /// The base setup runs first, so ProductIDs and NonConsumeIDs are in place before billing
    /// starts and the inventory query reads them.
    /// </summary>
    public override void InitIAP(IAP iap, string[] itemIDs, string[] NonConsumeIDsItems = null)
    {
        base.InitIAP(iap, itemIDs, NonConsumeIDsItems);

        GoogleIAB.init(iabKey);
        GoogleIAB.setAutoVerifySignatures(true);
    }

    public override void PurchaseItem(string itemID)
    {
        //구매
        if (!string.IsNullOrEmpty(itemID))
        {
            bool checkID = false;

            // Only ids listed in ProductIDs are sent to the store. An empty or unknown id skips to
            // the failure callback below, which receives an empty string rather than the id.
            for (int i = 0; i < ProductIDs.Length; i++)
            {
                if (ProductIDs[i].Equals(itemID))
                {
                    checkID = true;
                    break;
                }
            }

            if (checkID)
            {
                // Returning here skips the failure callback; the outcome arrives later through the
                // purchase events.
                GoogleIAB.purchaseProduct(itemID, devPayload);
                return;
            }
        }

        if (null != iapManager.failedIAPCallback)
        {
            iapManager.failedIAPCallback(string.Empty);
        }
    }

    public override void RestoreItems()
    {
        if (null != PurchaseItems && PurchaseItems.Count > 0)
        {
            List<string> resultConsumeItems = new List<string>();
            List<string> resultNonConsumeItems = new List<string>();

            for (int i = 0; i < PurchaseItems.Count; i++)
            {
                // Purchases whose developerPayload differs from devPayload are left out of both
                // lists.
                if (PurchaseItems[i].developerPayload.Equals(devPayload))
                {
                    bool checkNonConsume = false;

                    if (null != NonConsumeIDs)
                    {
                        for (int n = 0; n < NonConsumeIDs.Length; n++)
                        {
                            if (NonConsumeIDs[n].Equals(PurchaseItems[i].productId))
                            {
                                checkNonConsume = true;
                                break;
                            }
                        }
                    }

                    // Anything not listed in NonConsumeIDs, including every purchase when
                    // NonConsumeIDs is null, counts as consumable.
                    if (!checkNonConsume)
                    {
                        resultConsumeItems.Add(PurchaseItems[i].productId);
                    }
                    else
                    {
                        resultNonConsumeItems.Add(PurchaseItems[i].productId);
                    }
                }
            }

            if (null != iapManager.restoreIAPCallback)
            {
                // Argument order is non-consumable ids first, then consumable ids.
                iapManager.restoreIAPCallback(resultNonConsumeItems.ToArray(), resultConsumeItems.ToArray());
            }
        }
        else
        {
            if (null != iapManager.restoreIAPCallback)
            {
                // No stored purchases, either because none are owned or because no query has
                // succeeded yet, is reported as two nulls rather than empty arrays.
                iapManager.restoreIAPCallback(null, null);
            }
        }
    }

    /// <summary>
    /// 인 앱 결제에 대한 상세 정보를 리턴해준다.
    /// </summary>
    /// <param name="productID"></param>
    /// <returns></returns>
    public override IAPInfo findIAPInfoWithID(string productID)
    {
        if (null != IABList)
        {
            // First SKU with a matching productId. The result is null when there is no match or
            // when inventory has not been loaded.
            GoogleSkuInfo result = IABList.Find(product => product.productId.Equals(productID));

            if (null != result)
            {
                // price takes the micro-unit amount, while priceLocale takes the store's formatted
                // price string.
                return new IAPInfo()
                {
                    title = result.title,
                    productIdentifier = result.productId,
                    description = result.description,
                    price = result.priceAmountMicros,
                    priceLocale = result.price,
                };
            }
        }

        return null;
    }

    public void ConsumeItems(string[] itemIDs)
    {
        // Sends the given ids to the store for consumption; this method raises no iapManager
        // callback itself.
        GoogleIAB.consumeProducts(itemIDs);
    }

    #region IAB 이벤트
    void billingSupportedEvent()
    {
        // Inventory is queried only after billing is confirmed as supported.
        GoogleIAB.queryInventory(ProductIDs);
    }

    void billingNotSupportedEvent(string error)
    {
        //오류
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        //이미 구매된 인 앱 조회 완료
        IABList = skus;
        // Both lists are replaced on every successful query, not merged.
        PurchaseItems = purchases;

        //우선 여기서 복원 처리 시작해준다.
        RestoreItems();
    }

    void queryInventoryFailedEvent(string error)
    {
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        //구매 후 검증을 위해서 나오는 단계
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        //구매 성공
        if (purchase.developerPayload.Equals(devPayload))
        {
            bool checkNonConsume = false;

            if (null != NonConsumeIDs)
            {
                for (int i = 0; i < NonConsumeIDs.Length; i++)
                {
                    if (NonConsumeIDs[i].Equals(purchase.productId))
                    {
                        checkNonConsume = true;
                        break;
                    }
                }
            }

            if (!checkNonConsume)
            {
                //소비성.
                GoogleIAB.consumeProduct(purchase.productId);
            }
            else
            {
                //비소비성 처리 완료.
                if (null != iapManager.completeIAPCallback)
                {
                    iapManager.completeIAPCallback(purchase.productId);
                }
            }
        }
        else
        {
            if (null != iapManager.failedIAPCallback)
            {
                iapManager.failedIAPCallback(string.Empty);
            }
        }

    }

    /// <summary>
    /// The error text and response code are dropped; the callback receives only an empty id.
    /// </summary>
    void purchaseFailedEvent(string error, int response)
    {
        //구매 실패.
        if (null != iapManager.failedIAPCallback)
        {
            iapManager.failedIAPCallback(string.Empty);
        }
    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        //재구매 처리 성공.
        if (null != iapManager.completeIAPCallback)
        {
            // This is where consumable purchases complete, using the consumed product's id.
            iapManager.completeIAPCallback(purchase.productId);
        }
    }

    void consumePurchaseFailedEvent(string error) 
    {
        //재구매 처리 실패.
        if (null != iapManager.failedIAPCallback)
        {
            iapManager.failedIAPCallback(string.Empty);
        }
    }
    #endregion
    #endregion
}
