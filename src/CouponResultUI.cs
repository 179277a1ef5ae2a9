/*
 * Shows the outcome of a coupon lookup: a localized success, failed or invalid message, plus up to
 * itemUI.Length reward slots. Show refreshes the coupon's availability through Init, fills each
 * slot with an icon and an optional count, and hides the unused slots. Submit grants the rewards
 * once through ReceiveItem, runs the close callback and hides the panel. isAction blocks repeat
 * Submit presses until the next Show.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CouponResultUI : MonoBehaviour
{
    public Text Description = null;
    public string successText;
    public string failedText;
    public string invalidText;
    public CouponItemUI[] itemUI = null;
    public string valueFormat;
    public bool IsEnable { get; private set; }

    private bool isAction = false;
    private Action closeCallback = null;
    private CouponInfo info = null;

    private void OnEnable()
    {
        this.IsEnable = true;
    }

    private void OnDisable()
    {
        this.IsEnable = false;
    }

    public void Show(CouponInfo couponInfo, Action callback = null)
    {
        this.isAction = false;
        this.closeCallback = callback;
        this.info = couponInfo;

        // A null info means no coupon matched the serial, so the invalid text is shown with every
        // slot hidden.
        if (this.info != null)
        {
            // Availability is checked again on each Show, so a coupon that was already used shows
            // the failed text and no items.
            this.info.Init();
            if (this.Description != null)
            {
                this.Description.font = Localization.Instance.GetFont();
                this.Description.text = (this.info.isAvailable) ? Localization.Instance.Get(this.successText) : Localization.Instance.Get(this.failedText);
            }

            if (this.itemUI != null)
            {
                for (int i = 0; i < this.itemUI.Length; i++)
                {
                    // Slots past the item count, or all slots when the coupon is unavailable, are
                    // hidden.
                    if (this.info.isAvailable && i < this.info.items.Count)
                    {
                        // Without a GameManager, an eligible slot is neither filled nor hidden and
                        // keeps whatever it showed before.
                        if (GameManager.Instance != null)
                        {
                            if (this.info.items[i].rewardItem == ItemType.Coin)
                            {
                                this.itemUI[i].icon.sprite = GameManager.Instance.iconGold;
                            }
                            else if (this.info.items[i].rewardItem == ItemType.Animal)
                            {
                                // rewardValue is used as the animal id here, not as a count.
                                this.itemUI[i].icon.sprite = GameManager.Instance.GetAnimalData(this.info.items[i].rewardValue).icon;
                            }

                            // Only coins show a count, and a count of 1 is left blank, so an animal
                            // or a single coin shows only its icon.
                            if (this.info.items[i].rewardItem == ItemType.Coin && this.info.items[i].rewardValue > 1)
                            {
                                // valueFormat receives the value as {0}. For example, "x{0}" with
                                // 100 gives "x100".
                                if (!String.IsNullOrEmpty(valueFormat))
                                {
                                    this.itemUI[i].count.text = String.Format(this.valueFormat, this.info.items[i].rewardValue);
                                }
                                else
                                {
                                    this.itemUI[i].count.text = this.info.items[i].rewardValue.ToString();
                                }
                            }
                            else
                            {
                                this.itemUI[i].count.text = String.Empty;
                            }
                            this.itemUI[i].group.SetActive(true);
                        }
                    }
                    else
                    {
                        this.itemUI[i].group.SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (this.Description != null)
            {
                this.Description.font = Localization.Instance.GetFont();
                this.Description.text = Localization.Instance.Get(this.invalidText);
            }

            if (this.itemUI != null)
            {
                for (int i = 0; i < this.itemUI.Length; i++)
                {
                    this.itemUI[i].group.SetActive(false);
                }
            }
        }

        this.gameObject.SetActive(true);
    }

    public void Submit()
    {
        // isAction is reset only by Show, so repeated presses grant rewards once.
        if (this.isAction)
            return;
        this.isAction = true;

        if (this.info != null)
        {
            this.info.ReceiveItem();
        }

        if (this.closeCallback != null)
        {
            this.closeCallback();
            this.closeCallback = null;
        }
        // The coupon is dropped, so nothing is granted again until Show provides a new one.
        this.info = null;
        this.gameObject.SetActive(false);
    }
}

/// <summary>
/// A set of per-slot widgets that can be set in the inspector: the group toggled on or off, the
/// icon image and the count text.
/// </summary>
[Serializable]
public class CouponItemUI
{
    public GameObject group;
    public Image icon;
    public Text count;

    public CouponItemUI()
    { }
}
