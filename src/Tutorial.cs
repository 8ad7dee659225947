/*
 * Drives the level-one guided tutorial, the per-level intro story and the walkthrough help prompt
 * through one info box, a dimming blocker and a highlight circle. A numeric state selects the
 * current tutorial part. ShowTutorialPart advances it in response to taps, to inventory and level
 * events raised through EventManager, and to direct calls from level objects. maxState records the
 * furthest part reached, and guards compare against it so earlier parts are not replayed. Text is
 * typed out one character at a time by a coroutine, and Update eases blocker and box alpha toward
 * their targets. Init must run first to set the singleton and subscribe to events.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public static Tutorial instance;
    public GameObject infoBox;
    public GameObject blocker;
    public GameObject circle;
    public GameObject canvas;
    public GameObject radio;
    public Text textBox;
    /// <summary>
    /// Dimming strength used by most blocker rows; rows with 0.01 leave the screen nearly clear
    /// while the blocker stays active.
    /// </summary>
    private static float baseAlpha = 0.65f;
    /// <summary>
    /// Current and target alphas for blocker and box; Update moves each current value a fraction of
    /// the gap every frame.
    /// </summary>
    private float blockerAlpha;
    private float targetBlockerAlpha;
    private float boxAlpha;
    private float targetBoxAlpha;

    private string[] TUTORIAL_TEXTS = new string[] {
        "We are evacuating the last of the citizens with the zeppelins right now.",
        "Your only chance for survival is down the sewers...",
        "Try looking for the lever that opens the emergency shaft.",
        "There it is! Tap on an object to collect it.",
        "Something seems to be missing from it... tap the back button and look around for other useful items!",
        "Alright! Start looking around, there is no time to waste.",
        "This gear seems to fit the handle - tap on the handle to select it.",
        "Now tap the gear to combine the two items.",
        "Great, you should be able to open the emergency shaft with this and split out of here.",
        "Here's something interesting, check it out!",
        "Try sliding this to one side and then to the other.",
        "No wonder the wheel was jammed, select the bearing we found earlier.",
        "Now tap to place it in the socket!",
        "Excellent, it seems like you can access the generator now and deal with the cooling.",
        "You are almost there. But it seems you are missing something. Look around the room some more!"
    };

    /// <summary>
    /// Info box local position per tutorial part, indexed by state as {x, y}. ShowInfo applies a
    /// row only outside stories and only for states inside the table.
    /// </summary>
    private float [,] BOX_POSITIONS = new float [,] {
        { -65, -240},
        { -65, -240},
        { -200, -240},
        {94, -60},
        {94, -60},
        { -65, -240},
        { -65, -240},
        { -65, -240},
        { -65, -240},
        { -65, -240},
        {-65, 100}, //10
        { -65, -240},
        { -65, -240},
        { -65, -240},
        { -65, -240},
    };

    /// <summary>
    /// Blocker placement per part as {x, y, target alpha, mode}. Mode 1 uses the values as a local
    /// position; mode 0 treats them as a world position and shifts x left by 4. Parts 4, 6, 7 and
    /// 11 overwrite x and y at runtime with the world position of the back button or an inventory
    /// slot, and those four rows all use mode 0.
    /// </summary>
    private float[,] BLOCKER_SETTINGS = new float[,] {
        { -700, -700, 0.01f, 1 }, //0
        { -700, -700, 0.01f, 1 }, //1
        { 165, -135, baseAlpha, 1 },
        { -310, -225, baseAlpha, 1 }, //3
        { -210, -225, baseAlpha, 0 },
        { -710, -725, 0.01f, 1 },
        { -710, -725, baseAlpha, 0 },
        { -710, -725, baseAlpha, 0 },
        { -710, -725, 0.01f, 1 },
        { -8, 185, baseAlpha, 1 },
        { -75, -260, baseAlpha, 1 }, //10
        { -65, -240, baseAlpha, 0 },
        { -260, 32, baseAlpha, 1 },
        { -717, 717, 0.01f, 1 },
        { -717, 717, 0.01f, 1 }
    };

    string HELP_TEXT = "Need Help? Watch the walkthrough video now!";

    /// <summary>
    /// Must run before any other method. It sets the singleton, resets state to -1 so no part is
    /// active, hides the overlays and subscribes both event handlers. Non-default fonts get tighter
    /// line spacing and a smaller size.
    /// </summary>
    public void Init()
    {
        textBox.font = Language.font2;
        if (!Language.isDefaultFont)
        {
            textBox.lineSpacing = 0.9f;
            textBox.fontSize = 29;
        }
        HELP_TEXT = Language.GetText("walkthroughText");

        state = -1;
        maxState = -1;
        instance = this;
        infoBox.SetActive(false);
        blocker.SetActive(false);
        walkthroughButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);

        EventManager.OnInventoryEvent += HandleInventoryEvent;
        EventManager.OnLevelEvent += HandleLevelEvent;
    }

    /// <summary>
    /// Current tutorial part. It is -1 before start and 55 after Stop, and any value above 50 makes
    /// both event handlers ignore events.
    /// </summary>
    public int state = -1;
    /// <summary>
    /// Highest part shown so far. Guards compare it so that a later event cannot re-show a part
    /// already passed.
    /// </summary>
    public int maxState = -1;

    public bool isHelp;
    public bool isTutorial;
    public Button walkthroughButton;
    public Button closeButton;
    public Button helpButton;
    public Image helpButtonImage;

    /// <summary>
    /// The help button is disabled and dimmed to 40% opacity while a tutorial part or story is on
    /// screen.
    /// </summary>
    void UpdateHelpButton()
    {
        helpButton.enabled = !isTutorial && !isStory;
        Color c = helpButtonImage.color;
        c.a = (isTutorial || isStory) ? 0.4f : 1;
        helpButtonImage.color = c;
    }

    /// <summary>
    /// Resets every progress flag and alpha, then shows part 0; EndStory calls this after the
    /// level-one story.
    /// </summary>
    internal void StartTutorial()
    {
        state = -1;
        maxState = -1;
        blockerAlpha = 0;
        targetBlockerAlpha = 0;
        boxAlpha = 0;
        targetBoxAlpha = 0;
        brokenWheelRemoved = false;
        rotatorRight = false;
        isTutorial = false;
        gameObject.SetActive(true);
        Level.instance.EnableTapAreas(true);
        ShowTutorialPart(0);
    }

    string story = "";
    float textSpeed = 0.02f;
    /// <summary>
    /// Number of story pages per level, indexed by level number. For example, steps[8] is 3, so
    /// level 8 shows storyLevel8_1 through storyLevel8_3 before EndStory.
    /// </summary>
    int[] steps = new int [] { 0, 2, 1, 1, 1, 2, 2, 2, 3, 1, 1, 2, 1, 1, 1, 2 };

    public bool rotatorRight;
    bool brokenWheelRemoved;


    /// <summary>
    /// Marks the wheel removed. Once past part 5 and before part 12 have been reached, it jumps to
    /// part 11 if a Level1RoundGear is already held. Unlike the other paths to part 11, this one
    /// does not check rotatorRight.
    /// </summary>
    internal void RemoveBrokenWheel()
    {
        brokenWheelRemoved = true;
        if (state >= 5 && maxState < 12 &&
            Inventory.instance.GetSlotPositionOfType("Level1RoundGear") > -1)
        {
            ShowTutorialPart(11);
        }
    }

    /// <summary>
    /// Blocker alpha is zeroed at once, and part 13 follows 0.3 s later via the coroutine.
    /// </summary>
    internal void GearPut()
    {
        blockerAlpha = 0;
        targetBlockerAlpha = 0;
        StartCoroutine(ShowEndPart());
    }

    IEnumerator ShowEndPart()
    {
        yield return new WaitForSeconds(0.3f);
        ShowTutorialPart(13);
    }

    /// <summary>
    /// At part 10, a slider value past 0.7 or below 0.3 counts as moved to one side. The state
    /// becomes 11 without showing part 11, the overlay hides and the back button returns. For
    /// example, 0.75 passes and 0.5 does not.
    /// </summary>
    internal void SliderUpdate(float value)
    {
        if (state == 10)
        {
            if (value > 0.7 || value < 0.3)
            {
                state = 11;
                HideTutorial();
                LevelUI.instance.ShowBackButton();
            }
        }        
    }

    /// <summary>
    /// Records the rotator side. It shows part 11 when the state is at least 8, part 12 has not
    /// been reached, the wheel has been removed, the rotator is right and a round gear is held.
    /// </summary>
    internal void SetRotatorPosition(bool right)
    {
        rotatorRight = right;
        if (state >= 8 && maxState < 12 && 
            brokenWheelRemoved && rotatorRight &&
            Inventory.instance.GetSlotPositionOfType("Level1RoundGear") > -1)
        {
            ShowTutorialPart(11);
        }
    }
    /// <summary>
    /// Only level 1 with state 50 or lower is handled. The part-14 check returns early; the rest
    /// run in sequence, each against the state left by the one before.
    /// </summary>
    private void HandleLevelEvent(EventManager.LevelEventType type, Level level, object data)
    {
        if (level.levelId != 1 || state > 50) return;

        // Part 14 fires on opening closeup 4 after part 12, when no Level1HandleGear is in the
        // inventory and the closeup's rotator is unused.
        if (state >= 12 && maxState < 14 &&
            type == EventManager.LevelEventType.OpenCloseup && (int)data == 4 &&
            Inventory.instance.GetSlotPositionOfType("Level1HandleGear") == -1 &&
            !Closeup1_4.instance.usedRotator)
        {
            ShowTutorialPart(14);
            return;
        }

        if (state >= 8 &&
            type == EventManager.LevelEventType.OpenCloseup && (int)data == 5 && 
            maxState < 12 && brokenWheelRemoved && rotatorRight &&
            Inventory.instance.GetSlotPositionOfType("Level1RoundGear") > -1)
        {
            ShowTutorialPart(11);
        }

        // Closeups 6 and 2 map to parts 10 and 9 any time after part 5, until part 10 has been
        // reached. After part 9, closeup 6 still leads to 10, but after 10, closeup 2 no longer
        // shows 9.
        if (state >= 5 &&
            type == EventManager.LevelEventType.OpenCloseup && (int)data == 6 && 
            maxState < 10)
        {
            ShowTutorialPart(10);
        }

        if (state >= 5 &&
            type == EventManager.LevelEventType.OpenCloseup && (int)data == 2 &&
            maxState < 10)
        {
            ShowTutorialPart(9);
        }

        // Any back navigation at part 4 shows part 5.
        if (state == 4 && type == EventManager.LevelEventType.GoBack)
        {
            ShowTutorialPart(5);
        }

        if (state == 2 &&
            type == EventManager.LevelEventType.OpenCloseup && (int)data == 1)
        {
            //found handle
            ShowTutorialPart(3);
        }
    }

    /// <summary>
    /// Exponential ease: each frame the blocker covers 1/20 of the remaining gap and the box 1/10,
    /// snapping once within 0.02. For example, blocker 0 toward 0.65 goes to 0.0325, then about
    /// 0.0634. The fade speed therefore follows frame rate.
    /// </summary>
    void Update()
    {
        if (blocker.activeSelf)
        {
            blockerAlpha += (targetBlockerAlpha - blockerAlpha) / 20f;
            blockerAlpha = System.Math.Abs(targetBlockerAlpha - blockerAlpha) < 0.02 ?
                targetBlockerAlpha : blockerAlpha;
            Utils.SetGameObjectAlpha(blocker, blockerAlpha);        
        }

        if (infoBox.activeSelf)
        {
            boxAlpha += (targetBoxAlpha - boxAlpha) / 10f;
            boxAlpha = System.Math.Abs(targetBoxAlpha - boxAlpha) < 0.02 ?
                targetBoxAlpha : boxAlpha;
            Utils.SetGameObjectAlpha(infoBox, boxAlpha);
        }
    }

    /// <summary>
    /// Inventory counterpart of HandleLevelEvent, also ignored once state exceeds 50. The checks
    /// are ordered from later parts to earlier, so a part shown by one check cannot satisfy a check
    /// below it within the same event.
    /// </summary>
    public void HandleInventoryEvent(EventManager.InventoryEventType type, InventoryItem item)
    {
        if (state > 50) return;

        if (state == 11 && type == EventManager.InventoryEventType.Select && item.type == "Level1RoundGear" &&
            maxState > 10)
        {
            ShowTutorialPart(12);
        }

        if (state == 7 && type == EventManager.InventoryEventType.Combine)
        {
            ShowTutorialPart(8);
        }

        if (state == 6 && type == EventManager.InventoryEventType.Select && item.type == "Level1Handle"
            && Inventory.instance &&            
            Inventory.instance.GetSlotPositionOfType("Level1Gear") > -1)
        {
            ShowTutorialPart(7);
        }
        
        // Collecting the gear at any state after 5 shows part 6. This includes state 6, which
        // Tapped sets when leaving part 5.
        if (state > 5 && type == EventManager.InventoryEventType.Collect && item.type == "Level1Gear")
        {
            ShowTutorialPart(6);
        }
        
        if (state == 3 && type == EventManager.InventoryEventType.Collect && item.type == "Level1Handle")
        {
            ShowTutorialPart(4);
        }
    }

    /// <summary>
    /// Single tap handler with priority order. Text still typing completes instantly; otherwise
    /// story pages advance, then help closes, and only then does the tutorial state react. Parts 0
    /// and 1 chain forward on tap, part 5 hides and sets state 6, and parts 8, 13 and 14 restore
    /// the back button and hide. Other parts wait for events.
    /// </summary>
    public void Tapped()
    {
        if (writing)
        {
            FinishStory();
        }
        else if (isStory)
        {
            StepComplete();
        }
        else if (isHelp)
        {
            CloseHelp();
        }
        else
        {
            switch (state)
            {
                case 0:
                    {
                        ShowTutorialPart(1);
                        break;
                    }
                case 1:
                    {
                        ShowTutorialPart(2);
                        break;
                    }
                case 5:
                    {
                        state = 6;
                        HideTutorial();
                        break;
                    }
                case 8:
                    {
                        Level.instance.ShowBackButton();
                        HideTutorial();
                        break;
                    }
                case 13:
                    {
                        Level.instance.ShowBackButton();
                        HideTutorial();
                        break;
                    }
                case 14:
                    {
                        Level.instance.ShowBackButton();
                        HideTutorial();
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Shows blocker and circle at the BLOCKER_SETTINGS position for the current state or, when x
    /// is given, at local (x, y). The circle always copies the blocker's local position. Alpha
    /// starts at 0 and Update fades it in. Callers that pass coordinates set targetBlockerAlpha
    /// afterwards, since the table value would otherwise apply.
    /// </summary>
    void Block(int x = -1, int y = -1)
    {
        blocker.SetActive(true);
        circle.SetActive(true);
        if (!isStory && state < BLOCKER_SETTINGS.GetLength(0))
        {
            targetBlockerAlpha = BLOCKER_SETTINGS[state, 2];
        }
        Utils.SetGameObjectAlpha(blocker, 0);
        if (x == -1)
        {
            if (BLOCKER_SETTINGS[state, 3] == 1)
            {
                blocker.transform.localPosition = new Vector3(BLOCKER_SETTINGS[state, 0], BLOCKER_SETTINGS[state, 1], 0);
            }
            else
            {
                // Mode 0: the values are world coordinates, such as a recorded back-button
                // position, nudged 4 units left.
                blocker.transform.position = new Vector3(BLOCKER_SETTINGS[state, 0] - 4, BLOCKER_SETTINGS[state, 1], 0);
            }
        }
        else
        {
            blocker.transform.localPosition = new Vector3(x, y, 0);
        }
        circle.transform.localPosition = blocker.transform.localPosition;
    }

    /// <summary>
    /// Sets the state, marks a tutorial as showing and raises maxState, then runs per-part setup
    /// before showing the text and blocker. Localized keys are one-based, so part 0 shows
    /// tutorialText1.
    /// </summary>
    void ShowTutorialPart(int part = 0, bool instant = false)
    {
        state = part;
        isTutorial = true;
        UpdateHelpButton();
        if (state > maxState) maxState = state;

        switch (state)
        {
            case 3:
                {
                    Level.instance.HideBackButton();
                    break;
                }     
            case 4:
                {
                    Level.instance.ShowBackButton();
                    // Captures the live back-button world position into this mode-0 row so Block
                    // highlights it.
                    BLOCKER_SETTINGS[state, 0] = LevelUI.instance.backButton.transform.position.x;
                    BLOCKER_SETTINGS[state, 1] = LevelUI.instance.backButton.transform.position.y;
                    break;
                }
            case 6:
                {
                    Level.instance.HideBackButton();
                    // Highlights the first inventory slot; blocker and circle are reparented into
                    // the inventory's hierarchy.
                    Vector3 pos = Inventory.instance.items[0].transform.position;
                    BLOCKER_SETTINGS[state, 0] = pos.x;
                    BLOCKER_SETTINGS[state, 1] = pos.y;
                    blocker.transform.SetParent(Inventory.instance.gameObject.transform);
                    circle.transform.SetParent(Inventory.instance.gameObject.transform);
                    Inventory.instance.DeselectItem();
                    break;
                }
            case 7:
                {
                    // Needs a Level1Gear in the inventory; HandleInventoryEvent only reaches part
                    // 7 when GetSlotPositionOfType finds one.
                    int itemIndex = Inventory.instance.GetSlotPositionOfType("Level1Gear");
                    Vector3 pos = Inventory.instance.items[itemIndex].transform.position;
                    BLOCKER_SETTINGS[state, 0] = pos.x;
                    BLOCKER_SETTINGS[state, 1] = pos.y;
                    break;
                }
            case 8:
                {
                    blockerAlpha = 0;
                    targetBlockerAlpha = 0;
                    //make the tutorial appear on top of back button
                    blocker.transform.SetParent(canvas.transform);
                    // Moving each object to another parent and back to the canvas appends it as
                    // the canvas's last child. The order leaves blocker, then LevelUI, then this
                    // object at the end, so the tutorial draws over the level UI.
                    LevelUI.instance.gameObject.transform.SetParent(gameObject.transform);
                    LevelUI.instance.gameObject.transform.SetParent(canvas.transform);
                    gameObject.transform.SetParent(LevelUI.instance.gameObject.transform);
                    gameObject.transform.SetParent(canvas.transform);
                    circle.transform.SetParent(gameObject.transform);
                    break;
                }
            case 9:
                {
                    Level.instance.HideBackButton();
                    break;
                }
            case 10:
                {
                    Level.instance.HideBackButton();
                    break;
                }
            case 11:
                {
                    Level.instance.HideBackButton();
                    int itemIndex = Inventory.instance.GetSlotPositionOfType("Level1RoundGear");
                    Vector3 pos = Inventory.instance.items[itemIndex].transform.position;
                    BLOCKER_SETTINGS[state, 0] = pos.x;
                    BLOCKER_SETTINGS[state, 1] = pos.y;
                    blocker.transform.SetParent(Inventory.instance.gameObject.transform);
                    circle.transform.SetParent(Inventory.instance.gameObject.transform);
                    Inventory.instance.DeselectItem();
                    break;
                }
            case 12:
                {
                    blockerAlpha = 0;
                    targetBlockerAlpha = 0;
                    //make the tutorial appear on top of back button
                    blocker.transform.SetParent(canvas.transform);
                    // Same re-ordering as part 8, plus inventory input is disabled until part 13
                    // re-enables it.
                    LevelUI.instance.gameObject.transform.SetParent(gameObject.transform);
                    LevelUI.instance.gameObject.transform.SetParent(canvas.transform);
                    gameObject.transform.SetParent(LevelUI.instance.gameObject.transform);
                    gameObject.transform.SetParent(canvas.transform);
                    circle.transform.SetParent(gameObject.transform);
                    Level.instance.HideBackButton();
                    Inventory.instance.Enable(false);
                    break;
                }
            case 13:
                {
                    Inventory.instance.Enable(true);
                    break;
                }
            case 14:
                {
                    Level.instance.HideBackButton();
                    break;
                }
        }        

        ShowInfo(Language.GetText("tutorialText" + (part + 1)));
        Block();
    }

    /// <summary>
    /// Restarts the typing coroutine, stopping any other coroutine on this object. The box shows at
    /// full opacity at once and takes its position from BOX_POSITIONS outside stories. Callers such
    /// as ShowWalkthrough reposition it afterwards.
    /// </summary>
    void ShowInfo(string text)
    {
        StopAllCoroutines();
        StartCoroutine(PlayText(text));
        infoBox.SetActive(true);
        if (!isStory && state < BOX_POSITIONS.GetLength(0))
        {
            infoBox.transform.localPosition = new Vector3(BOX_POSITIONS[state, 0], BOX_POSITIONS[state, 1], 0);
        }
        targetBoxAlpha = 1;
        boxAlpha = 1;
        Utils.SetGameObjectAlpha(infoBox, 1);
        Sounds.instance.Play("RadioSound", 0.4f, false, false);
    }

    /// <summary>
    /// Appends one character every textSpeed seconds, so at 0.02 s 50 characters take about a
    /// second. writing stays true meanwhile, so Tapped calls FinishStory.
    /// </summary>
    IEnumerator PlayText(string text)
    {
        textBox.text = "";
        story = text;
        writing = true;
        for (int i = 0; i < story.Length; i++)
        {
            textBox.text += story[i];
            yield return new WaitForSeconds(textSpeed);
        }
        writing = false;
    }

    void FinishStory()
    {
        StopAllCoroutines();
        writing = false;
        textBox.text = story;
    }

    /// <summary>
    /// Sets the blocker target to 0 so it starts fading. A non-instant hide removes blocker and
    /// circle 0.1 s later through Invoke.
    /// </summary>
    void HideTutorial(bool instant = false)
    {
        isTutorial = false;
        UpdateHelpButton();
        infoBox.SetActive(false);
        targetBlockerAlpha = 0;
        if (instant)
        {
            Unblock();
        }
        else
        {
            Invoke("Unblock", 0.1f);
        }
    }

    void Unblock()
    {
        blocker.SetActive(false);
        circle.SetActive(false);
    }

    /// <summary>
    /// State 55 exceeds the 50 cutoff in both event handlers, so events are ignored until
    /// StartTutorial resets the state.
    /// </summary>
    internal void Stop()
    {
        state = 55;
        StopAllCoroutines();
        HideTutorial(true);
        walkthroughButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
        isHelp = false;
    }

    /// <summary>
    /// Refused while help, a story or a tutorial part is on screen. CancelTutorial first moves the
    /// state past the current prompt. The box and blocker then use fixed positions, with a
    /// near-invisible blocker.
    /// </summary>
    public void ShowWalkthrough()
    {
        if (isHelp || isStory || isTutorial) return;

        CancelTutorial();
        isHelp = true;
        ShowInfo(HELP_TEXT);
        infoBox.transform.localPosition = new Vector3(-65, -240, 0);
        Block(-700, -600);
        targetBlockerAlpha = 0.01f;
        walkthroughButton.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps the state onto the next milestone: -1 to 1 becomes 2, 2 to 5 becomes 6, 9 becomes 10,
    /// 10 becomes 11, and 11 to 13 becomes 14; 6 to 8 and 14 or above stay. For example, state 4
    /// becomes 6, so the back-navigation check for part 5 no longer matches.
    /// </summary>
    private void CancelTutorial()
    {
        if (state < 2) state = 2;
        else if (state < 6) state = 6;
        else if (state == 9) state = 10;
        else if (state == 10) state = 11;
        else if (state > 10 && state < 14) state = 14;
        circle.SetActive(false);
    }

    /// <summary>
    /// Hides the overlay with the delayed unblock and clears help mode, so Tapped routes to
    /// tutorial states again.
    /// </summary>
    public void CloseHelp()
    {
        HideTutorial();
        isHelp = false;
        walkthroughButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
        Sounds.instance.Play("UIClick", 1, false, false);
    }

    public void Watch()
    {
        CloseHelp();
        Game.instance.RequestWalkthrough();
        Sounds.instance.Play("UIClick", 1, false, false);
    }

    bool writing;
    bool isStory;
    int currentLevel;

    /// <summary>
    /// Starts the numbered story pages for a level. The blocker is placed at fixed coordinates with
    /// a near-invisible target, and the circle is hidden. Block reads no table entry here because
    /// isStory is already true and coordinates are given.
    /// </summary>
    public void StartStory(int level = 1)
    {
        currentLevel = level;
        isStory = true;
        UpdateHelpButton();
        infoBox.transform.localPosition = new Vector3(-65, -240, 0);
        Block(-700, -600);
        targetBlockerAlpha = 0.01f;
        circle.SetActive(false);
        step = 0;
        ShowNextStoryStep();
    }

    /// <summary>
    /// Pages are one-based: the first call shows storyLevel{level}_1.
    /// </summary>
    void ShowNextStoryStep()
    {
        step++;
        ShowInfo(Language.GetText("storyLevel" + currentLevel + "_" + step));
    }

    /// <summary>
    /// Ends when the page shown equals steps[currentLevel]. For example, level 1 has 2 pages: a tap
    /// on page 1 shows page 2, and a tap on page 2 ends the story.
    /// </summary>
    void StepComplete()
    {
        if (step == steps[currentLevel])
        {
            EndStory();
        }
        else
        {
            ShowNextStoryStep();
        }
    }

    /// <summary>
    /// Only level 1 chains into the tutorial; other levels just hide the overlay.
    /// </summary>
    void EndStory()
    {     
        Level.instance.justBack = true;
        isStory = false;
        UpdateHelpButton();
        HideTutorial(true);
        if (currentLevel == 1)
        {
            StartTutorial();
        }
    }

    /// <summary>
    /// One-based index of the story page shown.
    /// </summary>
    int step;
}
