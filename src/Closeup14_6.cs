/*
 * Acts as the station view of the level. Tapping the door opens closeup 7 until the door has been
 * opened, and closeup 8 after that; tapping the locomotive opens closeup 9. Level14 calls the
 * public methods to show the connector and the electric line, and, after a ticket is accepted, to
 * open the door half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closeup14_6 : Closeup
{
    public static Closeup14_6 instance;
    public GameObject door, connector, electroLine;
    private bool doorOpen;
    private bool hasElectricity;
    private bool isConnected;

    public override void Init()
    {
        instance = this;
    }

    private void CollectTicket()
    {
        Inventory.instance.CollectItem("Room14Ticket", new Vector2());
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "doorTap":
                if(doorOpen)
                {
                    level.OpenCloseup(8);
                }
                else
                {
                    level.OpenCloseup(7);
                }
                break;
            case "locomotiveTap":
                level.OpenCloseup(9);
                break;
        }
    }

    public void LiftConnector()
    {
        isConnected = true;
        Invoke("FadeConnector", 0.5f);
    }

    private void FadeConnector()
    {
        connector.SetActive(true);
        Utils.FadeFrom(connector, 0f, 2f, 0f);
        Sounds.instance.Play("MachinePressLight");
    }

    public void StartElectricity()
    {
        hasElectricity = true;
        electroLine.SetActive(true);
    }

    public void OnTicketAccepted()
    {
        Invoke("OpenDoor", 0.5f);
    }

    private void OpenDoor()
    {
        Sounds.instance.Play("MotorClicking", 1f);
        Utils.Fade(door, 0f, 0.6f, 0f);
        // This flag is set only here, and it switches later door taps from closeup 7 to closeup 8.
        doorOpen = true;
    }
}
