using UnityEngine;

public class arrowBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    private void OnMouseDown()
    {
        
    }
}
