/*
 * Closeup where a key goes into a keyhole and is turned. Any action from the keyHole component
 * shows the key and reports keyPlaced. The key counts only a snap that lands on its second snap
 * angle.
 */
using UnityEngine;

public class Closeup14_10 : Closeup
{
    public static Closeup14_10 instance;
    public GameObject key;

    public override void Init()
    {
        instance = this;
    }

    public override void ComponentAction(BaseComponent component, float value, string action = "")
    {
        if (component.gameObject.name == "keyHole")
        {
            key.SetActive(true);
            level.CloseupAction("keyPlaced");
        }
        if (component.gameObject.name == "key")
        {
            // Rotator sets the snap value to an entry taken from snapAngles, so this exact float
            // comparison can match. Disabling the Rotator then stops any further turning.
            if (action == "snap" && value == key.GetComponent<Rotator>().snapAngles[1])
            {
                Sounds.instance.Play("unlock", 1f, true);
                key.GetComponent<Rotator>().enabled = false;
                level.CloseupAction("steeringUnlocked");
            }
        }
    }
}
