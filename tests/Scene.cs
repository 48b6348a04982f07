using UnityEngine;
using Xunit;

// The engine loop is one for all scenes, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene laid out as the game's: a terrain, off the origin and sloping up its width, holding Earth
/// and LevelWatcher, with a portal and walkers as its children. Disposing it takes it out of the loop.
/// </summary>
public class Scene : System.IDisposable {
	public GameObject terrain = new GameObject("Terrain");
	public Earth earth;
	public LevelWatcher level_watcher;
	public DestinationPortal portal;
	
	// Heights run along the width, the same on every row; the portal's pull is off unless asked for.
	public Scene(float[] heights_along_width = null, float portal_height = 0.0f){
		Random.InitState(1);
		float[] along_width = heights_along_width ?? new float[] { 0.0f, 0.5f };
		float[,] heights = new float[along_width.Length, along_width.Length];
		for(int y = 0; y < along_width.Length; y++){
			for(int x = 0; x < along_width.Length; x++){
				heights[y, x] = along_width[x];
			}
		}
		TerrainData terrain_data = new TerrainData();
		terrain_data.size = new Vector3(10.0f, 2.0f, 10.0f);
		terrain_data.heightmapResolution = along_width.Length;
		terrain_data.SetHeights(0, 0, heights);
		terrain.transform.position = new Vector3(100.0f, 1.0f, -50.0f);
		terrain.AddComponent<Terrain>().terrainData = terrain_data;
		earth = terrain.AddComponent<Earth>();
		level_watcher = terrain.AddComponent<LevelWatcher>();
		portal = Add<DestinationPortal>("Portal");
		portal.birthplace = new Vector2(0.9f, 0.9f);
		portal.height = portal_height;
	}
	
	public T Add<T>(string name) where T : Component, new(){
		GameObject child = new GameObject(name);
		child.transform.parent = terrain.transform;
		return child.AddComponent<T>();
	}
	
	public Wolf AddWolf(){
		Wolf wolf = Add<Wolf>("Wolf");
		wolf.gameObject.AddComponent<AudioSource>();
		wolf.eating_sheep_sfx = new AudioClip { name = "eating_sheep_sfx" };
		return wolf;
	}
	
	public void Dispose(){
		Object.Destroy(terrain);
		EngineLoop.Step();
	}
}
