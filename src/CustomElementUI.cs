/*
 * Serializable helpers that switch UI elements between an active and an inactive look through an
 * IsActive property. ColorTintText changes the text color. OutlineText also changes the outline
 * color, and ColorTintTextWithImage also changes an image's sprite and tint. ColorTintImage does
 * the same for an image on its own. Setting IsActive stores the flag and repaints at once, but
 * assigning the isActive field directly changes nothing on screen. The text, font and sprite
 * wrappers pass straight through to the component; they return null or do nothing when it is
 * unassigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ColorTintText
{
    public Text textUI = null;
    public bool isActive = true;
    public Color activeTextColor = Color.white;
    public Color deactiveTextColor = Color.black;

    /// <summary>
    /// Virtual so the subclasses can add their own visuals. Each override sets the text color again
    /// itself rather than calling this one.
    /// </summary>
    public virtual bool IsActive
    {
        get
        {
            return this.isActive;
        }

        set
        {
            this.isActive = value;
            if (this.textUI != null)
            {
                // Only the color changes here; the text and font are left alone.
                this.textUI.color = this.isActive ? this.activeTextColor : this.deactiveTextColor;
            }
        }
    }

    public string text
    {
        get
        {
            if (this.textUI != null)
            {
                return this.textUI.text;
            }
            else return null;
        }

        set
        {
            if (this.textUI != null)
            {
                this.textUI.text = value;
            }
        }
    }

    public Font font
    {
        get
        {
            if (this.textUI != null)
            {
                return this.textUI.font;
            }
            else return null;
        }

        set
        {
            if (this.textUI != null)
            {
                this.textUI.font = value;
            }
        }
    }
}

[Serializable]
public class OutlineText : ColorTintText
{
    public Outline outline = null;
    public Color activeOutlineColor = Color.black;
    public Color deactiveOutlineColor = Color.white;

    public override bool IsActive
    {
        get
        {
            return this.isActive;
        }

        set
        {
            this.isActive = value;
            if (this.textUI != null)
            {
                this.textUI.color = this.isActive ? this.activeTextColor : this.deactiveTextColor;
            }
            if (this.outline != null)
            {
                // The outline follows the same flag with its own pair of colors, which by default
                // are the reverse of the text colors.
                this.outline.effectColor = this.isActive ? this.activeOutlineColor : this.deactiveOutlineColor;
            }
        }
    }
}

[Serializable]
public class ColorTintTextWithImage : ColorTintText
{
    public Image imageUI = null;
    public Sprite activeSprite = null, deactiveSprite = null;
    public Color activeColor = Color.white, deactiveColor = Color.gray;

    public override bool IsActive
    {
        get
        {
            return this.isActive;
        }

        set
        {
            this.isActive = value;
            if (this.textUI != null)
            {
                this.textUI.color = this.isActive ? this.activeTextColor : this.deactiveTextColor;
            }
            if (this.imageUI != null)
            {
                // Sprites swap only when both are assigned, while the tint is applied either way.
                if (this.activeSprite != null && this.deactiveSprite != null)
                {
                    this.imageUI.sprite = this.isActive ? this.activeSprite : this.deactiveSprite;
                }
                this.imageUI.color = this.isActive ? this.activeColor : this.deactiveColor;
            }
        }
    }

    public Sprite sprite
    {
        get
        {
            if (this.imageUI != null)
            {
                return this.imageUI.sprite;
            }
            else return null;
        }

        set
        {
            if (this.imageUI != null)
            {
                this.imageUI.sprite = value;
            }
        }
    }
}

[Serializable]
public class ColorTintImage
{
    public Image imageUI = null;
    public Sprite activeSprite = null, deactiveSprite = null;
    public bool isActive = true;
    public Color activeColor = Color.white, deactiveColor = Color.gray;

    public virtual bool IsActive
    {
        get
        {
            return this.isActive;
        }

        set
        {
            this.isActive = value;
            if (this.imageUI != null)
            {
                // As with the text variant, a missing sprite of either state leaves the current
                // sprite in place.
                if (this.activeSprite != null && this.deactiveSprite != null)
                {
                    this.imageUI.sprite = this.isActive ? this.activeSprite : this.deactiveSprite;
                }
                this.imageUI.color = this.isActive ? this.activeColor : this.deactiveColor;
            }
        }
    }

    public Sprite sprite
    {
        get
        {
            if (this.imageUI != null)
            {
                return this.imageUI.sprite;
            }
            else return null;
        }

        set
        {
            if (this.imageUI != null)
            {
                this.imageUI.sprite = value;
            }
        }
    }
}
