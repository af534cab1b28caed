/*
 * Colours the selected objects and all their children with mSelColor and stores each object's
 * earlier colour in mNeutralColor. Clear puts those colours back before it empties both
 * collections.
 */
using UnityEngine;
using System.Collections.Generic;

public class Selection : MonoBehaviour {
	public List<GameObject> mSelection = new List<GameObject>();
	public Color mSelColor = new Color(1, 1, 0);
	Dictionary<GameObject, Color> mNeutralColor = new Dictionary<GameObject, Color>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Clear()
	{
		foreach(GameObject go in mSelection)
		{
			TagObject(go,false);
		}
		mSelection.Clear();
		mNeutralColor.Clear();
	}

	public void AddObject(GameObject go)
	{
		mSelection.Add(go);
		TagObject (go, true);
	}

	void TagObject(GameObject go, bool sel)
	{
		MeshRenderer rend = go.GetComponent<MeshRenderer>();
		if(sel)
			mNeutralColor.TryAdd(go, rend.material.color);
		rend.material.color = sel ? mSelColor : mNeutralColor[go];
		for(int i = 0;i<go.transform.childCount;i++)
		{
			TagObject(go.transform.GetChild(i).gameObject, sel);
		}
	}
}
