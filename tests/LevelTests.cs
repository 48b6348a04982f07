/*
 * Checks the level's tally and removals: pilgrims saved by the portal's pull or eaten by the wolf,
 * the portal's resting place, and the wolf's Reset, each in its own Scene.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void PilgrimInsideThePortalsPullIsSavedOnceThenStaysPut(){
		using Scene scene = new Scene(portal_height: 0.2f);
		TinyPilgrim pilgrim = scene.Add<TinyPilgrim>("Pilgrim");
		EngineLoop.Step();
		pilgrim.my_place_on_the_earth = new Vector2(0.85f, 0.85f);
		// The pilgrim starts about 0.071 from the portal at (0.9, 0.9), inside the 0.2 pull; 600
		// steps are 12 seconds of game time.
		EngineLoop.Step(600);
		Assert.Equal(1, scene.level_watcher.apothesis_count);
		Vector2 saved_place = pilgrim.GetUVPosition();
		EngineLoop.Step(100);
		Assert.Equal(saved_place, pilgrim.GetUVPosition());
		Assert.Equal(1, scene.level_watcher.apothesis_count);
		Assert.Equal(0, scene.level_watcher.eaten_count);
	}
	
	[Fact]
	public void WolfEatsAPilgrimBesideItOnceAndItLeavesTheScene(){
		using Scene scene = new Scene(portal_height: 0.2f);
		Wolf wolf = scene.AddWolf();
		TinyPilgrim pilgrim = scene.Add<TinyPilgrim>("Pilgrim");
		EngineLoop.Step();
		// Beside the portal too: eaten, it must not walk on into it.
		wolf.my_place_on_the_earth = new Vector2(0.9f, 0.905f);
		pilgrim.my_place_on_the_earth = new Vector2(0.905f, 0.9f);
		EngineLoop.Step(100);
		Assert.Equal(1, scene.level_watcher.eaten_count);
		Assert.Equal(0, scene.level_watcher.apothesis_count);
		// Destroy takes effect only at the end of a step, which drops the pilgrim from the
		// terrain's children.
		Assert.Null(scene.earth.GetComponentInChildren<TinyPilgrim>());
	}
	
	[Fact]
	public void PortalStandsAtItsBirthplaceOnTheSurfaceWithWorldEntitysHover(){
		using Scene scene = new Scene();
		scene.portal.birthplace = new Vector2(0.4f, 0.7f);
		EngineLoop.Step();
		Assert.Equal(new Vector2(0.4f, 0.7f), scene.portal.GetLocation());
		// The terrain stands at (100, 1, -50), 10 wide and long, rising 1 across its width.
		Vector3 position = scene.portal.transform.position;
		// x is 100 plus 0.4 of the width; y is the terrain's 1, plus a height of 0.2 scaled by 2,
		// plus the hover; z is -50 plus 7.
		Assert.Equal(104.0f, position.x, 3);
		Assert.Equal(1.0f + 0.4f + 0.075f, position.y, 3);
		Assert.Equal(-43.0f, position.z, 3);
	}
	
	[Fact]
	public void WolfResetRemovesTheWolfFromTheScene(){
		using Scene scene = new Scene();
		Wolf wolf = scene.AddWolf();
		EngineLoop.Step();
		wolf.Reset();
		// A step is needed, as removal from the scene happens only at a step's end.
		EngineLoop.Step();
		Assert.Null(scene.earth.GetComponentInChildren<Wolf>());
	}
}
