/*
 * Coordinates level 14 by turning action strings from its closeups into scene changes and into
 * calls on other closeups' static instances. Each closeup's Init must already have set its
 * instance before the matching action arrives. Both electricity and the train connection call
 * Closeup14_9.EnableLight, so whichever arrives second lights the lamp. Some steps run after a
 * delay, such as the one second between lifting the connector and showing closeup 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level14 : Level
{
    public GameObject boxCover, suitcaseCover, folderCover, zeppelin, electroLine;
    public bool hasElectricity;

    public override void InitLevel()
    {
        levelId = 14;
    }

    private void OnTweenComplete(GameObject zeppelinInstance)
    {
        Destroy(zeppelinInstance);
    }

    public override void CloseupAction(string action)
    {
        switch (action)
        {
            case "boxOpen":
                OnBoxOpen();
                break;
            case "suitcaseOpen":
                OnSuitcaseOpen();
                break;
            case "folderOpen":
                OnFolderOpen();
                break;
            case "UnlockPuzzleComplete":
                OnUnlockPuzzleComplete();
                break;
            case "ticketAccepted":
                OnTicketAccepted();
                break;
            case "keyPlaced":
                OnKeyPlaced();
                break;
            case "steeringUnlocked":
                OnSteeringUnlocked();
                break;
            case "electricPuzzleComplete":
                EnableCloseup(11, false);
                StartElectricity();
                // Disables closeup 11 and turns the electric line on, then returns to the main
                // camera a second later.
                Invoke("OpenMainCamera", 1f);
                break;
            case "connectorLifted":
                Invoke("OnConnectorLifted", 1f);
                break;
        }
    }

    private void OnConnectorLifted()
    {
        // Opens closeup 6, whose LiftConnector shows the connector half a second later.
        OpenCloseup(6);
        Closeup14_6.instance.LiftConnector();
        Closeup14_9.instance.OnTrainConnected();
        Closeup14_9.instance.EnableLight();
    }

    private void StartElectricity()
    {
        hasElectricity = true;
        electroLine.SetActive(true);
        Closeup14_6.instance.StartElectricity();
        Closeup14_9.instance.OnElectricityEnabled();
        Closeup14_9.instance.EnableLight();
    }

    private void OnKeyPlaced()
    {
        Closeup14_9.instance.OnKeyPlaced();
    }

    private void OnSteeringUnlocked()
    {
        OpenCloseup(9);
        Closeup14_9.instance.OnSteeringUnlocked();
    }

    private void OnTicketAccepted()
    {
        // Opens closeup 6 before its door-opening delay starts, so the door opens in that view.
        OpenCloseup(6);
        Closeup14_6.instance.OnTicketAccepted();
    }

    private void OnUnlockPuzzleComplete()
    {
        suitcaseCover.SetActive(false);
        OpenCloseup(1);
        Closeup14_1.instance.OnSmallBoxUnlocked();
    }

    private void OnBoxOpen()
    {
        boxCover.SetActive(false);
    }

    private void OnSuitcaseOpen()
    {
        suitcaseCover.SetActive(false);
    }

    private void OnFolderOpen()
    {
        folderCover.SetActive(false);
    }

    public override void GoBack()
    {
        // Hides the scheme hint in closeup 1 before the base back navigation runs.
        Closeup14_1.instance.Hide3SchemeHint();
        base.GoBack();
    }
}
