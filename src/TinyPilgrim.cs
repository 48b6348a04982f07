using UnityEngine;

/// <summary>
/// Pilgrim that moves in the Earth's 0..1 UV space and is placed in world space each physics step.
/// It expects to be a child of the object holding Earth, LevelWatcher and a DestinationPortal.
/// </summary>
public class TinyPilgrim : MonoBehaviour {
	protected Earth the_earth;
	
	// Places and Locations for moving, all sort of.
	public Vector2 birthplace = new Vector2(0.5f, 0.5f);
	public Vector2 my_place_on_the_earth = new Vector2();
	public Vector3 my_place_in_the_cosmos = new Vector3();

    // Vertical Hopping
    private float hopping_phase;

    // Reached Door
    private bool apothesis;

    // Eaten
    private bool dead;

    private Quaternion facing;

	// Unity built-in method, on creation (programmatic or instantiation)
	void Awake () {
	
	}
	
	// Unity built-in method, after Awake, before Update, just once
	void Start () {
		//Get the Earth object first.
		the_earth = transform.parent.GetComponent<Earth>();
		
		if(!the_earth){
			Debug.LogError("TinyPilgrim can't find the Earth!");
		}
		

		
		//Set up Locations.
		birthplace = new Vector2(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
		my_place_on_the_earth = birthplace;

        // Set hopping phase to random.
        hopping_phase = Random.Range(0.0f, 1.0f);

	}
	

	// Unity built-in method, executes just before Unity processes physics
	// Use for managing things that have to do with physics.
	void FixedUpdate () {
        // Once the portal has been reached the pilgrim stops moving and never reports arrival a
        // second time.
        if (apothesis)
        {
            return;
        }

        // An eaten pilgrim reports to LevelWatcher once, in the first physics step after dead is
        // set, and leaves the level without moving again.
        if (dead)
        {
            GetEaten();
            return;
        }

        // ApplySteering moves against this vector, so each term points away from where the pilgrim
        // should go. The dog weight of 4 outweighs the portal pull of 1.3 and flocking at 0.8.
        Vector2 steering = Vector2.zero;
        steering += the_earth.AvoidSheepdog(my_place_on_the_earth) * 4.0f;
        steering += SteeringGateward() * 1.3f;
        steering += the_earth.GetFlocking(my_place_on_the_earth) * 0.8f;
        ApplySteering(steering);
        StayInBounds();

        // World position is rebuilt from the UV position after the clamp, so it never sits outside
        // the terrain.
        CleaveToTheEarth();
        transform.position = my_place_in_the_cosmos;


		Vector2 luminous_portal = transform.parent.GetComponentInChildren<DestinationPortal>().GetLocation();

        float distance = (my_place_on_the_earth - luminous_portal).magnitude;

        // Arrival is measured in UV units. 0.01 is one percent of the terrain's width.
        if (distance < 0.01f)
        {
            AchieveApothesis();
        }
	}
	
    // Self destruct
    public void RemoveYourself()
    {
        // Only raises a flag. The count happens in the next FixedUpdate.
        dead = true;
    }
	// COOL DEATH
	protected void GetEaten(){
		
		LevelWatcher level_watcher = transform.parent.GetComponent<LevelWatcher>();
		level_watcher.IncrementEaten(this.transform);
		Destroy(gameObject);
	}
	
	protected void AchieveApothesis(){
		LevelWatcher level_watcher = transform.parent.GetComponent<LevelWatcher>();
		level_watcher.IncrementApothesis(this.transform);
        apothesis = true;
	}
	
	
	
	protected Vector2 SteeringRandom(){
		Vector2 steering_direction = new Vector2(Random.Range(-1.0f, 1.0f),  Random.Range(-1.0f, 1.0f));
		
		return steering_direction.normalized;
	}
	
	protected Vector2 SteeringHigher(){
		// Get Normal
		Vector3 normal = the_earth.GetNormalFromUV(my_place_on_the_earth);
		Vector2 steering_direction = new Vector2(normal.x, normal.z) ;
		if(steering_direction.magnitude < 0.1f){
			return Vector2.zero;
		}
		return steering_direction.normalized;
	}
	
	protected void MoveHigher(){
		float speed = 0.24f ;
		
		// Get Normal
		Vector3 normal = the_earth.GetNormalFromUV(my_place_on_the_earth);
		Vector2 max_step = new Vector2(normal.x, normal.z) ;
		max_step = max_step.normalized * Time.deltaTime;
		
		
		
		if((max_step*speed).magnitude < 0.001f){
			return;
		}
		
		// Subtracting the normal's flat part moves toward the higher ground.
		Vector2 suggested_step = my_place_on_the_earth - max_step * speed;
		
		// Move only if OK.
		if(the_earth.IsCellPassable(suggested_step) || !the_earth.IsCellPassable(my_place_on_the_earth)){
			my_place_on_the_earth= suggested_step;	
		}
		
		
	}
	
	protected Vector2 SteeringGateward(){
		Vector2 luminous_portal = transform.parent.GetComponentInChildren<DestinationPortal>().GetLocation();
		float portal_height = transform.parent.GetComponentInChildren<DestinationPortal>().GetHeight();
		Vector2 direction =  my_place_on_the_earth - luminous_portal;
		// The pull grows linearly inside a radius equal to the portal height and is zero outside
		// it. For example, height 0.2 and distance 0.05 give a length of 0.15.
		if(direction.magnitude <= portal_height){
			
			direction = direction.normalized * (portal_height - direction.magnitude);
		}else{
			direction = Vector2.zero;
		}
		return direction;
	}
	
	protected Vector2 SteeringAvoid(Vector2 other, float radius){
		Vector2 direction = other - my_place_on_the_earth;
		if(direction.magnitude <= radius){
			direction = direction.normalized * (radius - direction.magnitude);
		}else{
			direction = Vector2.zero;
		}
		return direction;
	}
	
	protected Vector2 SteeringSeek(Vector2 other, float radius){
		Vector2 direction = my_place_on_the_earth - other;
		if(direction.magnitude <= radius){
			direction = direction.normalized * (radius - direction.magnitude);
		}else{
			direction = Vector2.zero;
		}
		return direction;
	}
	
	// Protected method from travelling on 
	protected void ApplySteering(Vector2 steering){
		// Get speed stuff and calculate
		float speed = 0.05f;
		
		// With a steering length of 1 and the 0.02 s default fixed step, this moves 0.001 UV per
		// step.
		Vector2 max_step = steering * speed * Time.fixedDeltaTime;
		
		Vector2 initial_location = my_place_on_the_earth;
		
		// The step is taken only if it lands on a passable cell. From an impassable cell the
		// pilgrim moves the opposite way to escape.
		if(the_earth.IsCellPassable(my_place_on_the_earth - max_step)){
			my_place_on_the_earth -= max_step;	
		}else if(!the_earth.IsCellPassable(my_place_on_the_earth)){
			my_place_on_the_earth += max_step;
		}


        // MAKE LOOK NEXT FRAME
        if (initial_location != my_place_on_the_earth)
        {
            // Looks one UV unit ahead along the movement just made. A pilgrim that did not move
            // keeps its old facing.
            Vector2 next_direction = my_place_on_the_earth + (my_place_on_the_earth - initial_location).normalized;
            transform.LookAt(the_earth.GetPositionFromUV(next_direction));
        }
                
	}
	
	// Protected method for baby step per update, but in fixed Update
	protected void MoveGateward()
	{
		float speed = 0.05f;
		
		// Get Luminous Portal
		Vector2 luminous_portal = transform.parent.GetComponentInChildren<DestinationPortal>().GetLocation();

		
		// Get direction to luminous portal
		// Go to luminous portal.
		Vector2 max_step = (my_place_on_the_earth - luminous_portal).normalized * Time.deltaTime;
		Vector2 suggested_step = my_place_on_the_earth - max_step * speed;
		
		// Move only if OK.
		if(the_earth.IsCellPassable(suggested_step)){
			my_place_on_the_earth= suggested_step;	
		}else if(!the_earth.IsCellPassable(my_place_on_the_earth)){
		
			my_place_on_the_earth += max_step * speed;
		}
		
		
		// MAKE SURE IN BOUNDS
		StayInBounds();
	}
	
		
	protected void CleaveToTheEarth()
	{
		// Get position from UV
		Vector3 next_position =the_earth.GetPositionFromUV(my_place_on_the_earth);
		
		// Hover above it, and sink if in clover
		float height_adjustment = 0.075f + 0.075f* Mathf.Clamp01(the_earth.GetSlopeFromUV(my_place_on_the_earth)/90.0f);
		
		// Vertical Hopping
        float max_hop = 0.3f;
        // |sin|/4 keeps the phase in 0..0.25, so the hop is at most 0.075 and the Clamp01 never
        // takes effect.
        float phase = Mathf.Clamp01(Mathf.Abs(Mathf.Sin(Time.time + hopping_phase) / 4.0f));

        height_adjustment += max_hop* phase;


		// Resize to look like walking
        Vector3 nominal_scale = new Vector3(0.25f, 0.15f, 0.25f);

        float resize_amplitude = phase * 0.2f;

        // Squash and stretch: the pilgrim grows taller as it narrows, by at most 0.0125 on each
        // axis.
        transform.localScale = nominal_scale + new Vector3(-resize_amplitude / 4.0f, resize_amplitude / 4.0f, -resize_amplitude / 4.0f);
		
		// Apply the direction and height
		next_position = next_position + new Vector3(0.0f, height_adjustment, 0.0f);
		
		my_place_in_the_cosmos = next_position;
	}
	
	// Stay in bounds
	private void StayInBounds()
	{
		// Keeps the UV inside the 0..1 range that the Earth lookups are given.
		my_place_on_the_earth.x = Mathf.Min(1.0f, Mathf.Max(0.0f, my_place_on_the_earth.x));
		my_place_on_the_earth.y = Mathf.Min(1.0f, Mathf.Max(0.0f, my_place_on_the_earth.y));
	}
	
	
	
	// Return UV vector
	public Vector2 GetUVPosition()
	{
		return my_place_on_the_earth;	
	}
}
