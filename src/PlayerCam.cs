/*
 * Each frame pans the camera in x and z from axis input at four units per second, and makes
 * whatever the mouse ray hits within 100 units the only global selection.
 */
using UnityEngine;

public class PlayerCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.transform.position = new Vector3 (5.25F, 6, 3);
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 pos = gameObject.transform.position;
		

		pos.x = pos.x + Time.deltaTime * 4 * Input.GetAxis("Horizontal");
		pos.z = pos.z + Time.deltaTime * 4 * Input.GetAxis("Vertical");

		gameObject.transform.position = pos;

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, 100))
		{
			Global.Selection.Clear();
			Global.Selection.AddObject(hit.transform.gameObject);
		}
	}
}
