/*
 * Reveals a pencil drawing when the pencil tap area is used; tapping the paper button does
 * nothing.
 */
using UnityEngine;

public class Closeup6_3 : Closeup {

	public static Closeup6_3 instance;
	public GameObject pencilDrawing;

	public override void Init () {
		instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
			case "paperBtn":
            break;
        }
    }


    void PuzzleComplete() {
		EnableTapArea ("paperBtn", false);


    }

	public override void ComponentAction(BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "pencilTapArea") {
			// The tap area is disabled first, so the drawing is revealed only once.
			component.Enable(false,true);
			pencilDrawing.SetActive (true);
			Utils.FadeFrom (pencilDrawing, 0, 0.2f, 0);
		}
	}
}
