/*
 * A clickable coin that passes its coinValue to the assigned CoinCollectUI when GetCoin is called,
 * and does nothing when no UI is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCollectButton : MonoBehaviour
{
    /// <summary>
    /// GetComponent runs on every access, so nothing is cached.
    /// </summary>
    public RectTransform rectTransform
    {
        get { return this.GetComponent<RectTransform>(); }
    }

    public int coinValue = 0;
    public CoinCollectUI collectUI = null;

    public void GetCoin()
    {
        if (this.collectUI != null)
        {
            this.collectUI.CollectCoin(coinValue);
        }
    }
}
