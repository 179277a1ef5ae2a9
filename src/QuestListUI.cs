using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest popup: shows the QuestManager's quest.
/// </summary>
public class QuestListUI : MonoBehaviour
{
    public Text questText = null;

    public bool IsOpen { get; private set; }

    private void OnEnable()
    {
        this.IsOpen = true;
    }

    private void OnDisable()
    {
        this.IsOpen = false;
    }

    private void Update()
    {
        // Closed after every Update of this frame, so the title does not take the same back key.
        if (this.IsOpen && Input.GetKeyDown(KeyCode.Escape))
        {
            Invoke("Close", 0f);
        }
    }

    public void Open()
    {
        if (this.questText != null)
        {
            this.questText.text = QuestManager.Instance.GetQuestText();
        }
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
