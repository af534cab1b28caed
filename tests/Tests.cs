using System.Linq;
using UnityEngine;
using Xunit;

// Alle Tests teilen die eine Szene des Stand-ins
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {
	/// <summary>
	/// The tests expect a ray through this screen point to hit no tile, so nothing is hovered.
	/// </summary>
	static readonly Vector3 OffTheMap = new Vector3 (-1000, -1000, 0);
	static readonly Color Yellow = new Color (1, 1, 0), Blue = new Color (0, 0, 1), White = new Color (1, 1, 1);

	public Tests () {
		GameObject.Scene.Clear ();
	}

	static Vector3 MouseOver (int x, int y) {
		Vector3 cam = Camera.main.transform.position, tile = MapScript.GetWorldPosFromTile (x, y);
		// Inverts the stub ScreenPointToRay: 40 points per world unit around the screen centre
		// (320, 240), with world z mapped to screen y; a tile 2 units right of the camera gives x
		// = 320 + 2 * 40 = 400.
		return new Vector3 (320 + (tile.x - cam.x) * 40, 240 + (tile.z - cam.z) * 40, 0);
	}

	static GameObject TileAt (int x, int y) {
		// Single throws unless exactly one Prefab_ object stands at that tile's world position.
		return GameObject.Scene.Single (go => go.name.StartsWith ("Prefab_") && go.transform.position.Equals (MapScript.GetWorldPosFromTile (x, y)));
	}

	static Color ColorOf (GameObject go) {
		return go.GetComponent<MeshRenderer> ().material.color;
	}

	[Fact]
	public void TileAndWorldPlaces () {
		MapScript map = new GameObject ("Map").AddComponent<MapScript> ();
		for (int x = 0; x < MapScript.MapWidth; x++)
			for (int y = 0; y < MapScript.MapHeight; y++) {
				Vector3 pos = MapScript.GetWorldPosFromTile (x, y);
				Assert.Equal (new Vector2 (x, y), MapScript.GetTilePosFromWorld (pos));
				// Die Nachbarn rechts liegen eine Kachelbreite entfernt
				for (int dy = map.GetNeighbourOffset (x); x + 1 < MapScript.MapWidth && dy <= map.GetNeighbourOffset (x) + 1; dy++) {
					Vector3 n = MapScript.GetWorldPosFromTile (x + 1, y + dy);
					// A squared distance of 3 means neighbours lie √3 apart, compared to three
					// decimal places; only the two right-hand neighbours from GetNeighbourOffset
					// on are checked, and none in the last column.
					Assert.Equal (3, (n.x - pos.x) * (n.x - pos.x) + (n.z - pos.z) * (n.z - pos.z), 3);
				}
			}

		map.SetTile (2, 3, 2);
		Assert.Equal (2, map.GetTile (2, 3));
		// A copy of the grid, so the checks below can show that writes outside the map change
		// nothing while reads there give 0.
		int[,] before = (int[,])map.map.Clone ();
		foreach ((int x, int y) in new[] { (-1, 0), (0, -1), (MapScript.MapWidth, 0), (0, MapScript.MapHeight) }) {
			map.SetTile (x, y, 1);
			Assert.Equal (0, map.GetTile (x, y));
		}
		Assert.Equal (before, map.map);
	}

	[Fact]
	public void SpawnAndPlaceAFigure () {
		MapScript map = new GameObject ("Map").AddComponent<MapScript> ();
		ActorScript actor = map.SpawnActor (3, 4, 2, ActorScript.ActorType.Grunt);
		Assert.Equal ("Prefab_Monster(Clone)", actor.gameObject.name);
		Assert.Equal (MapScript.GetWorldPosFromTile (3, 4), actor.transform.position);
		Assert.Equal (Quaternion.AngleAxis (210, Vector3.up), actor.transform.rotation);
		Assert.Equal (new Vector2 (3, 4), actor.GetTilePos ());
		actor.SetTilePos (2, 7);
		Assert.Equal (MapScript.GetWorldPosFromTile (2, 7), actor.transform.position);
		Assert.Equal (new Vector2 (2, 7), actor.GetTilePos ());
	}

	[Fact]
	public void SelectionTintsAndRestores () {
		Selection selection = new GameObject ("SelectionObject").AddComponent<Selection> ();
		GameObject go = new GameObject ("Kachel"), child = new GameObject ("Kind");
		go.AddComponent<MeshRenderer> ().material.color = Blue;
		child.AddComponent<MeshRenderer> ();
		go.transform.children.Add (child.transform);
		selection.AddObject (go);
		Assert.Equal (new[] { Yellow, Yellow }, new[] { ColorOf (go), ColorOf (child) });
		selection.Clear ();
		// Clear gives back each object's own earlier colour: the blue set above, and white, the
		// stub Material's default.
		Assert.Equal (new[] { Blue, White }, new[] { ColorOf (go), ColorOf (child) });
		Assert.Empty (selection.mSelection);
	}

	[Fact]
	public void FirstFrameBuildsTheLevel () {
		Play.Load ();
		// The first Frame runs every Start, which is where the level must get built.
		Play.Frame (0, 0, OffTheMap);
		int[,] map = Global.Map.map;
		for (int y = 0; y < MapScript.MapHeight; y++) {
			Assert.Equal (1, map [0, y]);
			Assert.Equal (1, map [MapScript.MapWidth - 1, y]);
			for (int x = 0; x < MapScript.MapWidth; x++) {
				Assert.InRange (map [x, y], 0, 2);
				// Each cell's value indexes mTiles, and the tile object there carries that prefab
				// name plus the stub Instantiate's (Clone) suffix.
				Assert.Equal (Global.Map.mTiles [map [x, y]].prefabname + "(Clone)", TileAt (x, y).name);
			}
		}
		Assert.Equal (MapScript.MapWidth * MapScript.MapHeight, GameObject.Scene.Count (go => go.name.StartsWith ("Prefab_")));
	}

	[Fact]
	public void GlobalKeepsMapAndSelection () {
		Play.Load ();
		Play.Frame (0, 0, OffTheMap);
		Assert.Same (GameObject.Find ("Map").GetComponent<MapScript> (), Global.Map);
		Assert.Same (GameObject.Find ("SelectionObject").GetComponent<Selection> (), Global.Selection);
	}

	[Fact]
	public void CameraMovesWithTheAxes () {
		Play.Load ();
		Time.deltaTime = 0.1F;
		Play.Frame (1, 0, OffTheMap);
		// Axis value 1 over one 0.1 s frame moves the camera 0.4 units, so 4 units per second,
		// from (5.25, 6, 3); the vertical axis moves it along z instead.
		Assert.Equal (new Vector3 (5.25F + 0.4F, 6, 3), Camera.main.transform.position);
		Play.Frame (0, -1, OffTheMap);
		Assert.Equal (new Vector3 (5.25F + 0.4F, 6, 3 - 0.4F), Camera.main.transform.position);
	}

	[Fact]
	public void HoverSelectsTheTileUnderTheMouse () {
		Play.Load ();
		Play.Frame (0, 0, OffTheMap);
		Assert.Empty (Global.Selection.mSelection);
		GameObject first = TileAt (2, 5), second = TileAt (3, 5);
		first.GetComponent<MeshRenderer> ().material.color = Blue;
		Play.Frame (0, 0, MouseOver (2, 5));
		Assert.Equal (new[] { first }, Global.Selection.mSelection);
		Assert.Equal (Yellow, ColorOf (first));
		Play.Frame (0, 0, MouseOver (3, 5));
		Assert.Equal (new[] { second }, Global.Selection.mSelection);
		Assert.Equal (new[] { Yellow, Blue }, new[] { ColorOf (second), ColorOf (first) });
		Play.Frame (0, 0, OffTheMap);
		// With the mouse off the map, the last hovered tile stays selected.
		Assert.Equal (new[] { second }, Global.Selection.mSelection);
	}
}
