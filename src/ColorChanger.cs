/*
 * Fades a color from startColor to endColor by registering Apply as the Tween base's per-frame
 * callback. Apply writes the blended color to the renderer's material and to any UI Graphic on the
 * same object.
 */
using UnityEngine;

public class ColorChanger : Tween {
    public Color startColor = Color.white;
    public Color endColor = Color.white;

    Material material;
    UnityEngine.UI.Graphic graphic;


    /// <summary>
    /// Re-enabling restarts the fade from startColor, but only after the tween has applied once,
    /// since Reset without force does nothing before then.
    /// </summary>
    void OnEnable()
    {
        Reset();
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        ApplyAction = Apply;

        if (GetComponent<Renderer>() != null)
        {
            material = GetComponent<Renderer>().material;
        }

        if (graphic == null)
        {
            graphic = GetComponent<UnityEngine.UI.Graphic>();
        }
    }

    void Apply(float percentage)
    {
        float p = Mathf.Lerp(0f, 1f, percentage);
        Color c = Color.Lerp(startColor, endColor, p);

        if (material != null)
        {
            material.color = c;
        }

        if (graphic != null)
        {
            graphic.color = c;
        }
    }
}
