/*
 * Fills the how-to-play window with a localized, upper-cased header and body text, using the
 * language fonts.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay : BaseWindow
{
	public Text header;
	public Text body;

    public override void Init()
    {
        base.Init();

		header.font = Language.font2;
		body.font = Language.font1;

		header.text = Language.GetText("howToPlayHeader").ToUpper();
		body.text = Language.GetText("howToPlayText");
    }
}
