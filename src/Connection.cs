/*
 * Draws a two-point line between two Squares, using one material for the normal state and another
 * when crossed.
 */
using UnityEngine;

public class Connection : MonoBehaviour {
	public int id;
	public bool crossed;
	public Square object1;
	public Square object2;
	public LineRenderer line;
	public Material[] materials;
	public Texture[] textures;
	public Vector2[] points;

	void Start () {
		materials[0].mainTexture = textures[0];
		materials[1].mainTexture = textures[1];
		CreateLine();
		Render();
		UpdatePoints();
	}
	public void UpdatePoints(){
		points = new Vector2[2];
		// Keeps only x and y, dropping the squares' z.
		points[0] = new Vector2(object1.transform.position.x, object1.transform.position.y);
		points[1] = new Vector2(object2.transform.position.x, object2.transform.position.y);
	}
	/// <summary>
	/// Only stores the flag; the line's material changes on the next Render call.
	/// </summary>
	public void SetState(bool isCrossed){
		crossed = isCrossed;
	}
	public void Render(){
		if (crossed){
			line.material = materials[1];
		} else {
			line.material = materials[0];
		}
		line.SetPosition(0, object1.transform.position);
		line.SetPosition(1, object2.transform.position);
	}
	private void CreateLine(){
		line = gameObject.AddComponent<LineRenderer>();
		line.numPositions = 2;
		line.startWidth = 0.06f;
		line.endWidth = 0.06f;
		line.useWorldSpace = true;
		line.sortingOrder = 222; 
		line.sortingLayerName = "Default";
	}
}
