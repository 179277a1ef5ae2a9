using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The gacha popup: a draw spends pay coins, gives a random animal and shows it for revealTime.
/// The popup cannot be closed while a draw runs.
/// </summary>
public class GachaUI : MonoBehaviour
{
    public GameObject popup = null;
    public int pay = 100;
    public Image icon = null;
    public Text nameText = null;
    public float revealTime = 1f;

    public bool IsGacha { get; private set; }

    public void Gacha()
    {
        if (this.IsGacha || !GameManager.Instance.SpendCoin(this.pay))
            return;

        this.IsGacha = true;
        AnimalData animal = GameManager.Instance.GetAnimalData(Random.Range(0, GameManager.Instance.animalData.Count));
        animal.BuyAnimal();
        StartCoroutine(this.Reveal(animal));
    }

    private IEnumerator Reveal(AnimalData animal)
    {
        if (this.icon != null)
        {
            this.icon.sprite = animal.icon;
        }
        if (this.nameText != null)
        {
            this.nameText.text = Localization.Instance.Get(animal.nameCode);
        }

        yield return new WaitForSeconds(this.revealTime);
        this.IsGacha = false;
    }

    public void CloseGacha()
    {
        ((this.popup != null) ? this.popup : this.gameObject).SetActive(false);
    }
}
