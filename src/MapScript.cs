/*
 * Builds a random hexagonal tile map at startup and converts between tile coordinates and world
 * positions. Start loads one prefab per tile code, fills the grid with border walls, scattered
 * bushes, wall clusters and bush clusters, and then instantiates a prefab for each cell. SetTile
 * and GetTile check bounds, and GetNeighbourOffset gives the row shift between columns so that the
 * clusters follow the hex layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapScript : MonoBehaviour {
	public struct Tile
	{
		public string prefabname;
		public Object prefab;
	}

	public Tile[] mTiles = new Tile[]
		{
		new Tile{prefabname = "Prefab_Sechseck"},
		new Tile{prefabname = "Prefab_Wand"},
		new Tile{prefabname = "Prefab_Busch"},
	};

	public const int MapWidth = 7;
	public const int MapHeight = 20;

	public int[,] map = new int[MapWidth, MapHeight];
	public List<ActorScript> mActors = new List<ActorScript>();
	public System.Random rand = new System.Random();
	public Selection mSelection = new Selection();

	// Use this for initialization
	void Start () {
		for(int i = 0; i < mTiles.Length; i++)
		{
			Tile t = mTiles[i];
			t.prefab = Resources.Load(t.prefabname);
			// Tile is a struct, so the prefab is loaded into a copy that has to be written back
			// into the array.
			mTiles [i] = t;
		}

		for(int j=0; j < MapHeight; j++)
		{
			map[0,j] = map[6,j] = 1;
			int mauer_wahrscheinlichkeit = 100 / (15 - Mathf.Abs(10 - j));
			for(int i=1; i <6; i++)
			{
				// Each inner cell becomes a bush (code 2) with a chance of one in MapHeight and
				// stays floor (code 0) otherwise.
				map[i,j] = rand.Next(MapHeight) != 0 ? 0 : 2;
			}
		}

		List<int> waende = new List<int>();

		int wand_height = (3 + rand.Next(5));
		// Wall rows start at 3 to 7 and step forward by 3 to 6, staying below MapHeight minus 3.
		while(wand_height < MapHeight - 3)
		{
			waende.Add(wand_height);
			wand_height += (3 + rand.Next(4));
		}

		for(int i = 0;i<waende.Count;i++)
		{
			int wand_x = 1+rand.Next(5);
			int wand_y = waende[i];
			int nachbar = GetNeighbourOffset(wand_x);
			SetTile(wand_x, wand_y - 1, 1);
			SetTile(wand_x, wand_y, 1);
			SetTile(wand_x, wand_y + 1, 1);

			// Side cells use the hex offset: for x = 2 the offset is -1, so rows y-1 and y are
			// used; for x = 3 rows y and y+1 are used.
			SetTile(wand_x - 1, wand_y+nachbar, 1);
			SetTile(wand_x - 1, wand_y+nachbar+1, 1);
			SetTile(wand_x + 1, wand_y+nachbar, 1);
			SetTile(wand_x + 1, wand_y+nachbar+1, 1);
		}

		int buschanzahl = 5;
		for(int i = 0;i<buschanzahl;i++)
		{
			int busch_x = 1+rand.Next(5);
			int busch_y = rand.Next(MapHeight);
			int nachbar = GetNeighbourOffset(busch_x);

			// Bushes go only on floor cells, so walls are kept. Cells outside the grid read as 0,
			// but SetTile ignores them.
			if(GetTile(busch_x, busch_y) == 0)
			SetTile(busch_x, busch_y, 2);

			if(GetTile(busch_x, busch_y+1) == 0)
			SetTile(busch_x, busch_y+1, 2);

			if(GetTile(busch_x, busch_y-1) == 0)
			SetTile(busch_x, busch_y-1, 2);

			if(GetTile(busch_x - 1, busch_y+nachbar) == 0)
			SetTile(busch_x - 1, busch_y+nachbar, 2);

			if(GetTile(busch_x - 1, busch_y+nachbar+1) == 0)
			SetTile(busch_x - 1, busch_y+nachbar+1, 2);

			if(GetTile(busch_x + 1, busch_y+nachbar) == 0)
			SetTile(busch_x + 1, busch_y+nachbar, 2);

			if(GetTile(busch_x + 1, busch_y+nachbar+1) == 0)
			SetTile(busch_x + 1, busch_y+nachbar+1, 2);

		}

		for(int yCount = 0;yCount<MapHeight;yCount++)
		{
			for(int xCount = 0;xCount < MapWidth;xCount++)
			{
				int itm = GetTile(xCount, yCount);
				if(itm >= mTiles.Length)
					continue;
				Object mTile = mTiles[itm].prefab;

				Object.Instantiate(mTile,GetWorldPosFromTile(xCount, yCount),Quaternion.identity);
			}
		}
	}

	public int GetNeighbourOffset(int x)
	{
		// Even columns give -1 and odd columns give 0, because odd columns sit half a row higher
		// in GetWorldPosFromTile.
		return -1+x%2;
	}

	public void SetTile(int x, int y, int t)
	{
		if(x >= 0 && y >= 0 && x < MapWidth && y < MapHeight)
			map [x, y] = t;
	}

	public int GetTile(int x, int y)
	{
		if (x >= 0 && y >= 0 && x < MapWidth && y < MapHeight)
			return map [x, y];
		return 0;
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Erstellt an der Kachel x, y eine Figur
	/// </summary>
	/// <param name="x">X.</param>
	/// <param name="y">Y.</param>
	/// <param name="r">Blick-Richtung</param>
	/// <param name="type">Typ</param>
	public ActorScript SpawnActor(int x, int y, int r, ActorScript.ActorType type)
	{
		Object mPrefab = null;
		switch (type)
		{
		case ActorScript.ActorType.Grunt:
			mPrefab = Resources.Load("Prefab_Monster");
			break;
		}
		// Each step of r turns the actor by another 60 degrees.
		Object act =  Instantiate(mPrefab, GetWorldPosFromTile(x,y), Quaternion.AngleAxis(90 + 60 * r, Vector3.up));

		ActorScript script = (act as GameObject).GetComponent<ActorScript>();
		return script;
	}

	/// <summary>
	/// Parst die Kachelposition in die Welt-Position, die notwendig ist, um ein Gameobject an die entsprechende Position zu stellen.
	/// </summary>
	public static Vector3 GetWorldPosFromTile(int x, int y)
	{
		Vector3 pos = new Vector3 (x * 1.5F, 0, y * 1.73205F);

		// Odd columns move up by half the row spacing, so tile (3, 2) gives x = 4.5 and z = 3.464
		// + 0.866 = 4.330.
		pos.z = pos.z + (( x % 2) * 0.8660254F);
		return pos;
	}

	/// <summary>
	/// Wandelt Welt-Position auf Kachelposition um
	/// </summary>
	/// <returns>The tile position.</returns>
	public static Vector2 GetTilePosFromWorld(Vector3 pos)
	{
		int x = (int)((pos.x + 0.75) / 1.5);
		// Adding half a column or half a row before truncating rounds to the nearest tile, so the
		// point (4.5, 4.330) gives x = 3.5 → 3 and y = 2.5 → 2.
		int y = (int)((pos.z + 0.866025F - 0.866025F * (x % 2)) / 1.73205F);

		return new Vector2( x, y);
	}
}
