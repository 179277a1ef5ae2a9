using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The free-gift button: shows the time left until the gift (or READY), and when the gift is due
/// a click restarts the timer and opens the coin panel. Closing the panel marks the gold taken,
/// which lets the title offer a new hidden stage.
/// </summary>
public class FreeGiftButton : MonoBehaviour
{
    public Text text = null;
    public TitleManager titleManager = null;
    public string readyName = "READY";

    private void Update()
    {
        if (this.text != null)
        {
            this.text.text = string.Join(":", GameManager.Instance.RemainFreeGift(true, this.readyName));
        }
    }

    public void Click()
    {
        if (!GameManager.Instance.CheckFreeGift())
            return;

        GameManager.Instance.UpdateFreeGift();
        this.titleManager.freegoldUI.ShowCollect(() => GameManager.Instance.isGetFreeGold = true);
    }
}
