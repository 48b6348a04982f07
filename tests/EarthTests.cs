/*
 * Checks Earth's steering as walkers feel it: each test builds a Scene, steps once so Awake and
 * Start run, places walkers by hand, then steps on and reads their UV places.
 */
using UnityEngine;
using Xunit;

public class EarthTests {
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DogDrivesAWalkerInsideItsRadiusAwayAgainstTheEdgeOfTheTerrain(bool wolf){
		using Scene scene = new Scene();
		// Declared dynamic so one body drives either walker type by member name.
		dynamic walker = wolf ? scene.AddWolf() : scene.Add<TinyPilgrim>("Pilgrim");
		EngineLoop.Step();
		scene.earth.sheepdog_place = new Vector2(0.05f, 0.3f);
		// About 0.032 from the dog, inside its 0.15 radius; the subtracted term pushes along
		// (-0.03, 0.01), into the x = 0 edge and up y.
		walker.my_place_on_the_earth = new Vector2(0.02f, 0.31f);
		EngineLoop.Step(100);
		Vector2 place = walker.GetUVPosition();
		Assert.Equal(0.0f, place.x);
		Assert.InRange(place.y, 0.32f, 1.0f);
		// It stands on the terrain's surface there, hovering a little above it.
		Vector3 ground = scene.earth.GetPositionFromUV(place);
		Vector3 position = walker.transform.position;
		Assert.Equal(ground.x, position.x, 3);
		Assert.Equal(ground.z, position.z, 3);
		Assert.InRange(position.y - ground.y, 0.03f, 0.3f);
	}
	
	[Fact]
	public void PilgrimDoesNotStepOntoATooSteepRidge(){
		// The ridge's sides cover 0.25..0.75 of the width.
		using Scene scene = new Scene(new float[] { 0.0f, 0.0f, 1.0f, 0.0f, 0.0f }, 1.5f);
		scene.portal.birthplace = new Vector2(0.9f, 0.5f);
		TinyPilgrim pilgrim = scene.Add<TinyPilgrim>("Pilgrim");
		EngineLoop.Step();
		pilgrim.my_place_on_the_earth = new Vector2(0.1f, 0.5f);
		EngineLoop.Step(1000);
		// With five samples over 10 units, the ridge climbs 2 units in 2.5, about 38.7 degrees
		// against the 30 allowed, so the pilgrim halts on the flat first cell.
		Assert.InRange(pilgrim.GetUVPosition().x, 0.2f, 0.25f);
		Assert.True(scene.earth.IsCellPassable(pilgrim.GetUVPosition()));
		Assert.Equal(0, scene.level_watcher.apothesis_count);
	}
	
	[Fact]
	public void PilgrimsDrawTogetherPartWhenTooCloseAndStayPutAlone(){
		using Scene scene = new Scene();
		// 0 and 1 are 0.05 apart, inside the 0.1 flocking radius; 2 and 3 are 0.002 apart, under
		// the 0.02 spacing; 4 is over 0.7 from the rest and 0.42 from the dog.
		Vector2[] places = { new Vector2(0.1f, 0.1f), new Vector2(0.15f, 0.1f), new Vector2(0.8f, 0.2f), new Vector2(0.802f, 0.2f), new Vector2(0.2f, 0.8f) };
		TinyPilgrim[] pilgrims = new TinyPilgrim[places.Length];
		for(int i = 0; i < places.Length; i++){
			pilgrims[i] = scene.Add<TinyPilgrim>("Pilgrim " + i);
		}
		EngineLoop.Step();
		for(int i = 0; i < places.Length; i++){
			pilgrims[i].my_place_on_the_earth = places[i];
		}
		EngineLoop.Step(200);
		Assert.InRange((pilgrims[0].GetUVPosition() - pilgrims[1].GetUVPosition()).magnitude, 0.0f, 0.045f);
		Assert.InRange((pilgrims[2].GetUVPosition() - pilgrims[3].GetUVPosition()).magnitude, 0.005f, 1.0f);
		Assert.Equal(places[4], pilgrims[4].GetUVPosition());
	}
	
	[Fact]
	public void WolfClosesInOnTheNearerOfTwoPilgrims(){
		using Scene scene = new Scene();
		Wolf wolf = scene.AddWolf();
		TinyPilgrim near = scene.Add<TinyPilgrim>("Near");
		TinyPilgrim far = scene.Add<TinyPilgrim>("Far");
		EngineLoop.Step();
		wolf.my_place_on_the_earth = new Vector2(0.2f, 0.2f);
		near.my_place_on_the_earth = new Vector2(0.35f, 0.2f);
		far.my_place_on_the_earth = new Vector2(0.2f, 0.5f);
		EngineLoop.Step(20);
		// Near starts 0.15 away and far 0.3, so the wolf heads for near.
		Assert.InRange((wolf.GetUVPosition() - near.GetUVPosition()).magnitude, 0.0f, 0.1f);
		Assert.InRange((wolf.GetUVPosition() - far.GetUVPosition()).magnitude, 0.3f, 1.0f);
	}
}
