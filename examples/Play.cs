// Spielt die Rolle des Unity-Players. Eingabe: eine Zeile je Frame, "horizontal vertikal mausX mausY".
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Play {
	/// <summary>
	/// Behaviours whose Start has already been called; Add returns false for these, so each
	/// behaviour gets Start only once across all Frame calls.
	/// </summary>
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	// Die Szene: Karte, Auswahl, Kamera und Global
	public static void Load () {
		new GameObject ("Map").AddComponent<MapScript> ();
		new GameObject ("SelectionObject").AddComponent<Selection> ();
		GameObject cam = new GameObject ("Main Camera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<PlayerCam> ();
		new GameObject ("Global").AddComponent<Global> ();
	}

	// Wie in Unity, mit diesen Achsen und dieser Maus: erst Start jedes neuen Behaviours, dann Update jedes
	public static void Frame (float horizontal, float vertical, Vector3 mouse) {
		Input.axes ["Horizontal"] = horizontal;
		Input.axes ["Vertical"] = vertical;
		Input.mousePosition = mouse;
		// A snapshot: objects or components created during this frame's Start or Update calls are
		// not in it, so they start and update only from the next Frame call on.
		List<MonoBehaviour> behaviours = GameObject.Scene.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();
		foreach (MonoBehaviour b in behaviours)
			if (started.Add (b))
				Call (b, "Start");
		foreach (MonoBehaviour b in behaviours)
			Call (b, "Update");
	}

	static void Call (MonoBehaviour b, string method) {
		// Finds only non-public instance methods by that name; a behaviour type without such a
		// method is skipped through the null-conditional call.
		b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (b, null);
	}

	static void Main () {
		// With the invariant culture, float.Parse reads a dot as the decimal separator and the
		// output prints one, whatever the system locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Load ();
		Time.deltaTime = 0.1F;
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			// Each line needs at least four numbers; only the first four are used.
			float[] v = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries).Select (float.Parse).ToArray ();
			Frame (v [0], v [1], new Vector3 (v [2], v [3], 0));
		}

		Vector3 pos = Camera.main.transform.position;
		System.Console.WriteLine ("Kamera: " + pos.x + " " + pos.y + " " + pos.z);
		// Die oberste Kachelreihe zuerst; @ ausgewaehlt
		char[][] rows = Enumerable.Range (0, MapScript.MapHeight).Select (y => new string ('.', MapScript.MapWidth).ToCharArray ()).ToArray ();
		foreach (GameObject go in GameObject.Scene.Where (go => go.name.StartsWith ("Prefab_"))) {
			Vector2 tile = MapScript.GetTilePosFromWorld (go.transform.position);
			// A tile prints as @ when selected, otherwise as the eighth character of its name, the
			// one right after Prefab_.
			rows [(int)tile.y] [(int)tile.x] = Global.Selection.mSelection.Contains (go) ? '@' : go.name [7];
		}
		for (int y = MapScript.MapHeight - 1; y >= 0; y--)
			System.Console.WriteLine (new string (rows [y]));
	}
}
