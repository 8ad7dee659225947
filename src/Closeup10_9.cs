/*
 * Projector view that opens the shelf closeup (10) and the camera closeup (11), and shows camera
 * state set by the level: the on button, the opened camera, lens caps, film and which pair of
 * rolls is visible. From Init on, the two front rolls spin in a loop until StopRollSpin stops
 * their tweens.
 */
using UnityEngine;

public class Closeup10_9 : Closeup
{

	public GameObject caps;
	public static Closeup10_9 instance;
	public GameObject cameraOpen;
	public GameObject onButton;
	public GameObject frontRoll1;
	public GameObject frontRoll2;
	public GameObject backRoll1;
	public GameObject backRoll2;
	public GameObject film;
	bool buttonToggle = true;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
		StartRollSpin ();
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "shelfTap":
			OpenShelfCloseup ();
			break;
		case "cameraTap":
			OpenCameraCloseup ();
			break;
		case "doorTap":
			level.OpenMainCamera ();
			break;
		}


	}

	#endregion

	public void ToggleCamera (bool on)
	{
		buttonToggle = on;
		onButton.SetActive (on);
	}

	public void CameraUnlocked ()
	{
		cameraOpen.SetActive (true);
	}

	void OpenShelfCloseup ()
	{
		level.OpenCloseup (10);
	}

	void OpenCameraCloseup ()
	{
		level.OpenCloseup (11);
	}


	/// <summary>
	/// The index comes from Level10, which parses unlisted action strings as integers; it must be a
	/// valid child index of caps.
	/// </summary>
	public void RemoveCap (int index)
	{
		caps.transform.GetChild (index).gameObject.SetActive (false);
	}





	public void ToggleRolls (bool toggle)
	{
		backRoll1.SetActive (toggle);
		backRoll2.SetActive (toggle);
		frontRoll1.SetActive (!toggle);
		frontRoll2.SetActive (!toggle);

	}

	public void ToggleFilm (bool toggle)
	{
		film.SetActive (toggle);
	}





	public void StartRollSpin ()
	{
		// The target is the current z plus 720, rounded (for example, z 30 gives 750), reached
		// over two seconds at linear speed.
		var z = frontRoll1.transform.rotation.eulerAngles.z;

		var angle = Mathf.Round (z + 720);

	
		// Hiding the back rolls means every restart also undoes ToggleRolls(true).
		backRoll1.SetActive (false);
		backRoll2.SetActive (false);
	
	
		iTween.RotateTo (frontRoll1, iTween.Hash ("z", angle, "time", 2f, "easetype", iTween.EaseType.linear));
		// Only frontRoll2's tween calls back into StartRollSpin when it finishes, which restarts
		// both rolls and keeps the loop going.
		iTween.RotateTo (frontRoll2, iTween.Hash
			("z", angle, "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "StartRollSpin", "oncompletetarget", gameObject));
	}

	public void StopRollSpin ()
	{
		iTween.Stop (frontRoll1);
		iTween.Stop (frontRoll2);
	}




}
