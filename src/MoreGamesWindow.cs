/*
 * Holds the more-games window: both the download button and the image open the promo through Main.
 * The header is localized and upper-cased, with a smaller size for non-default fonts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MoreGamesWindow : BaseWindow
{
    public Button downloadButton, imageButton;
    public Text headerText;
    public Image promoImage;

    public override void Init()
    {
        base.Init();
        downloadButton.onClick.AddListener(() => { OpenMore(); });
        imageButton.onClick.AddListener(() => { OpenMore(); });

        headerText.font = Language.font2;
        string header = Language.GetText("continueAdventure");
        header = header.ToUpper();
        headerText.text = header;

        if (!Language.isDefaultFont)
        {
            headerText.fontSize = 29;
        }
    }

    void OpenMore()
    {
        Main.instance.OpenPromo();
        Sounds.instance.Play("UIClick");
    }
}
