/*
 * Runs a 16-light puzzle laid out as four sides of four lights. Each light shows sprite 0 or 1 of
 * lightSprites, and currentCombo mirrors which one each renderer shows. A SwitchRotator passes its
 * renderer indexes to UpdateCombo, which rotates those sprites one step, refreshes the side lights
 * and compares the whole pattern with correctCombo. A full match reports "lightsBoxOpen" to the
 * level half a second later, and Reset restores the starting pattern.
 */
using UnityEngine;

public class Closeup15_2 : Closeup
{
    public static Closeup15_2 instance;

    public GameObject[] sideLights;

    public Sprite[] lightSprites;
    public SpriteRenderer[] renderers;

    private bool folderOpen;
    private bool suitcaseUnlocked;

    private int[] currentCombo;
    private int[] correctCombo;
    public override void Init()
    {
        // The start and target patterns both hold 16 entries, matching the 4 sides by 4 lights
        // that UpdateSideLights walks.
        instance = this; currentCombo = new int[] { 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0 };
        correctCombo = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0 };

        for (int i = 0, lenght = renderers.Length; i < lenght; i += 1)
        {
            renderers[i].sprite = lightSprites[currentCombo[i]];
        }
    }

    public void UpdateCombo(int[] indexes)
    {


        // Each listed renderer takes the next one's sprite and the last takes the first's; for
        // example, indexes {2,5,9} showing A,B,C end up showing B,C,A.
        Sprite swap = renderers[indexes[0]].sprite;

        for (int i = 0; i < indexes.Length; i += 1)
        {
            int ri = indexes[i];
            Sprite spriteToSet;
            if (i == indexes.Length - 1)
            {
                spriteToSet = swap;
            }
            else
            {
                spriteToSet = renderers[indexes[i + 1]].sprite;
            }

            renderers[ri].sprite = spriteToSet;
            // Storing the sprite's index in lightSprites keeps currentCombo directly comparable
            // with correctCombo.
            currentCombo[ri] = System.Array.IndexOf(lightSprites, spriteToSet);
        }

        UpdateSideLights();
        CheckComplete();
    }


    public void UpdateSideLights()
    {

        int sides = 4;
        int lightsPerSide = 4;

        for (int j = 0; j < sides; j += 1)
        {
            // Side j covers combo entries j*4 to j*4+3; for example, side 2 covers entries 8 to
            // 11.
            int start = j * lightsPerSide;
            int correct = 0;

            for (int i = start; i < start + lightsPerSide; i += 1)
            {

                if (currentCombo[i] == correctCombo[i])
                {
                    correct++;
                }


                // This runs after every light, so a side's final state is set on its fourth light:
                // on only when all four match.
                if (correct == 4)
                {
                    Sounds.instance.Play("Click", 0.6f, true, false); sideLights[j].SetActive(true);
                }
                else
                {
                    sideLights[j].SetActive(false);
                }
            }
        }
    }

    public void Reset()
    {
        currentCombo = new int[] { 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0 };

        for (int i = 0, lenght = renderers.Length; i < lenght; i += 1)
        {
            renderers[i].sprite = lightSprites[currentCombo[i]];
        }
        UpdateSideLights();
    }

    public void CheckComplete()
    {
        // In debug mode any switch move completes the puzzle at once.
        if (Main.debug)
        {
            LightsBoxPuzzlComplete();
        }
        else
        {

            for (int i = 0, lenght = correctCombo.Length; i < lenght; i += 1)
            {
                if (currentCombo[i] != correctCombo[i])
                {
                    return;
                }
            }
            LightsBoxPuzzlComplete();
        }
    }
    void LightsBoxPuzzlComplete()
    {
        Sounds.instance.Play("LeverPulled", 0.4f, true, false);
        // The half-second delay lets the lever sound play before the level reacts.
        Invoke("OnLightsBoxPuzzlComplete", 0.5f);
    }

    void OnLightsBoxPuzzlComplete()
    {
        level.CloseupAction("lightsBoxOpen");
    }
}
