/*
 * Sliding gear puzzle over six fields with one gap. Tapping a field linked to the gap moves that
 * field's gear into the gap with iTween and updates fieldState and freeField. When fieldState
 * equals goalState, the puzzle locks and reports "colorPuzzleComplete".
 */
using UnityEngine;
using System;

public class Closeup4_7 : Closeup {
	public static Closeup4_7 instance;

	/// <summary>
	/// Gear number on each field, with field 1 at index 0; -1 marks the gap.
	/// </summary>
	int[] fieldState = new int[] {2, 1, 5, 3, 4, -1};
	int[] goalState = new int[] {1, 2, 3, 4, 5, -1};
	/// <summary>
	/// Row n-1 lists the fields linked to field n; -1 pads the shorter rows.
	/// </summary>
	int[,] connections = new int[,] { {2, 3, 4, 6}, {1, 3, 4, 6}, {1, 2, 4, 5}, {1, 2, 3, 5}, {3, 4, -1, -1}, {1, 2, -1, -1} };
	UnityEngine.Vector2[] fieldPosition;

	public GameObject[] gears;


	/// <summary>
	/// One-based number of the empty field.
	/// </summary>
	int freeField = 6;

	public bool complete;

	public Closeup4_7() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;

		fieldPosition = new UnityEngine.Vector2[6];
		fieldPosition[0] = new UnityEngine.Vector2(-1.255f, 0.725f);
		fieldPosition[1] = new UnityEngine.Vector2(1.23f, 0.72f);
		fieldPosition[2] = new UnityEngine.Vector2(1.215f, -0.785f);
		fieldPosition[3] = new UnityEngine.Vector2(-1.255f, -0.775f);
		fieldPosition[4] = new UnityEngine.Vector2(0, -1.735f);
		fieldPosition[5] = new UnityEngine.Vector2(0, 1.670f);


	}
	
	public override void Tapped (String tapId)
	{
		if (complete)
			return;

		// The field number is the single digit at index 5 of the tap id.
		int field = int.Parse(tapId.Substring(5, 1));

		if (field == freeField) {
			return;
		}
		// Example from the start: the gap is 6 and field 1 is tapped. Row 0 holds 6, so gear 2
		// moves to field 6, fieldState becomes {-1,1,5,3,4,2} and the gap becomes 1.
		if (HasConnection(field, freeField)) {
			iTween.MoveTo(gears[fieldState[field-1]-1], fieldPosition[freeField-1], 0.6f);
			fieldState[freeField - 1] = fieldState[field - 1];
			fieldState[field -1] = -1;
			freeField = field;
			if (CheckResult())
				PuzzleComplete();

			Sounds.instance.Play("ButtonClean", 0.3f, true);
		

		}
	}

	private void PuzzleComplete() {
		complete = true;
		level.CloseupAction("colorPuzzleComplete");
	
	}

	private bool CheckResult() {

		for (int i = 0; i < goalState.Length; i++) {
			if (goalState[i] != fieldState[i])
				return false;
		}


		return true;

	}

	/// <summary>
	/// Only field1's row of connections is searched.
	/// </summary>
	private bool HasConnection(int field1, int field2) {
		bool has = false;

		for (int i = 0; i < 4; i++) {
			if (connections[field1-1, i] == field2) {
				has = true;
			}
		}

		return has;
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "panelDoor")
		{
			
			
		}
		
		
	}
	#endregion
}
