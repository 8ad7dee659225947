/*
 * Computer view that starts the UntangleGame on Init and, after GameComplete, runs a timed chain
 * by name through Invoke. After 1.5 s, HideGame shows the on sign and security and sends
 * "computerPuzzle2". After another 1.5 s, ChangeSign swaps to the off sign, and 1.5 s after that
 * OpenBars sends "barsUnlocked".
 */
using UnityEngine;

public class Closeup11_2 : Closeup
{

	public static Closeup11_2 instance;
	public GameObject security;
	public GameObject onSign;
	public GameObject offSign;
	public GameObject game;



	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		onSign.SetActive (false);
		offSign.SetActive (false);
		security.SetActive(false);
		game.GetComponent<UntangleGame> ().StartGame ();
	}










	#endregion

	public void GameComplete ()
	{
		level.HideBackButton ();
		Invoke ("HideGame", 1.5f);
	}



	public void HideGame ()
	{
		Sounds.instance.Play ("uiBeep", 0.8f);
		onSign.SetActive (true);
		security.SetActive(true);
		level.CloseupAction ("computerPuzzle2");
		game.GetComponent<UntangleGame> ().Hide ();
		Invoke ("ChangeSign", 1.5f);
	}

	public void ChangeSign ()
	{
		Sounds.instance.Play ("uiBeep", 1f);
		onSign.SetActive (false);
		offSign.SetActive (true);
		Invoke ("OpenBars", 1.5f);
	}

	public void OpenBars ()
	{
		level.CloseupAction ("barsUnlocked");
	}








}
