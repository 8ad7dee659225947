/*
 * Star-alignment puzzle in which three sliders steer a star camera, and a solution hint fades in
 * as the slider pieces near fixed target positions. A blank sheet placed from the inventory goes
 * in and out of the machine with the button. If the hint's target alpha is above 0.5 when the
 * button is pressed, a later eject yields the printed sheet, which can be collected and freezes
 * the puzzle. StartPuzzle, called by the level once both prerequisites are met, reveals the
 * starfield and enables the sliders.
 */
using UnityEngine;

public class Closeup8_7 : Closeup 
{	
	public static Closeup8_7 instance;

	public GameObject starCamera;

	public GameObject solutionHint;

	public GameObject paperEmpty;
	public GameObject paperInside;
	public GameObject paperPrinted;

	public GameObject buttonPressed;
	public GameObject buttonUnpressed;

	public GameObject starfieldBlurred;
	public GameObject starfield3D;

	public GameObject SliderLeft;
	public GameObject SliderRight;
	public GameObject SliderTop;

	public UnityEngine.UI.Text coordinates1;
	public UnityEngine.UI.Text sideText1;
	public UnityEngine.UI.Text sideText2;
	public UnityEngine.UI.Text coordinates3;

	/// <summary>
	/// Target for the star camera; slider callbacks write its axes and UpdateChild eases the camera
	/// toward it.
	/// </summary>
	private Vector3 starfieldPosition = new Vector3(200, 200, 0);

	private float targetPositionTop = 1.246f;
	private float targetPositionLeft = -0.522f;
	private float targetPositionRight = -0.941f;

	private bool coordinatesMatched = false;

	private float hintIndex = 0;

	private bool paperPlaced;
	private bool paperIn;
	private bool paperPrintDone;

	private bool buttonDown;

	private float hintAlpha;
	private float hintTargetAlpha;

	public override void Init()
	{
		instance = this;

		Camera cam = starCamera.GetComponent<Camera>();

		Utils.SetGameObjectSpriteAlpha(solutionHint, hintAlpha);
	}

	public override void UpdateChild()
	{
		starCamera.transform.position = Vector3.Lerp(starCamera.transform.position, starfieldPosition, Time.deltaTime * 1.1f);

		// Each unit of slider distance from its target costs 5 in alpha; for example, a combined
		// distance of 0.1 gives a target alpha of 0.5, and beyond 0.2 it drops below zero.
		float totalDiff = Mathf.Abs(SliderTop.transform.localPosition.x - targetPositionTop) * 5;
		totalDiff += Mathf.Abs(SliderLeft.transform.localPosition.y - targetPositionRight) * 5;
		totalDiff += Mathf.Abs(SliderRight.transform.localPosition.y - targetPositionLeft) * 5;

		hintTargetAlpha = 1 - totalDiff;

		// Closes a tenth of the remaining gap each frame, so the hint fades rather than jumps.
		hintAlpha += (hintTargetAlpha - hintAlpha) / 10;
		
		Utils.SetGameObjectSpriteAlpha(solutionHint, hintAlpha);
	}

	public override void Tapped(string tapId)
	{
		switch(tapId)
		{
			case "button":
				HandleButtonTap();
				break;
			
			case "paper":
				HandlePaperTap();
				break;
		}
	}

	private void HandleButtonTap()
	{
		if (!paperPlaced)
		{
			Sounds.instance.Play("Deny", 0.6f, true, false);
			return;
		}

		// This check runs before the branches below, so a press while aligned with the sheet still
		// outside both inserts it and marks it printed; the next press then ejects the printed
		// sheet.
		if (!paperPrintDone && paperPlaced && hintTargetAlpha > 0.5f)
		{
			paperPrintDone = true;
		}

		if (paperPlaced && !paperIn)
		{
			paperIn = true;
			paperInside.SetActive(true);
			Utils.FadeFrom(paperInside, 0, 0.5f);
			Utils.Fade(paperInside, 1, 0.5f);
			Utils.Fade(paperEmpty, 0, 0.5f);

			ToggleButton();
		}
		else if (!paperPrintDone && paperIn)
		{
			paperIn = false;

			paperEmpty.SetActive(true);
			Utils.FadeFrom(paperEmpty, 0, 0.5f);
			Utils.Fade(paperEmpty, 1, 0.5f);
			Utils.Fade(paperInside, 0, 0.5f);

			ToggleButton();
		}
		else if (paperPrintDone && paperIn)
		{
			paperIn = false;
			paperEmpty.SetActive(false);

			paperPrinted.SetActive(true);

			Utils.FadeFrom(paperPrinted, 0, 0.5f);
			Utils.Fade(paperInside, 0, 0.5f);

			ToggleButton();

			// After printing, the button tap area and all three sliders are switched off.
			EnableTapArea("button", false);

			SliderLeft.GetComponent<Slider>().isEnabled = false;
			SliderRight.GetComponent<Slider>().isEnabled = false;
			SliderTop.GetComponent<Slider>().isEnabled = false;
		}

		Sounds.instance.Play("ButtonMech", 0.6f, true, false);
	}

