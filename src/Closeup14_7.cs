/*
 * Accepts the ticket at a slot. Tapping with "Room14Ticket" selected removes the ticket from the
 * inventory and shows it. Half a second later, the ticket tweens to (-0.34, 0.85) over 0.35 s.
 * When the tween ends, it calls OnTicketAccepted on this object, which reports "ticketAccepted" to
 * the level after another half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Closeup14_7 : Closeup
{
    public static Closeup14_7 instance;
    public GameObject ticket;

    public override void Init()
    {
        instance = this;
    }

    public override void Tapped(string tapId)
    {
        switch (tapId)
        {
            case "ticketTap":
                PlaceTicket();
                break;
        }
    }

    private void PlaceTicket()
    {
        if(Inventory.instance.GetSelectedItemType() == "Room14Ticket")
        {
            Inventory.instance.RemoveItemOfType("Room14Ticket");
            Sounds.instance.Play("Woosh");
            ticket.SetActive(true);
            Utils.FadeFrom(ticket, 0f, 0.25f, 0f);
            Invoke("TweenTicket", 0.5f);
        }
    }

    void TweenTicket()
    {
        iTween.MoveTo(ticket, iTween.Hash("x", -0.34f, "y", 0.85f, "time", 0.35f, "easeType", iTween.EaseType.easeInQuad, "oncomplete", "OnTicketAccepted", "oncompletetarget", gameObject));
    }

    void OnTicketAccepted()
    {
        Sounds.instance.Play("Spring");
        Invoke("OpenDoor", 0.5f);
    }

    void OpenDoor()
    {
        level.CloseupAction("ticketAccepted");
    }
}
