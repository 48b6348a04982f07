// Stand-in for the Unity engine's UnityEngine: a terrain over a heightmap, with the lookups the
// Earth makes, at a point given in 0..1 across the terrain.
namespace UnityEngine {
	public class Terrain : Component {
		public TerrainData terrainData;
	}

	public class TerrainData {
		// Width, height and length in world units; heights in 0..1 scale by the height.
		public Vector3 size = new Vector3(1.0f, 1.0f, 1.0f);
		float[,] heights = new float[2, 2];

		// Samples along each side; setting it flattens the heightmap.
		public int heightmapResolution {
			get { return heights.GetLength(0); }
			set { heights = new float[value, value]; }
		}

		// Rows of the given heights run along the length, columns along the width.
		public void SetHeights(int x_base, int y_base, float[,] values){
			for(int y = 0; y < values.GetLength(0); y++){
				for(int x = 0; x < values.GetLength(1); x++){
					heights[y_base + y, x_base + x] = values[y, x];
				}
			}
		}

		public float GetInterpolatedHeight(float x, float y){ return Sample(x, y).y; }

		public Vector3 GetInterpolatedNormal(float x, float y){
			Vector3 sample = Sample(x, y);
			return new Vector3(-sample.x, 1.0f, -sample.z).normalized;
		}

		// In degrees: 0 on flat ground.
		public float GetSteepness(float x, float y){ return Mathf.Acos(GetInterpolatedNormal(x, y).y) * Mathf.Rad2Deg; }

		// Bilinear sample of the heightmap cell holding the point, clamped to the terrain: its rise
		// along the width (x), its height (y) and its rise along the length (z), in world units.
		Vector3 Sample(float x, float y){
			int last = heights.GetLength(0) - 1;
			float u = Mathf.Clamp01(x) * last;
			float v = Mathf.Clamp01(y) * last;
			int i = System.Math.Min((int)u, last - 1);
			int j = System.Math.Min((int)v, last - 1);
			float fu = u - i;
			float fv = v - j;
			float a = heights[j, i], b = heights[j, i + 1], c = heights[j + 1, i], d = heights[j + 1, i + 1];
			float height = (a + (b - a) * fu) * (1.0f - fv) + (c + (d - c) * fu) * fv;
			float rise_x = ((b - a) * (1.0f - fv) + (d - c) * fv) * last / size.x;
			float rise_z = ((c - a) * (1.0f - fu) + (d - b) * fu) * last / size.z;
			return new Vector3(rise_x, height, rise_z) * size.y;
		}
	}
}
