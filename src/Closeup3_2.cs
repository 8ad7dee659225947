/*
 * Runs the close-up that leads to the sign puzzle: tapping "puzzle" opens close-up 6. Fitting the
 * tube stops the steam, shows the activated state and unlocks the sign puzzle through
 * Closeup3_6.ActivateMe.
 */
using UnityEngine;

public class Closeup3_2 : Closeup
{
    public static Closeup3_2 instance;

    public GameObject tube;
    public GameObject activated;

    public ParticleSystem steam;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "puzzle":
                level.OpenCloseup(6);
                break;

        }
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "tubeTapArea")
        {
            // Disabled first so the tube can be fitted only once.
            component.Enable(false);
            tube.SetActive(true);
            Utils.FadeFrom(tube, 0, 0.2f);
            // Depends on Closeup3_6.instance, which is set only after that close-up's Init has
            // run.
            Closeup3_6.instance.ActivateMe();
            steam.enableEmission = false;
            activated.SetActive(true);
        }
    }
}
