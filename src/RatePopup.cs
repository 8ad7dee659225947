/*
 * A rate-us popup: Init wires the rate and close buttons and localizes the text, Show drops the
 * box in from above while fading in a dimmed background, and Hide reverses both before
 * deactivating the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopup : MonoBehaviour
{
	public Image background;
	public Button rateButton;
	public Button closeButton;
	public GameObject box;
	public Text textBox;

	public void Init()
	{
		rateButton.onClick.AddListener(() => {
			Main.instance.RateUs();
		});
		
		closeButton.onClick.AddListener(() => {
			Hide();
		});

		
		textBox.font = Language.font2;
		textBox.text = Language.GetText("rateUsText");
	}
	
	public void Show()
	{

		gameObject.SetActive(true);
		SetBackgroundAlpha(0f);
		// Starts off-screen at y 760, so the move down to y 17 slides it into view.
		box.transform.localPosition = new Vector3(0f, 760f, 0f);

		iTween.MoveTo(box, iTween.Hash("y", 17, "isLocal", true, "time", 0.6f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.8f, "time", 0.4f, "easetype", iTween.EaseType.easeInCubic, "onupdate", "SetBackgroundAlpha", "onupdatetarget", gameObject));
	}


	void Hide()
	{
		// iTween calls Hidden on this object once the box has left, so the popup deactivates only
		// after the animation.
		iTween.MoveTo(box, iTween.Hash("y", 760, "isLocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Hidden", "oncompletetarget", gameObject));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.8f, "to", 0, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "SetBackgroundAlpha", "onupdatetarget", gameObject));
	}

	public void Hidden()
	{
		gameObject.SetActive(false);
	}
	
	public void SetBackgroundAlpha(float alpha)
	{
		Color col = background.color;
		col.a = alpha;
		background.color = col;
	}
}
