using UnityEngine;

// Does the host's part: lays out the scene as a Unity scene would hold it, steps the engine loop
// for a minute of game time, and prints the level's tally.
Random.InitState(4);

// The terrain: a gentle slope rising along its width, and a ridge too steep to walk.
int resolution = 9;
float[,] heights = new float[resolution, resolution];
for(int y = 0; y < resolution; y++){
	for(int x = 0; x < resolution; x++){
		heights[y, x] = x * 0.02f + (x == 2 && y > 2 && y < 7 ? 0.8f : 0.0f);
	}
}
TerrainData terrain_data = new TerrainData();
terrain_data.size = new Vector3(20.0f, 4.0f, 20.0f);
terrain_data.heightmapResolution = resolution;
terrain_data.SetHeights(0, 0, heights);

GameObject terrain = new GameObject("Terrain");
terrain.AddComponent<Terrain>().terrainData = terrain_data;
Earth earth = terrain.AddComponent<Earth>();
earth.sheepdog_place = new Vector2(0.3f, 0.7f);
LevelWatcher level_watcher = terrain.AddComponent<LevelWatcher>();

T AddChild<T>(string name) where T : Component, new(){
	GameObject child = new GameObject(name);
	child.transform.parent = terrain.transform;
	return child.AddComponent<T>();
}

DestinationPortal portal = AddChild<DestinationPortal>("Luminous Portal");
portal.birthplace = new Vector2(0.6f, 0.5f);
portal.height = 0.4f;

int pilgrims = 12;
for(int i = 0; i < pilgrims; i++){
	AddChild<TinyPilgrim>("Pilgrim " + i);
}

Wolf wolf = AddChild<Wolf>("Wolf");
wolf.gameObject.AddComponent<AudioSource>();
wolf.eating_sheep_sfx = new AudioClip { name = "eating_sheep_sfx" };

EngineLoop.Step((int)(60.0f / Time.fixedDeltaTime));

int saved = level_watcher.apothesis_count;
int eaten = level_watcher.eaten_count;
Debug.Log("Saved: " + saved + ", eaten: " + eaten + ", still out: " + (pilgrims - saved - eaten));
