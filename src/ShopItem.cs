/*
 * Shop entry that sends taps on its buy button or thumbnail to the shop singleton. Init must run
 * once to attach the listeners; UpdateControls sets ownership, which Clicked reads to choose Buy
 * or ClickedOwnedItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public int id;
    public string headerTextId;
    public Button buyButton;
    public Button thumbButton;
    public Text headerText;
    public GameObject tick;
    private bool ownIt;

    public void Init()
    {
        headerText.font = Language.font2;
        buyButton.onClick.AddListener(() => { Clicked(); });
        thumbButton.onClick.AddListener(() => { Clicked(); });
    }

    void Clicked()
    {
        if (ownIt)
        {
            Shop.instance.ClickedOwnedItem(id);
        }
        else
        {
            Shop.instance.Buy(id);
        }
    }

    /// <summary>
    /// Defaults to not owned. Owned hides the buy button, disables the thumbnail button and shows
    /// the tick.
    /// </summary>
    public void UpdateControls(bool haveIt = false)
    {
        ownIt = haveIt;
        tick.SetActive(ownIt);
        buyButton.gameObject.SetActive(!ownIt);
        thumbButton.enabled = !ownIt;
        headerText.text = Language.GetText(headerTextId);
    }
}
