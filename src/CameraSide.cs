/*
 * Paints one letterbox bar made by CameraSetting. Init mirrors the pattern image so it faces the
 * bar's side, then applies the current stage's colour. While the component is enabled, it also
 * recolours on each stage change through GameManager's static callback. Jump and JumpKeyUp forward
 * button input to StageManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSide : MonoBehaviour {

    public Camera target;
    public Image pattern;

    public Color[] colors;

    private void OnEnable() {
        // Subscription happens only if a GameManager instance already exists at enable time;
        // otherwise this bar keeps its colour until it is next re-enabled.
        if (null != GameManager.Instance) {
            GameManager.ChangeStageCallback += ChangeColor;
        }
    }

    private void OnDisable() {
        if (null != GameManager.Instance) {
            GameManager.ChangeStageCallback -= ChangeColor;
        }
    }

    public void Init(int direct)
    {
        if (null == pattern)
        {
            return;
        }

        // Code 0 mirrors both axes and code 2 mirrors horizontally. Codes 1 and 3 set normal
        // scale, and any other value leaves the scale as it is but still applies the colour.
        switch (direct)
        {
            case 0:
                pattern.rectTransform.localScale = new Vector3(-1, -1, 1);
                break;
            case 1:
                pattern.rectTransform.localScale = new Vector3(1, 1, 1);
                break;
            case 2:
                pattern.rectTransform.localScale = new Vector3(-1, 1, 1);
                break;
            case 3:
                pattern.rectTransform.localScale = new Vector3(1, 1, 1);
                break;
        }

        if (null != GameManager.Instance)
        {
            ChangeColor(GameManager.Instance.GetStageIndex());
        }
    }

    public void ChangeColor(int index) {
        if (null == colors) {
            return;
        }

        // An index at or past the end of colors is ignored, so the bar keeps its previous colour.
        if (index < colors.Length) {
            if (null != target) {
                target.backgroundColor = colors[index];
            }

            if (null != pattern) {
                pattern.color = colors[index];
            }
        }
    }

    public void Jump()
    {
        StageManager.Instance.JumpKey();
    }

    public void JumpKeyUp()
    {
        StageManager.Instance.JumpKeyUp();
    }
}
