using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene behind the GameManager's progress cover. It sits under the GameManager, so the
/// load outlives the scene it leaves.
/// </summary>
public class MoveScene : MonoBehaviour
{
    private bool isMoving = false;

    public void Move(string sceneName)
    {
        if (this.isMoving)
            return;
        StartCoroutine(this.Load(sceneName));
    }

    private IEnumerator Load(string sceneName)
    {
        this.isMoving = true;
        GameManager.Instance.ShowProgress(0f);
        GameManager.Instance.ClearMemory();

        AsyncOperation levelAsync = Application.LoadLevelAsync(sceneName);
        while (!levelAsync.isDone)
        {
            yield return null;
        }

        GameManager.Instance.HideProgress();
        this.isMoving = false;
    }
}
