using UnityEngine;

public class ActorScript : MonoBehaviour {
	public enum ActorType 
		{
		Grunt
	}

	public int posx;
	public int posy;
	public int rot;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Setzt die Welt-Position der Figur anhand der Kachelposition
	/// </summary>
	/// <param name="x">X.</param>
	/// <param name="y">Y.</param>
	public void SetTilePos(int x, int y)
	{
		// Moves only the transform; posx and posy keep their values.
		gameObject.transform.position = MapScript.GetWorldPosFromTile(x,y);
	}

	/// <summary>
	/// Wandelt Welt-Position auf Kachelposition um
	/// </summary>
	/// <returns>The tile position.</returns>
	public Vector2 GetTilePos()
	{
		// Components come back as whole-number floats, e.g. (1, 2).
		return MapScript.GetTilePosFromWorld (gameObject.transform.position);
	}
}
