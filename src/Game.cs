/*
 * Runs a play session: it starts levels through Main, records completion and routes between the
 * level, the level select and the main menu. Ads calls AdComplete whenever any ad ends.
 * adFromWalkthrough then decides whether that leads to the walkthrough video or back to Main's
 * between-level flow. Init sets the static instance, so it must run before anything uses
 * Game.instance.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public static Game instance = null;
    public static bool showAdAfterLevel = false;
	public static bool levelDone = false;
	public bool busy;
    private int level;
    public Canvas uiCanvas;    
    public Camera levelCamera;
    public Tutorial tutorial;
    public LevelUI ui;

    public GameObject videoObject;
    public UniWebView webView;

    public bool adFromWalkthrough = false;

    /// <summary>
    /// Indexed by level minus one, so there is one entry for each level from 1 to 15, and each
    /// entry is appended to a YouTube embed address.
    /// </summary>
    private string[] videoUrls = { "7sDCFf7lckA", "ZhTBCXy0K-E", "7y3Z8Cw-Iz8", "Dq3BsX-Yl64", "EEUnUfJM4hM", "TjOn2mhp8ns", "F43cs7Y5t8Q", "bu2udV3h0SE", "VJLeDHvVdek", "H434Tc8ceL8", "jEql4Gx-Slk", "j-iAg7Rpa5Y", "-5SwNhCqFcQ", "0-owf8y_Jw4", "qmBRh10-wLI" };

    public void  Init()
    {
		instance = this;
		ui.Init ();
        tutorial.Init();


	}			
	

	public void GotoLevel(int levelId)
	{
		if(busy)
			return;
        level = levelId;
        Main.instance.ChangeLevel("Level"+level);
        levelDone = false;
        tutorial.Stop();
        UnityEngine.Analytics.Analytics.CustomEvent("StartLevel_" + level);
	}

    internal void Deactivate()
    {
        
    }

    public void HideUI()
    {
       LevelUI.instance.Hide();

    }
    
    public void ShowUI()
    {
        LevelUI.instance.Show();       
    }

    public void BackToGame()
    {
        if(Level.instance != null)
            Level.instance.gameObject.SetActive(true);
        ShowUI();
    }

    public void DoOutOfGame()
    {
        HideUI();
        if (Level.instance != null)
            Level.instance.gameObject.SetActive(false);
    }

    internal void FromGameToLevelSelect(bool scrollToNext = false)
    {
        LevelSelect.instance.SetLevelSelectMode();
        Main.instance.OutOfGame(false, scrollToNext);
    }

    internal void FromGameToMainMenu()
    {
        Main.instance.OutOfGame(true, false);
    }

    public void OnLevelLoaded()
    {
        if (LevelUI.instance != null)
        {
            LevelUI.instance.Show();
        }
        tutorial.StartStory(level);
        // Cleared once the next level has loaded, so a flag set by LevelComplete only lasts
        // through the stop at level select.
        showAdAfterLevel = false;
    }	

	//Called from Level
	public void LevelComplete()
	{                                       
        if (Model.LevelComplete(level))
            SaveLoad.Save();
        levelDone = true;
		tutorial.Stop();
		Inventory.instance.DeselectItem();
        // Only players without ad removal get an ad between levels, and only after levels 4 to 14;
        // finishing level 3 or level 15 never sets the flag.
        if (!Model.haveRemoveAds && level > 3 && level <15)
        {
            showAdAfterLevel = true;
        }                   
        UnityEngine.Analytics.Analytics.CustomEvent("LevelComplete_"+level);
        GoToNextLevel();
	}

    private void GoToNextLevel()
    {
        level++;
        // Past Model.NUMBER_OF_LEVELS the counter stays at the last level, which is the highest
        // level that still has an entry in videoUrls.
        if (level > Model.NUMBER_OF_LEVELS)
            level = Model.NUMBER_OF_LEVELS;
                
        FromGameToLevelSelect(true);        
    }

    public void ShowWalkthroughVideo()
    {
        // Level 0 has no video; for level 3, for example, the id used is videoUrls[2].
        if(level <1)
            return;
        videoObject.SetActive(true);
        string url = "http://www.youtube.com/embed/"+videoUrls[level-1];
        webView = videoObject.AddComponent<UniWebView>();
        webView.toolBarShow = true;

        webView.url = url + "?rel=0";
        webView.Load();
		webView.Show (false, UniWebViewTransitionEdge.None, 0.4f, null);
        UnityEngine.Analytics.Analytics.CustomEvent("ShowWalkthrough_" + level);
    }

    public void ShowFullscreenAd()
    {
        // Clearing the flag sends the completion to Main.InterlevelAdComplete rather than to the
        // walkthrough.
        adFromWalkthrough = false;
        Ads.ShowVideoAd();
    }

    internal void RequestWalkthrough()
    {
        if(Model.haveRemoveAds)
        {
            ShowWalkthroughVideo();
        }
        else
        {
            // Set before the request, because Ads can call AdComplete immediately when no ad is
            // ready.
            adFromWalkthrough = true;
            Ads.ShowRewardedVideoAd();
        }
    }

    internal void AdComplete()
    {
        if (adFromWalkthrough)
        {
            ShowWalkthroughVideo();
        }
        else
        {
            Main.instance.InterlevelAdComplete();
        }
    }
}
