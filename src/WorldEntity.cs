using UnityEngine;

/// <summary>
/// Simpler base entity pinned to a fixed UV point, with a flat hover and no hopping.
/// </summary>
public class WorldEntity : MonoBehaviour {
	
	protected Earth the_earth;
	
	// Places and Locations for moving, all sort of.
	public Vector2 birthplace = new Vector2(0.5f, 0.5f);
	protected Vector2 my_place_on_the_earth = new Vector2();
	protected Vector3 my_place_in_the_cosmos = new Vector3();
	
	// Unity built-in method, on creation (programmatic or instantiation)
	void Awake () {
		//Get the Earth object first.
		the_earth = transform.parent.GetComponent<Earth>();
		
		if(!the_earth){
			Debug.LogError("WorldEntity can't find the Earth!");
		}
		
	
		// birthplace is read in Awake, so inspector values apply but values set after
		// instantiation do not.
		my_place_on_the_earth = birthplace;
	}
	
	// Unity built-in method, after Awake, before Update, just once
	void Start () {}
	
	// Unity built-in method, executes every frame
	void Update () {}
	
	/// <summary>
	/// Only fills my_place_in_the_cosmos. The caller must copy it to transform.position.
	/// </summary>
	protected void CleaveToTheEarth()
	{
		// Get position from UV
		Vector3 next_position  = the_earth.GetPositionFromUV(my_place_on_the_earth);
		
		// Hover above it
		float height_adjustment = 0.075f ;
		
		
		// Apply the direction and height
		next_position = next_position + new Vector3(0.0f, height_adjustment, 0.0f);
		
		my_place_in_the_cosmos = next_position;
	}
	
}
