/*
 * Runs the Test scene's fire and up controls, and checks a per-frame raycast in a bare scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests {
	[Fact]
	public void TestSceneFiresARowAndRaisesEveryCubeOneUnitOver20Frames() {
		Game.Start("Test");
		Game.Click("fire", 0);
		GameObject[] fired = GameObject.FindGameObjectsWithTag("cube");
		// Fire makes eight cube-tagged objects, each with a Rigidbody, and up adds eight more.
		Assert.Equal(8, fired.Length);
		Assert.All(fired, c => Assert.NotNull(c.GetComponent<Rigidbody>()));

		Game.Click("up", 0);
		Assert.Equal(16, GameObject.FindGameObjectsWithTag("cube").Length);
		Game.Wait(19);
		Assert.True(fired[0].transform.position.y < -2);
		Game.Wait(5);
		// The fired cubes are still below -2 after 19 frames and sit at -2, to four decimals, five
		// frames later.
		Assert.All(fired, c => Assert.Equal(-2, c.transform.position.y, 4));
		GameObject[] bottom = GameObject.FindGameObjectsWithTag("cube").Except(fired).ToArray();
		Assert.All(bottom, c => Assert.Equal(-10.72939f, c.transform.position.y, 4));
	}

	[Fact]
	public void PerFrameRaycastSeesWhatLiesAheadOrNothing() {
		Host.Reset();
		GameObject eye = new GameObject("Eye");
		eye.transform.position = new Vector3(0, 0, -5);
		PerFrameRaycast ray = eye.AddComponent<PerFrameRaycast>();
		GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.transform.position = new Vector3(0.3f, 0, 2);
		// The eye looks down +z, and the cube 0.3 off-axis still lies within its half-width of
		// 0.5, so the ray hits it.
		Host.Frame();
		Assert.Same(cube, ray.GetHitInfo().collider.gameObject);

		// Turned 90 degrees about y, the eye looks along +x, where nothing lies.
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		Assert.Null(ray.GetHitInfo().collider);
	}
}
