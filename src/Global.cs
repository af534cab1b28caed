using UnityEngine;

public class Global : MonoBehaviour {

	public static MapScript Map;
	public static Selection Selection;

	// Use this for initialization
	void Start () {
		// Needs objects named "Map" and "SelectionObject"; Find returns null otherwise.
		Map = GameObject.Find ("Map").GetComponent<MapScript> ();
		Selection = GameObject.Find ("SelectionObject").GetComponent<Selection> ();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
