/*
 * Stores a shadow on/off choice under the "ShadowEffect" PlayerPrefs key, passes it to GameManager
 * and shows the matching sprite. When no choice is saved yet, shadows default to off if the device
 * model appears inside any lowDevice entry. Toggle flips and saves the flag, then UpdateButton
 * reads it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowButton : MonoBehaviour
{
    public Image targetImage;
    public Sprite OnSprite;
    public Sprite OffSprite;
    public string [] lowDevice;

    /// <summary>
    /// True means shadows are off, saved as 1.
    /// </summary>
    private bool isNoShadow;
    private Button button;

    private void Start()
    {
        button = GetComponent<Button>();
        UpdateButton();
    }

    private void UpdateButton()
    {
        int defaultValue = 0;
        if(!PlayerPrefs.HasKey("ShadowEffect"))
        {
            string device = SystemInfo.deviceModel;
            print("User device Model : " + device);
            if(!string.IsNullOrEmpty(device) && lowDevice!= null)
            {
                for(int i=0;i<lowDevice.Length;i++)
                {
                    if(lowDevice[i].Contains(device))
                    {
                        defaultValue = 1;
                        break;
                    }
                }
            }
        }
        // A saved value always wins; defaultValue only matters while the key is missing.
        isNoShadow = (PlayerPrefs.GetInt("ShadowEffect", defaultValue) ==1);

        GameManager.Instance.ShadowSetting(!isNoShadow);

        // Without a Button on this object the sprite is not changed, but GameManager has already
        // been updated.
        if (button == null)
            return;

        if (targetImage != null)
        {
            if(!isNoShadow)
            {
                targetImage.sprite = OnSprite;
            }else
            {
                targetImage.sprite = OffSprite;
            }
        }
    }
    public void Toggle()
    {
        isNoShadow = !isNoShadow;
        PlayerPrefs.SetInt("ShadowEffect", isNoShadow ? 1 : 0);
        PlayerPrefs.Save();

        GameManager.Instance.ShadowSetting(!isNoShadow);
        // UpdateButton reads back the value just saved, so ShadowSetting is called twice on each
        // toggle.
        UpdateButton();
    }
}
