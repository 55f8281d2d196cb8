using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene components' jobs, run through the engine stand-in's frame loop (its scene is static).
public class SceneTests
{
	public SceneTests()
	{
		Host.Reset();
		new GameObject("GameCoreObject").AddComponent<AudioSource>();
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Host.Step();
	}

	static GameObject Make(string name, Vector3 position, float radius = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		if (radius > 0)
			g.AddComponent<SphereCollider>().radius = radius;
		return g;
	}

	static GameObject Prefab(string name, float radius = 0)
	{
		GameObject g = Host.Prefab(name);
		if (radius > 0)
			g.AddComponent<SphereCollider>().radius = radius;
		return g;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	// A shot as the camera fires it: pushed once with a force, flying at 10 units a second.
	static GameObject Fire(Vector3 from, Vector3 direction)
	{
		GameObject shot = Make("Shoot", from, 0.25f);
		Shoot s = shot.AddComponent<Shoot>();
		s.shootExplosion = Prefab("ShootExplosion");
		s.robotExplosion = Prefab("RobotExplosion");
		s.s_robot_damage = Clip("robot_damage");
		s.s_robot_explosion = Clip("robot_explosion");
		Rigidbody body = shot.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.AddForce(direction * 500);
		return shot;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.3f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void A_shot_destroys_an_easy_robot_and_only_damages_a_hard_one()
	{
		Make("RobotEasy01", new Vector3(0, 0, 5), 1);
		Make("RobotHard01", new Vector3(10, 0, 5), 1);
		Fire(Vector3.zero, Vector3.forward);
		Fire(new Vector3(10, 0, 0), Vector3.forward);
		Run(1);
		Assert.Null(GameObject.Find("RobotEasy01"));
		Assert.NotNull(GameObject.Find("RobotHard01"));
		Assert.Null(GameObject.Find("Shoot"));
		Assert.NotNull(GameObject.Find("RobotExplosion(Clone)"));
		Assert.Equal(new[] { "robot_explosion", "robot_damage" }, Host.sounds);
	}

	[Fact]
	public void A_falling_box_crushes_a_robot_and_the_universe_removes_what_touches_it()
	{
		GameObject box = Make("Box01", new Vector3(0, 3, 0), 0.5f);
		box.AddComponent<Box>().robotExplosion = Prefab("RobotExplosion");
		box.AddComponent<Rigidbody>();
		Make("RobotEasy01", Vector3.zero, 1);
		Run(1);
		Assert.Null(GameObject.Find("RobotEasy01"));
		Assert.NotNull(GameObject.Find("RobotExplosion(Clone)"));

		Make("Universe", new Vector3(0, -10, 0), 6);
		Run(1);
		Assert.Null(GameObject.Find("Box01"));

		Make("Universe", new Vector3(50, 0, 0), 5).AddComponent<UniverseCollision>();
		Make("Asteroid", new Vector3(50, 0, 0), 1);
		Run(0.1f);
		Assert.Null(GameObject.Find("Asteroid"));
	}

	static FlameBarrel Barrel(string name, Vector3 position, float timeExplode)
	{
		FlameBarrel barrel = Make(name, position, 1).AddComponent<FlameBarrel>();
		barrel.timeExplode = timeExplode;
		barrel.flameEffect = Prefab("Flame");
		barrel.flameLight = Prefab("Light");
		barrel.barrelExplosion = Prefab("BarrelExplosion", 3);
		return barrel;
	}

	[Fact]
	public void A_lit_barrel_burns_explodes_and_lights_the_next_one_and_a_falling_wall_destroys_it()
	{
		FlameBarrel first = Barrel("Barrel01", Vector3.zero, 1);
		FlameBarrel second = Barrel("Barrel02", new Vector3(3, 0, 0), 1);
		Fire(new Vector3(0, 0, -3), Vector3.forward);
		Run(0.4f);
		Assert.Equal("BurningBarrel", first.name);
		Assert.NotNull(first.transform.Find("Flame(Clone)"));
		Assert.NotNull(first.transform.Find("Light(Clone)"));
		Assert.Equal("Barrel02", second.name);
		Run(1);
		Assert.False(first);
		Assert.Equal("BurningBarrel", second.name);

		FlameBarrel third = Barrel("Barrel03", new Vector3(40, 0, 0), 0);
		Make("FallingWall", new Vector3(40, 0, 0), 1);
		Run(0.1f);
		Assert.False(third);
	}
}
