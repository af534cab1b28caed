using UnityEngine;

public class Actions : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each action checks an actor, lists targets on a map, executes, and can be reset.
	/// </summary>
	public abstract class BaseAction
	{
		/// <returns>False da actor keinen einfluss auf die aktion hat und lege. True wenn Aktion valid ist.</returns>
		public abstract bool CanWork(ActorScript actor);
		public abstract Vector2[] GetTargets(ActorScript actor, MapScript map);
		public abstract void Execute(ActorScript actor, MapScript map);
		public abstract void Reset();
	}
}
