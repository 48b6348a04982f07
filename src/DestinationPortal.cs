using UnityEngine;

/// <summary>
/// Luminous portal that pilgrims walk into. It stands at its birthplace, set as an inspector value.
/// </summary>
public class DestinationPortal : WorldEntity {
	
	// UV radius inside which pilgrims are pulled to the portal.
	public float height = 0.2f;
	
	// Unity built-in method, after Awake, before Update, just once
	void Start () {
		CleaveToTheEarth();
		transform.position = my_place_in_the_cosmos;
	}
	
	public Vector2 GetLocation(){
		return my_place_on_the_earth;
	}
	
	public float GetHeight(){
		return height;
	}
}
