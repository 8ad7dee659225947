/*
 * Runs an untangle puzzle. A switch selects one square, the joystick moves it within squareLimits,
 * and each frame every connection is tested against every other for crossings. When the joystick
 * is released with no connection crossed, the game ends, the controls lock, and Closeup11_2 is
 * told. A gameState of 2 stops updates and switch handling.
 */
using UnityEngine;

public class UntangleGame : MonoBehaviour {



	public int gameState;
	public Square currentSquare;
	public Joystic2D joystick;
	public float[] squareLimits;
	/// <summary>
	/// switches and squares are parallel arrays indexed by switch id and must be the same length,
	/// since each loop indexes both.
	/// </summary>
	public Switch[] switches;
	public Square[] squares;
	public Connection[] connections;


	public void StartGame(){

		gameState = 1;

	}


	void Update () {

		if (gameState > 1) return;


		if(currentSquare != null){

			currentSquare.Move (joystick.value, squareLimits);

			// Completion is checked only while the joystick is not being dragged.
			if (!joystick.dragging){

				CheckComplete ();

			}

		}


		UpdateConnections ();


	}


	void CheckComplete(){

		bool isComplete = true;

		for (int i = 0; i < connections.Length; i++){

			if(connections[i].crossed){

				isComplete = false;
			}

		}

		if(isComplete){
			GameOver ();
		}

	}

	internal void Hide ()
	{

		for(int i=0; i < squares.Length; i++){

			squares[i].gameObject.SetActive(false);

		}

		for(int i=0; i < connections.Length; i++){

			connections[i].gameObject.SetActive(false);

		}

	}


	void GameOver(){

		gameState = 2;

		for (int i = 0; i < squares.Length; i++){

			switches[i].Enable(false, true);
			switches[i].SetState(false);
			squares[i].SetState(true);

		}

		joystick.Enable(false, true);

		Closeup11_2.instance.GameComplete ();

	}


	void UpdateConnections(){


		for (int i=0; i<connections.Length; i++){

			// All flags are cleared and all end points refreshed before any test, so a connection
			// is marked only by this frame's crossings.
			connections[i].SetState(false);
			connections[i].UpdatePoints();

		}


		for (int i=0; i<connections.Length; i++){

			for (int j=0; j<connections.Length; j++){

				if(i != j){

					bool intersect;

					// Connections that share an endpoint object meet there by design and never
					// count as crossing.
					if(connections[i].object1 == connections[j].object1 || connections[i].object1 == connections[j].object2 || connections[i].object2 == connections[j].object1 || connections[i].object2 == connections[j].object2){

						intersect = false;

					}else{

						// Each pair is tested both as (i, j) and as (j, i), so both connections in
						// a crossing get marked.
						intersect = Utils.FasterLineSegmentIntersection(connections[i].points[0], connections[i].points[1], connections[j].points[0], connections[j].points[1]);

					}




					if(intersect){

						connections[i].SetState(true);
						connections[i].SetState(true);

					}

				}

			}

		}


		for (int i = 0; i < connections.Length; i++){

			connections[i].Render();

		}


	}


	internal void SwitchToggled (Switch whichSwitch)
	{

		if (gameState > 1) return;




		//RESTART

		if (whichSwitch.id == 7){

			// Handled before the square logic, so id 7 never indexes squares.
			RestartGame();
			return;

		}



		//SQUARE


		if(whichSwitch.isOn){

			// Turning one switch on turns every other switch and square off, so at most one square
			// is selected.
			for (int i = 0; i < switches.Length; i++){

				if(switches[i] != whichSwitch){

					switches[i].SetState(false);
					squares[i].SetState(false);

				}

			}

			currentSquare = squares[whichSwitch.id];
			currentSquare.SetState(true);

		}else{

			// Turning the active switch off deselects its square and leaves no square to move.
			whichSwitch.SetState(false);
			currentSquare.SetState(false);
			currentSquare = null;

		}




	}


	void RestartGame(){

		for (int i = 0; i < switches.Length; i++){
			
			switches[i].SetState(false);
			squares[i].ResetMe();
			
		}
		
		currentSquare = null;

		// Connections are recomputed at once, so the crossings match the reset layout.
		UpdateConnections();

	}


}