	private void HandlePaperTap()
	{
		// Only the blank sheet item places paper; after printing, with the sheet out, a tap
		// collects the printed sheet instead.
		if (Inventory.instance.GetSelectedItemType() == "Room8sheetUnPrinted")
		{
			paperPlaced = true;
			paperEmpty.SetActive(true);

			Sounds.instance.Play("Paper", 0.6f, true, false);

			Inventory.instance.RemoveItemOfType("Room8sheetUnPrinted");
		}
		else if (paperPrintDone && !paperIn)
		{
			EnableTapArea("paper", false);
			paperPrinted.SetActive(false);
			Inventory.instance.CollectItem("Room8sheetPrinted", Utils.WorldToCanvasPosition(paperEmpty.transform.position), false);
		}
		else if (paperPlaced && !paperIn)
		{
		}
	}

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.name == "sliderLeft")
		{
			// The slider value is treated as a fraction of a full turn; for example, 0.125 rounds
			// to 45 degrees.
			float degrees = ParseValue(value);
			MoveVertical(value);
			UpdateVerticalCoordinates(degrees);
		}

		if (component.name == "sliderRight")
		{
			float degrees = ParseValue(value);
			MoveHorizontal(value);
			UpdateHorizontalCoordinates(degrees);
		}

		if (component.name == "sliderZoom")
		{
			hintIndex = value;
			ZoomForward(value);
			ShowCombo(value);
		}
	}

	private void ZoomForward(float value)
	{
		starfieldPosition.z = value * 400;
	}

	private void MoveVertical(float value)
	{
		starfieldPosition.y = value * 200;
	}

	private void MoveHorizontal(float value)
	{
		starfieldPosition.x = value * 200;
	}

	private void UpdateVerticalCoordinates(float value)
	{
		// Readings between 35 and 55 show as 40, so 45 degrees displays 320:40.
		if (value > 35 && value < 55)
		{
			value = 40;
		}
        coordinates1.text = (360 - value).ToString() + ":" + (value).ToString();
	}

	private void UpdateHorizontalCoordinates(float value)
	{
		// Readings between 85 and 110 show as 90, displaying 90:270.
		if (value > 85 && value < 110)
		{
			value = 90;
		}
		coordinates3.text = (value).ToString() + ":" + (360 - value).ToString();
	}

	private float ParseValue(float value)
	{
		return Mathf.Round(value * 360);
	}

	private void ToggleButton()
	{
		buttonDown = !buttonDown;
		buttonPressed.SetActive(buttonDown);
		buttonUnpressed.SetActive(!buttonDown);

		Sounds.instance.Play("Click", 0.6f, true, false);
	}

	private void ShowCombo(float value)
	{
	}

	private void CheckComplete()
	{
	}
	
	public void StartPuzzle()
	{
		starfieldBlurred.SetActive(false);
		sideText1.gameObject.SetActive(true);
		sideText2.gameObject.SetActive(true);
		starfield3D.SetActive(true);
		SliderLeft.GetComponent<Slider>().isEnabled = true;
		SliderRight.GetComponent<Slider>().isEnabled = true;
		SliderTop.GetComponent<Slider>().isEnabled = true;
		coordinates1.GetComponent<UnityEngine.UI.Text>().enabled = true;
		coordinates3.GetComponent<UnityEngine.UI.Text>().enabled = true;
	}

}
