using UnityEngine;

/// <summary>
/// Keeps the level's tally: pilgrims that reached the luminous portal, and pilgrims that were eaten.
/// It expects to sit on the object holding Earth.
/// </summary>
public class LevelWatcher : MonoBehaviour {
	public int apothesis_count;
	public int eaten_count;
	
	public void IncrementApothesis(Transform pilgrim){
		apothesis_count++;
		Debug.Log(pilgrim.name + " reached the luminous portal.");
	}
	
	public void IncrementEaten(Transform pilgrim){
		eaten_count++;
		Debug.Log(pilgrim.name + " was eaten.");
	}
}
