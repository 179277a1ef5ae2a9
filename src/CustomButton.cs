/*
 * Copies a Button's interactable state onto extra graphics. A highlight object is shown only while
 * the button is interactable. With the ColorTint transition, each listed graphic takes the normal
 * or disabled color from its own ColorBlock. Update polls for a change and calls Sync, which
 * caches the state and repaints. ExecuteInEditMode makes this run in the editor as well.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CustomButtonUI : MonoBehaviour
{
    public Button targetButton = null;
    public GameObject highlight = null;
    public List<CustomGraphicInfo> graphics;
    /// <summary>
    /// The last state seen, compared in Update so repainting happens only on a change.
    /// </summary>
    private bool interactable;

    private void Start()
    {
        this.Sync();
    }

    private void Update()
    {
        if (this.targetButton != null && this.interactable != this.targetButton.interactable)
        {
            this.Sync();
        }
    }

    private void Sync()
    {
        if (this.targetButton == null)
            return;
        this.interactable = this.targetButton.interactable;

        this.UpdateGraphic();
    }

    private void UpdateGraphic()
    {
        if (this.targetButton == null)
            return;

        if (this.highlight != null)
        {
            this.highlight.SetActive(this.interactable);
        }

        // Graphic colors change only for ColorTint. Under other transitions, only the highlight
        // follows the state.
        if (this.targetButton.transition == Selectable.Transition.ColorTint)
        {
            // graphics is read without a null check, so the list must exist when the transition is
            // ColorTint.
            for (int i = 0; i < this.graphics.Count; i++)
            {
                if (this.graphics[i].targetGraphic != null)
                {
                    if (!this.interactable)
                    {
                        this.graphics[i].targetGraphic.color = this.graphics[i].colorBlock.disabledColor;
                    }
                    else
                    {
                        this.graphics[i].targetGraphic.color = this.graphics[i].colorBlock.normalColor;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The editor calls Reset when the component is added or reset, which fills in the Button on
    /// the same object.
    /// </summary>
    void Reset()
    {
        this.targetButton = this.GetComponent<Button>();
    }
}

[System.Serializable]
public class CustomGraphicInfo
{
    public Graphic targetGraphic = null;
    public ColorBlock colorBlock = ColorBlock.defaultColorBlock;

    public CustomGraphicInfo()
    {
        this.targetGraphic = null;
        this.colorBlock = ColorBlock.defaultColorBlock;
    }
}
