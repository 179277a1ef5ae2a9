/*
 * Coupon data. CouponInfo holds a serial, a reward list and an availability flag, and
 * CouponItemInfo holds one reward. Init asks GameManager.CheckCoupon whether the serial is usable.
 * ReceiveItem grants each reward, appends the serial to the comma-separated UsedCoupon pref and
 * marks the coupon unavailable, so a second call grants nothing. CouponItemInfo.ToString builds a
 * label for a reward from a format string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CouponInfo
{
    public string serial;
    public List<CouponItemInfo> items;
    public bool isAvailable;

    public CouponInfo()
    { }

    public void Init()
    {
        if (GameManager.Instance != null)
        {
            this.isAvailable = GameManager.Instance.CheckCoupon(this.serial);
        }
        else
        {
            // Without a GameManager the coupon counts as available, but ReceiveItem still grants
            // nothing in that case.
            this.isAvailable = true;
        }
    }

    public void ReceiveItem()
    {
        if (this.isAvailable && GameManager.Instance != null)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                switch (this.items[i].rewardItem)
                {
                    case ItemType.Coin:
                        GameManager.Instance.AddCoin(this.items[i].rewardValue);
                        break;
                    case ItemType.Animal:
                        // rewardValue is the animal id, and an id with no data is skipped.
                        AnimalData animalData = GameManager.Instance.GetAnimalData(this.items[i].rewardValue);
                        if (animalData != null)
                        {
                            animalData.BuyAnimal();
                        }
                        break;
                    default: break;
                }
            }

            // Each used serial is followed by a comma. For example, an empty pref becomes "ABC,"
            // and then "ABC,XYZ,".
            string coupons = PlayerPrefs.GetString("UsedCoupon", String.Empty);
            coupons += this.serial + ",";
            PlayerPrefs.SetString("UsedCoupon", coupons);
            PlayerPrefs.Save();
            this.isAvailable = false;
        }
    }
}

[Serializable]
public class CouponItemInfo
{
    public ItemType rewardItem;
    public int rewardValue;

    public CouponItemInfo()
    {
    }

    /// <summary>
    /// The format gets the label as {0} and rewardValue as {1}. For example, "{1} {0}" with a coin
    /// reward of 100 gives "100 GOLD".
    /// </summary>
    public string ToString(string format)
    {
        string item = string.Empty;
        switch (this.rewardItem)
        {
            case ItemType.Coin: item = "GOLD"; break;
            case ItemType.Animal:
                if (GameManager.Instance != null)
                {
                    AnimalData animalData = GameManager.Instance.GetAnimalData(this.rewardValue);
                    if (animalData != null)
                    {
                        // The localized animal name is looked up through its nameCode. The
                        // fallback labels below are used when there is no data or no GameManager.
                        item = Localization.Instance.Get(animalData.nameCode);
                    }
                    else
                    {
                        item = "ANIMAL";
                    }
                }
                else
                {
                    item = "ANIMAL";
                }
                break;
            default: item = "UNKOWN"; break;
        }
        return String.Format(format, item, this.rewardValue);
    }
}
