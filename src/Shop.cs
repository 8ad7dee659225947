/*
 * Runs the shop window. items is indexed by position: 0 to 2 follow the three level packs, 3
 * follows remove-ads and 4 follows all-in. Buy and Restore show a wait popup and set
 * WindowManager.busy. Payments reports back through PurchaseResult or RestoreResult, which refresh
 * the item controls and either close the popup or show an error that Tapped can dismiss.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;

public class Shop : BaseWindow
{
    public static Shop instance;

    public ShopItem[] items;

    public GameObject popup;
    public Text popupText, paidText, paidTextAmazon;
    public Button popupButton, restoreButton;

    int id;

    public override void Init()
    {
        base.Init();
        instance = this;
        paidText.gameObject.SetActive(Language.isDefaultFont);

        for (int i = 0; i < items.Length; i++)
        {
            items[i].Init();
        }

        popupButton.onClick.AddListener(() => { Tapped(); });
        restoreButton.onClick.AddListener(() => { Restore(); });
        restoreButton.gameObject.SetActive(false);

        // On Amazon builds, the remove-ads item and the restore button are hidden, and the Amazon
        // paid text replaces the default one.
        if (Main.is_amazon)
        {
            items[3].gameObject.SetActive(false);
            restoreButton.gameObject.SetActive(false);
            paidTextAmazon.gameObject.SetActive(true);
            paidText.gameObject.SetActive(false);
        }

        UpdateItems();

        HidePopup();
    }

    void Restore()
    {
        ShowPopup(Language.GetText("pleaseWaitText"));
        Payments.instance.DoRestore();
    }

    void Tapped()
    {
        HidePopup();
        Sounds.instance.Play("UIClick");

    }

    public void UpdateItems()
    {
        items[0].UpdateControls(Model.haveLevelPack1);
        items[1].UpdateControls(Model.haveLevelPack2);
        items[2].UpdateControls(Model.haveLevelPack3);

        items[3].UpdateControls(Model.haveRemoveAds);
        items[4].UpdateControls(Model.haveAllIn);
    }

    internal void ClickedOwnedItem(int id)
    {
    }

    internal void Buy(int itemId)
    {
        ShowPopup(Language.GetText("pleaseWaitText"));
        Payments.instance.DoPurchase(itemId);
        Sounds.instance.Play("UIClick");
    }

    void MockPurchase()
    {
        Model.PurchaseComplete(Payments.instance.shopItems[id]);
        PurchaseResult();
    }

    void ShowPopup(string text)
    {

        // WindowManager.busy stays set until HidePopup, so other windows wait while a payment is
        // pending.
        WindowManager.instance.busy = true;
        popupButton.enabled = false;
        popup.SetActive(true);
        SetPopupText(text);
    }

    void HidePopup()
    {
      WindowManager.instance.busy = false;
        popupButton.enabled = false;
        popup.SetActive(false);
    }

    void SetPopupText(string text)
    {
        popupText.text = text;
    }

    /// <summary>
    /// LevelSelect is refreshed too, so a newly bought pack turns its levels from state 1 to
    /// playable at once.
    /// </summary>
    public void PurchaseResult(bool success = true)
    {
        UpdateItems();
        LevelSelect.instance.UpdateItems();

        if (success)
        {
            HidePopup();
        }
        else
        {
            SetPopupText(Language.GetText("somethingWrong"));
            // The popup button is enabled only on failure, so the wait message cannot be dismissed
            // while the request is still running.
            popupButton.enabled = true;
        }
    }

    public void RestoreResult(bool success = true)
    {
        UpdateItems();
        if (success)
        {
            HidePopup();
        }
        else
        {
            SetPopupText(Language.GetText("somethingWrong"));
            popupButton.enabled = true;
        }
    }
}
