/*
 * Runs a sliding maze. Each arrow tap moves the pointer in a straight line until it reaches the
 * nearest wall in its path or the boundary, and a LineRenderer traces the path as it goes.
 * StartMonitor must run first, because it builds the point list and then the line. Taps are
 * ignored while the moving flag is set, and that flag is cleared when a move finishes without
 * reaching the target. Reaching the target runs a 5 s wiper scan, then sends "cardPuzzleComplete".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Closeup6_2 : Closeup {

	public static Closeup6_2 instance;

    public GameObject screenOn;
    public GameObject pointer;
	public GameObject trailProperties;
    public GameObject wiper;
    public GameObject flash;

	private Vector3 startPosition;
    /// <summary>
    /// MoveComplete compares this against the pointer's world position, with a tolerance of 0.1
    /// units.
    /// </summary>
    Vector3 targetPosition = new Vector3(1.11f, 2.305f, 0);

    //Left, right , top, bottom
    float[] limits = new float[]{-1.122f, 2.235f,2.886f, -0.465f, };

	private bool moving;
	 /// <summary>
	 /// A wall blocks the pointer when it lies within this distance on the cross axis, and the
	 /// pointer stops this far short of it.
	 /// </summary>
	 float pointerHalfSize=0.25f;
	private bool complete;

    public GameObject[] verticalWalls;
    public GameObject[] horizontalWalls;
	public GameObject lineRenderer;
	public Material ropeMaterial;
	public Texture lineTexture;
	private LineRenderer line;
	/// <summary>
	/// Holds the points of the path. It grows every frame while the pointer moves, and only
	/// ResetPuzzle clears it.
	/// </summary>
	private List<Vector3> linePoints;
	private Vector3 currentPoint;
	private Vector3 endPosition;

	public override void Init () {
		instance = this;
		startPosition = pointer.transform.localPosition;
    }

	private void CreateLine() {
		line = lineRenderer.AddComponent<LineRenderer> ();
		line.numPositions = 1;
		line.startWidth = 0.1f;
		line.endWidth =0.1f;
		line.useWorldSpace = true;
		line.numCornerVertices = 10;
		line.numCapVertices = 10;
		// The point list already exists here, because StartMonitor calls ResetPuzzle before
		// CreateLine; this call replaces the count of 1 set above.
		UpdateLine ();
		line.sortingOrder = 2;
		line.sortingLayerName = "Default";
		ropeMaterial.mainTexture = lineTexture;
		line.material = ropeMaterial;
	}

	private void UpdateLine() {
		// Every point is copied again on each call, so the cost grows with the length of the path.
		line.numPositions = linePoints.Count;
		for (int c=0;c<linePoints.Count;c++) {
			line.SetPosition (c, linePoints[c]);
		}
	}

	public override void Tapped(string tapId)
    {
		// Blocks new moves while a tween is running, because each move starts from the pointer's
		// position at the time of the tap.
		if (moving || complete) {
			return;
		}

        switch (tapId)
        {
			case "leftArrow": GoLeft(); break;
			case "rightArrow":GoRight();break;
			case "downArrow":GoDown();break;
			case "upArrow":GoUp();break;
			case "resetButton":ResetPuzzle();break;

        }
    }

	private void ResetPuzzle() {
		//reset puzzle
		Sounds.instance.Play("Click", 0.6f, true, false);
		pointer.transform.localPosition = startPosition;
		// Cuts the path back to a single point at the pointer. The line is refreshed only once it
		// exists; the first reset comes before CreateLine.
		linePoints = new List<Vector3> ();
		linePoints.Add (pointer.transform.position);
		if (line != null) {
			UpdateLine ();
		}
	}

	private void GoDown() {
		Sounds.instance.Play("animateDown", 0.25f, true, false);
		float limit = limits [3];
		for (int c=0;c<horizontalWalls.Length;c++){		
			Vector3 current = horizontalWalls[c].transform.position;
			Vector3 player = pointer.transform.position;
			// Keeps the nearest wall below the pointer. Example: the pointer is at y 1.2, with
			// walls at y 0.5 and 0.9 inside the x band. They give 0.75 and 1.15; whichever comes
			// first, the other fails the `current.y > limit` test or replaces it, so 1.15 is kept.
			if (current.y > limit && current.y < player.y  && Math.Abs(current.x - player.x) < pointerHalfSize) {
				limit = current.y + pointerHalfSize;
			}
		}
		MoveToPosition (new Vector3(pointer.transform.localPosition.x,limit,0));
	}

	private void GoUp() {
		Sounds.instance.Play("animateDown", 0.25f, true, false);
		float limit = limits [2];

		for (int c=0;c<horizontalWalls.Length;c++){		
			Vector3 current = horizontalWalls[c].transform.position;
			Vector3 player = pointer.transform.position;
			// Mirror of GoDown: keeps the lowest wall above the pointer and stops half a pointer
			// below it.
			if (current.y < limit && current.y > player.y && Math.Abs(current.x - player.x) < pointerHalfSize) {
				limit = current.y - pointerHalfSize;
			}
		}

		MoveToPosition (new Vector3(pointer.transform.localPosition.x,limit,0));
	}

	private void GoLeft() {
		Sounds.instance.Play("animateDown", 0.25f, true, false);
		float limit = limits [0];
		for (int c=0;c<verticalWalls.Length;c++){		
			Vector3 current = verticalWalls[c].transform.position;
			Vector3 player = pointer.transform.position;
			// Same scan along x for vertical walls to the left, stopping half a pointer to the
			// right of the nearest one.
			if (current.x > limit && current.x < player.x && Math.Abs(current.y - player.y) < pointerHalfSize ) {
				limit = current.x + pointerHalfSize;
			}
		}
		MoveToPosition (new Vector3(limit,pointer.transform.localPosition.y,0));
	}

	private void GoRight() {
		Sounds.instance.Play("animateDown", 0.25f, true, false);
		float limit = limits [1];
		for (int c=0;c<verticalWalls.Length;c++){		
			Vector3 current = verticalWalls[c].transform.position;
			Vector3 player = pointer.transform.position;
			// Keeps the nearest vertical wall to the right and stops half a pointer to its left.
			if (current.x < limit && current.x > player.x && Math.Abs(current.y - player.y) < pointerHalfSize ) {
				limit = current.x - pointerHalfSize;
			}
		}
		MoveToPosition (new Vector3(limit,pointer.transform.localPosition.y,0));
	}

	private void MoveToPosition(Vector3 position) {
		endPosition = position;
		moving = true;
		// Sets the time from the distance at 0.2 s per unit, so the speed stays the same: a 2-unit
		// slide takes 0.4 s.
		float duration = 0.2f * Vector3.Distance (position, pointer.transform.position);
		// The start point is recorded before the tween, so each segment begins exactly where the
		// last one ended.
		linePoints.Add (pointer.transform.position);
		Hashtable args = new Hashtable ();
		args.Add ("position", position);
		args.Add ("time", duration);
		args.Add ("isLocal", true);
		args.Add ("onComplete", "MoveComplete");
		args.Add ("onCompleteTarget", this.gameObject);
		args.Add ("easeType", iTween.EaseType.linear);
		iTween.MoveTo (pointer, args);
	}

	/// <summary>
	/// While moving, adds the pointer's position each time this runs, so the drawn line follows the
	/// tween.
	/// </summary>
	public override void UpdateChild() {
		if (moving) {
			linePoints.Add(pointer.transform.position);
			UpdateLine ();
		}
	}

	private void MoveComplete() {
		// On success the moving flag stays true, so Tapped ignores any later arrow or reset taps.
		if (Vector3.Distance (pointer.transform.position, targetPosition) < 0.1f) {
			PuzzleComplete ();
		} else {
			// Adds the exact end position, because the last frame sample may fall short of it.
			linePoints.Add (endPosition);
			UpdateLine ();
			moving = false;
		}
	}

	public void StartMonitor() {
        // The early return stops a second call from resetting the path or adding another
        // LineRenderer.
        if (screenOn.activeSelf) {

            return;
        }
		flash.SetActive (false);
        screenOn.SetActive(true);
		pointer.SetActive (true);
		ResetPuzzle ();
		CreateLine ();

    }

    /// <summary>
    /// Runs a 5 s wiper tween that ends in ScanComplete and fades the wiper out after 3 s. The back
    /// button is hidden and comes back at 5.2 s, just after the scan ends.
    /// </summary>
    void PuzzleComplete() {
        wiper.SetActive(true);
		Utils.FadeFrom (wiper,0,1,0);
		Sounds.instance.Play("Computing", 0.6f, true, false);

		Hashtable args = new Hashtable();
		args.Add("y", -0.61f);
		args.Add("time", 5.0f);
		args.Add("onComplete", "ScanComplete");
		args.Add("onCompleteTarget", this.gameObject);
		args.Add("easeType", iTween.EaseType.easeInOutQuad);
		iTween.MoveTo(wiper, args);	
		StartCoroutine (WiperFadeOut());
		trailProperties.SetActive (true);

		lineRenderer.SetActive (false);
		level.HideBackButton ();
        Invoke("ShowButton", 5.2f);
    }

    public void ShowButton() {
		level.ShowBackButton ();
    }


    public void ScanComplete() {
		// Stops the scan sound, then reports completion 0.5 s later through DelayedCloseupExit.
		Sounds.instance.Stop();
		StartCoroutine (DelayedCloseupExit ());
    }

	IEnumerator WiperFadeOut()
	{
		yield return new WaitForSeconds(3.0f);
		Utils.Fade(wiper, 0,1,0);
	}

    IEnumerator DelayedCloseupExit()
    {
        yield return new WaitForSeconds(0.5f);
        level.CloseupAction("cardPuzzleComplete");
    }


}
