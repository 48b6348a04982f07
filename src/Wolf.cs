/*
 * Each physics step, a wolf moves on the unit-square UV grid of the Earth component on its parent.
 * The sheepdog term, weighted by 4, is added to a pull toward the nearest sheep, and the wolf
 * moves, is clamped to [0,1] and eats when within 0.01 of a sheep. CleaveToTheEarth then turns the
 * UV position into a raised, bobbing world position that FixedUpdate writes to the transform.
 * Start must run first, since it fetches the Earth and picks a random birthplace.
 */
using UnityEngine;

public class Wolf : MonoBehaviour {
	protected Earth the_earth;
	
	// Places and Locations for moving, all sort of.
	public Vector2 birthplace = new Vector2(0.5f, 0.5f);
	public Vector2 my_place_on_the_earth = new Vector2();
	public Vector3 my_place_in_the_cosmos = new Vector3();


    // Hopping phase
    float hopping_phase;

    // SFX
    public AudioClip eating_sheep_sfx;
	
	void Start () {
		//Get the Earth object first.
		the_earth = transform.parent.GetComponent<Earth>();
		
		if(!the_earth){
			Debug.LogError("Wolf can't find the Earth!");
		}
		
	
		//Set up Locations.
		birthplace = new Vector2(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
		my_place_on_the_earth = birthplace;

        hopping_phase = Random.Range(0.0f, 1.0f);
	}
	
	// Unity built-in method, executes just before Unity processes physics
	// Use for managing things that have to do with physics.
	void FixedUpdate () {
        Vector2 steering = Vector2.zero;
        float distance_to_nearest_sheep = 99.0f;
        steering += the_earth.AvoidSheepdog(my_place_on_the_earth) * 4.0f;
        steering += SteeringNearestSheep(out distance_to_nearest_sheep);
        ApplySteering(steering);
        StayInBounds();

        // Eat affected sheep
        if (distance_to_nearest_sheep < 0.01f) {
            bool got_eaten;
            // The eating sound plays only when KillSheepNearHere reports true.
            got_eaten = the_earth.KillSheepNearHere(my_place_on_the_earth, 0.01f);

            if (got_eaten)
            {
                AudioSource audio = GetComponent<AudioSource>();

                audio.PlayOneShot(eating_sheep_sfx);
            }
        } 
        
        
        CleaveToTheEarth();
        transform.position = my_place_in_the_cosmos;
	}
	
	protected void ApplySteering(Vector2 steering){
		float speed = 0.14f;
		
		// Steering vectors point from the target toward the wolf, so the step is subtracted. With
		// speed 0.14, a 0.02 fixed step and steering (0.5, 0), the wolf moves 0.0014 in x.
		Vector2 max_step = steering  * speed * Time.fixedDeltaTime;
		
		Vector2 initial_location = my_place_on_the_earth;
		
		// A move happens only if it lands on a passable cell. If the wolf already stands on an
		// impassable cell, it still creeps a tenth of the step so it does not stay stuck.
		if(the_earth.IsCellPassable(my_place_on_the_earth - max_step)){
			my_place_on_the_earth -= max_step;	
		}else if(!the_earth.IsCellPassable(my_place_on_the_earth)){
			my_place_on_the_earth -= max_step * 0.1f;
		}


        // MAKE LOOK NEXT FRAME
        if (initial_location != my_place_on_the_earth)
        {
            // This aims one UV unit ahead along the motion just made. It only runs after a real
            // move, so a zero vector is never normalized.
            Vector2 next_direction = my_place_on_the_earth + (my_place_on_the_earth - initial_location).normalized;
            transform.LookAt(the_earth.GetPositionFromUV(next_direction));
        }
        
	}
	
	// Methods for steering.
	public float GetUVHeight(float y){
        return (y * 1.4f);
	}
	protected Vector2 SteeringNearestSheep(out float distance_to_nearest_sheep){
		
		
		// Sheep UV position.
		Vector2 sheep_UV_position = the_earth.LocationOfNearestSheep(my_place_on_the_earth);
		
		// Sheep UV height
		float size = GetUVHeight(the_earth.GetPositionFromUV(sheep_UV_position).y);
        // For a sheep at world height 1.0, size is 1.4 and the radius is 0.7 + 0.5 = 1.2.
        float collision_radius = size / 2.0f + 0.5f;

		
		Vector2 direction =  my_place_on_the_earth - sheep_UV_position;
		distance_to_nearest_sheep = direction.magnitude;
		if(direction.magnitude <= collision_radius){
			// The pull grows as the wolf closes in. At distance 0.2 it is 1.2 - 0.2 = 1.0.
			direction = direction.normalized * (collision_radius - direction.magnitude);
		}else{
			direction = Vector2.zero;
		}
		return direction;
	}
	
	/// <summary>
	/// The result points toward the other point, and ApplySteering subtracts it, so the wolf is
	/// pushed away. SteeringSeek is the mirror case.
	/// </summary>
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
	
		
	protected void CleaveToTheEarth()
	{
		// Get position from UV
		Vector3 next_position  = the_earth.GetPositionFromUV(my_place_on_the_earth);
		
		// Hover above it, and sink if in clover
		float height_adjustment = 0.037f + 0.075f* Mathf.Clamp01(the_earth.GetSlopeFromUV(my_place_on_the_earth)/90.0f);
		
		/// Vertical Hopping
        float max_hop = 0.2f;
        // Sin/4 stays within [-0.25, 0.25], so phase lies in [0, 0.25] and the hop is at most
        // 0.05.
        float phase = Mathf.Clamp01(Mathf.Abs(Mathf.Sin(Time.time + hopping_phase) / 4.0f));

        height_adjustment += max_hop * phase;


		// Resize to look like walking
        Vector3 nominal_scale = new Vector3(0.25f, 0.15f, 0.25f);

        float resize_amplitude = phase * 0.2f;

        // At phase 0.25 the amplitude is 0.05, so x and z shrink by 0.0125 while y grows by
        // 0.0125.
        transform.localScale = nominal_scale + new Vector3(-resize_amplitude / 4.0f, resize_amplitude / 4.0f, -resize_amplitude / 4.0f);
		
		// Apply the direction and height
		next_position = next_position + new Vector3(0.0f, height_adjustment, 0.0f);
		
		my_place_in_the_cosmos = next_position;
	}
	
	// Stay in bounds
	private void StayInBounds()
	{
		// Each coordinate is clamped to [0,1] so that the position stays on the grid.
		my_place_on_the_earth.x = Mathf.Min(1.0f, Mathf.Max(0.0f, my_place_on_the_earth.x));
		my_place_on_the_earth.y = Mathf.Min(1.0f, Mathf.Max(0.0f, my_place_on_the_earth.y));
	}
	
	
	
	// Return UV vector
	public Vector2 GetUVPosition()
	{
		return my_place_on_the_earth;	
	}

    public void Reset() {
        Destroy(gameObject);
    }
}
