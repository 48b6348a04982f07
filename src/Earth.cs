using UnityEngine;

/// <summary>
/// The terrain and the flock under it, answering pilgrims and the wolf in the terrain's 0..1 UV space.
/// It expects to sit on the terrain's object, beside Terrain, with the walkers as its children.
/// </summary>
public class Earth : MonoBehaviour {
	protected TerrainData terrain_data;
	
	// Ground steeper than this, in degrees, can't be walked on.
	public float max_passable_slope = 30.0f;
	
	// The sheepdog scares walkers within its radius.
	public Vector2 sheepdog_place = new Vector2(0.5f, 0.5f);
	public float sheepdog_radius = 0.15f;
	
	// Pilgrims draw together within the flocking radius, and part when closer than the spacing.
	public float flocking_radius = 0.1f;
	public float flocking_spacing = 0.02f;
	
	// Unity built-in method, on creation (programmatic or instantiation)
	void Awake () {
		terrain_data = GetComponent<Terrain>().terrainData;
	}
	
	public Vector3 GetPositionFromUV(Vector2 uv){
		Vector3 size = terrain_data.size;
		float height = terrain_data.GetInterpolatedHeight(uv.x, uv.y);
		return transform.position + new Vector3(uv.x * size.x, height, uv.y * size.z);
	}
	
	public Vector3 GetNormalFromUV(Vector2 uv){
		return terrain_data.GetInterpolatedNormal(uv.x, uv.y);
	}
	
	// In degrees.
	public float GetSlopeFromUV(Vector2 uv){
		return terrain_data.GetSteepness(uv.x, uv.y);
	}
	
	public bool IsCellPassable(Vector2 uv){
		return GetSlopeFromUV(uv) <= max_passable_slope;
	}
	
	// Like every steering term, these point away from where the walker should go: walkers subtract
	// them.
	public Vector2 AvoidSheepdog(Vector2 uv){
		return Seek(sheepdog_place, uv, sheepdog_radius);
	}
	
	public Vector2 GetFlocking(Vector2 uv){
		Vector2 steering = Vector2.zero;
		foreach(TinyPilgrim pilgrim in GetComponentsInChildren<TinyPilgrim>()){
			Vector2 other = pilgrim.GetUVPosition();
			// The pilgrim asking is among them, at zero distance, and adds nothing.
			if((uv - other).magnitude < flocking_spacing){
				steering += Seek(other, uv, flocking_spacing);
			}else{
				steering += Seek(uv, other, flocking_radius);
			}
		}
		return steering;
	}
	
	// With no pilgrim left, the place asked about.
	public Vector2 LocationOfNearestSheep(Vector2 uv){
		Vector2 nearest = uv;
		float nearest_distance = float.MaxValue;
		foreach(TinyPilgrim pilgrim in GetComponentsInChildren<TinyPilgrim>()){
			float distance = (pilgrim.GetUVPosition() - uv).magnitude;
			if(distance < nearest_distance){
				nearest = pilgrim.GetUVPosition();
				nearest_distance = distance;
			}
		}
		return nearest;
	}
	
	public bool KillSheepNearHere(Vector2 uv, float radius){
		bool killed = false;
		foreach(TinyPilgrim pilgrim in GetComponentsInChildren<TinyPilgrim>()){
			if((pilgrim.GetUVPosition() - uv).magnitude <= radius){
				pilgrim.RemoveYourself();
				killed = true;
			}
		}
		return killed;
	}
	
	// From other to place, of length radius less distance inside the radius, else zero: the walkers'
	// SteeringSeek.
	private Vector2 Seek(Vector2 place, Vector2 other, float radius){
		Vector2 direction = place - other;
		if(direction.magnitude <= radius){
			return direction.normalized * (radius - direction.magnitude);
		}
		return Vector2.zero;
	}
}
