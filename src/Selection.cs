using UnityEngine;
using System.Collections.Generic;

public class Selection : MonoBehaviour {
	public List<GameObject> mSelection = new List<GameObject>();
	public Color mSelColor = new Color(1, 1, 0);
	Color mNeutralColor = new Color(1,1,1);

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
			TagObject(go,mNeutralColor);
		}
		mSelection.Clear();
	}

	public void AddObject(GameObject go)
	{
		mSelection.Add(go);
		TagObject (go, mSelColor);
	}

	void TagObject(GameObject go, Color col)
	{
		MeshRenderer rend = go.GetComponent<MeshRenderer>();
		mNeutralColor = rend.material.color;
		rend.material.color = col;
		for(int i = 0;i<go.transform.childCount;i++)
		{
			TagObject(go.transform.GetChild(i).gameObject, col);
		}
	}
}
