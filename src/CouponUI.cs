/*
 * Takes a serial from the input field, finds the first coupon in the list whose serial matches it
 * exactly, and passes the match, or null, to CouponResultUI, whose close callback clears the input
 * field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CouponUI : MonoBehaviour
{
    public InputField inputField = null;
    public CouponResultUI resultUI = null;
    public List<CouponInfo> coupons;

    private string serialCode = String.Empty;

    public void InputCoupon(string result)
    {
        this.serialCode = result;
        this.Submit();
    }

    public void Submit()
    {
        // An empty serial is only logged, and no result panel opens.
        if (!String.IsNullOrEmpty(this.serialCode))
            this.CheckCoupon(this.serialCode);
        else
            Debug.Log("Empty <color=#ff0000>Serial Number</color>");
    }
    public void CheckCoupon(string serial)
    {
        // Without a coupons list, nothing is looked up or shown.
        if (this.coupons != null)
        {
            // Find returns null when no serial matches, and Show then displays the invalid
            // message. string.Equals here is an exact, case-sensitive comparison.
            CouponInfo coupInfo = this.coupons.Find((CouponInfo coupon) =>
            {
                return coupon.serial.Equals(serial);
            });

            if (this.resultUI != null)
            {
                this.resultUI.Show(coupInfo, () =>
                {
                    if (this.inputField != null)
                    {
                        this.inputField.text = String.Empty;
                    }
                });
            }
        }
    }
}
