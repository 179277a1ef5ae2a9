/*
 * Shows a panel of coin buttons scattered over random grid cells inside the coins rect, and
 * credits GameManager as coins are collected one by one or all at once. ShowCollect builds the
 * grid, places and activates each coin, and adds up the remaining total. It also picks after how
 * many pickups an interstitial ad is scheduled. CollectCoin and CollectALL lower the total and
 * deactivate the panel, which makes OnDisable run the close callback. OnDestroy credits anything
 * still left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoinCollectUI : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance. ShowCollect sets it before activating the object,
    /// which stops OnEnable from building the panel a second time.
    /// </summary>
    public static bool IsEnable = false;
    public RectTransform coins = null;
    public Text totalText = null;
    public CoinCollectButton[] coinItem = null;
    public float gridSize = 38f;
    public string totalFormat = "{0}";
    public float AdsShowDelay = 0.3f;
    public bool isShowADs = false;

    private float width;
    private float height;
    private int gridX;
    private int gridY;
    private List<Vector2> grid;
    private int coinValue = 0;
    private int randAdsCoin = 0;
    private int getCount = 0;
    private Action closeCallback;

    private bool isStartADs = false;
    private bool isInvoke = false;

    private void OnEnable()
    {
        // Reached only when the object is enabled without going through ShowCollect, and then no
        // close callback is set.
        if (!IsEnable)
        {
            ShowCollect();
        }
    }

    private void OnDisable()
    {
        IsEnable = false;
        if (this.closeCallback != null)
        {
            this.closeCallback();
            this.closeCallback = null;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CollectALL();
        }
    }

    public void ShowCollect(Action callback = null)
    {
        this.closeCallback = callback;
        if (this.coins != null)
        {
            IsEnable = true;
            isStartADs = false;
            isInvoke = false;
            this.width = this.coins.rect.width;
            this.height = this.coins.rect.height;
            // For a 200x100 rect with gridSize 38, gridX is 5 and gridY is 2. The loops below then
            // add 6 * 3 = 18 points, including the far edges.
            this.gridX = (int)(this.width / this.gridSize);
            this.gridY = (int)(this.height / this.gridSize);

            this.grid = new List<Vector2>();
            for (int x = 0; x < this.gridX + 1; x++)
            {
                for (int y = 0; y < this.gridY + 1; y++)
                {
                    this.grid.Add(new Vector2(x, y) * this.gridSize);
                }
            }

            if (this.coinItem != null)
            {
                this.coinValue = 0;
                this.getCount = 0;
                for (int i = 0; i < this.coinItem.Length; i++)
                {
                    int[] randIndexes = MyUtils.SRandomNumbers(0, this.grid.Count, this.grid.Count);
                    Vector2 randPos = this.grid[randIndexes[UnityEngine.Random.Range(0, randIndexes.Length)]];
                    // The chosen cell is removed, and the grid points are distinct, so two coins
                    // never share a position.
                    this.grid.Remove(randPos);
                    this.coinValue += this.coinItem[i].coinValue;
                    this.coinItem[i].gameObject.SetActive(true);
                    // The grid starts at (0,0). Subtracting half the rect size spreads the coins
                    // around the anchor instead of off to one side.
                    this.coinItem[i].rectTransform.anchoredPosition = randPos - new Vector2(this.width / 2, this.height / 2);
                }
            }

            if (this.totalText != null)
            {
                this.totalText.text = string.Format(totalFormat, this.coinValue);
            }
        }

        if (this.isShowADs)
        {
            // Keeps the ad trigger away from the first and last quarter of the pickups. With 12
            // coins, randOffset is 3 and Range(3, 10) gives a count from 3 to 9, because the upper
            // bound is exclusive for integers.
            int randOffset = this.coinItem.Length / 4;
            this.randAdsCoin = UnityEngine.Random.Range(randOffset, this.coinItem.Length - randOffset + 1);
        }

        this.gameObject.SetActive(true);
    }

    public void CollectCoin(int value)
    {
        if (GameManager.Instance != null)
        {
            // The credit is capped at the remaining total. For example, with 5 left, a coin worth
            // 10 credits only 5.
            GameManager.Instance.AddCoin(Mathf.Min(value, this.coinValue));
        }
        this.coinValue -= value;

        if (this.isShowADs)
        {
            this.getCount++;
            // isInvoke makes sure the ad is scheduled at most once per ShowCollect.
            if (!isInvoke && this.getCount >= this.randAdsCoin)
            {
                Invoke("ShowADs", AdsShowDelay);
                isInvoke = true;
            }
        }

        // Reaching zero deactivates the panel, and OnDisable then runs and clears the close
        // callback.
        if (this.coinValue <= 0)
        {
            this.coinValue = 0;
            this.gameObject.SetActive(false);
        }

        if (this.totalText != null)
        {
            this.totalText.text = string.Format(totalFormat, this.coinValue);
        }
    }

    public void CollectALL()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.AddCoin(this.coinValue);
        }
        this.coinValue = 0;
        if (this.totalText != null)
        {
            this.totalText.text = string.Format(totalFormat, this.coinValue);
        }

        if (this.coinItem != null)
        {
            for (int i = 0; i < this.coinItem.Length; i++)
            {
                this.coinItem[i].gameObject.SetActive(false);
            }
        }

        if (this.isShowADs)
        {
            // Any pending ad from single pickups is replaced by one scheduled a second later.
            this.CancelInvoke("ShowADs");
            Invoke("ShowADs", 1f);
        }

        this.gameObject.SetActive(false);
    }

    private void ShowADs()
    {
        // isStartADs, reset in ShowCollect, limits each showing of the panel to one ad and pauses
        // sound until the ad's callback resumes it.
        if (isStartADs)
        {
            return;
        }

        isStartADs = true;
        GameManager.PauseSound();
        GameManager.Instance.ShowInterstitialAD((bool obj) =>
        {
            GameManager.ResumeSound();
        });
    }

    public void OnDestroy()
    {
        // Any uncollected total is credited when the panel is destroyed, then zeroed so it is not
        // credited twice.
        if (this.coinValue > 0)
        {
            if (GameManager.Instance != null)
            {
                GameManager.Instance.AddCoin(this.coinValue);
            }
            this.coinValue = 0;
        }
    }
}
