/*
 * Each test builds a small scene by hand from named objects, sphere colliders and the game's
 * components, advances it with Run, and then checks positions, names, children and the recorded
 * sounds. Because that state is static, Host.Reset runs before every test, and the assembly
 * attribute turns off parallel tests, which would otherwise share one scene. Many objects are
 * plain markers found or reacted to by name alone, such as BurningBarrel, BarrelExplosion,
 * FallingWall and Universe, carrying at most a collider.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the scene components do, run through the engine stand-in's frame loop (its scene is static).
public class SceneTests
{
	public SceneTests()
	{
		// xUnit makes a new instance for every test, so each test starts from a reset scene that
		// holds a GameCoreObject with an AudioSource.
		Host.Reset();
		new GameObject("GameCoreObject").AddComponent<AudioSource>();
	}

	static void Run(float seconds)
	{
		// Seconds are turned into steps of 0.02 and rounded: Run(1) is 50 steps, Run(1.414f) is 71
		// and Run(0.04f) is 2.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Host.Step();
	}

	static GameObject Make(string name, Vector3 position, float radius = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		// A radius of 0 leaves the object without a collider, as for path points, frames and the
		// camera, which need only a position.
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

	/// <summary>
	/// Only the name is set; Host.sounds is compared with these names.
	/// </summary>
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
		// A force of 500 on a unit mass over one 0.02-second step gives the 10 units a second, and
		// no gravity keeps the shot level.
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
		// Each robot is 5 units ahead of its shot. With radii of 1 and 0.25, the 3.75-unit gap
		// closes in about 0.375 seconds, well inside Run(1).
		Make("RobotEasy01", new Vector3(0, 0, 5), 1);
		Make("RobotHard01", new Vector3(10, 0, 5), 1);
		Fire(Vector3.zero, Vector3.forward);
		Fire(new Vector3(10, 0, 0), Vector3.forward);
		Run(1);
		Assert.Null(GameObject.Find("RobotEasy01"));
		Assert.NotNull(GameObject.Find("RobotHard01"));
		Assert.Null(GameObject.Find("Shoot"));
		Assert.NotNull(GameObject.Find("RobotExplosion(Clone)"));
		// Exactly two sounds are recorded, in the order the shots were fired, and afterwards no
		// shot is left in the scene.
		Assert.Equal(new[] { "robot_explosion", "robot_damage" }, Host.sounds);
	}

	[Fact]
	public void A_falling_box_crushes_a_robot_and_the_universe_removes_what_touches_it()
	{
		// Radii of 0.5 and 1 leave a 1.5-unit gap, which a fall under 9.81 units per second
		// squared closes in about 0.55 seconds.
		GameObject box = Make("Box01", new Vector3(0, 3, 0), 0.5f);
		box.AddComponent<Box>().robotExplosion = Prefab("RobotExplosion");
		box.AddComponent<Rigidbody>();
		Make("RobotEasy01", Vector3.zero, 1);
		Run(1);
		Assert.Null(GameObject.Find("RobotEasy01"));
		Assert.NotNull(GameObject.Find("RobotExplosion(Clone)"));

		// This Universe has only a collider and no UniverseCollision, yet the box falling into it
		// is still removed.
		Make("Universe", new Vector3(0, -10, 0), 6);
		Run(1);
		Assert.Null(GameObject.Find("Box01"));

		// With UniverseCollision, an overlapping Asteroid that has no Rigidbody is gone within
		// five steps.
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
		// A blast radius of 3 reaches the neighbouring barrel 3 units away, whose own radius is 1.
		barrel.barrelExplosion = Prefab("BarrelExplosion", 3);
		return barrel;
	}

	[Fact]
	public void A_lit_barrel_burns_explodes_and_lights_the_next_one_and_a_falling_wall_destroys_it()
	{
		FlameBarrel first = Barrel("Barrel01", Vector3.zero, 1);
		FlameBarrel second = Barrel("Barrel02", new Vector3(3, 0, 0), 1);
		// The shot reaches the first barrel after about 0.175 seconds, so the barrel is burning at
		// 0.4. With timeExplode 1 it explodes before 1.4 seconds and lights the second barrel.
		Fire(new Vector3(0, 0, -3), Vector3.forward);
		Run(0.4f);
		Assert.Equal("BurningBarrel", first.name);
		Assert.NotNull(first.transform.Find("Flame(Clone)"));
		Assert.NotNull(first.transform.Find("Light(Clone)"));
		Assert.Equal("Barrel02", second.name);
		Run(1);
		// Assert.False on a component relies on Unity's check for a destroyed object.
		Assert.False(first);
		Assert.Equal("BurningBarrel", second.name);

		// A FallingWall overlapping from the start destroys this barrel within five steps, with no
		// shot fired.
		FlameBarrel third = Barrel("Barrel03", new Vector3(40, 0, 0), 0);
		Make("FallingWall", new Vector3(40, 0, 0), 1);
		Run(0.1f);
		Assert.False(third);
	}

	static RobotSmoothMotion Robot(string path, float time)
	{
		RobotSmoothMotion robot = Make("RobotEasy01", Vector3.zero, 1).AddComponent<RobotSmoothMotion>();
		robot.path = path;
		robot.time = time;
		robot.dummy = Prefab("Dummy");
		robot.robotExplosion = Prefab("RobotExplosion");
		robot.robotFire = Prefab("Fire");
		return robot;
	}

	[Fact]
	public void A_robot_goes_round_its_path_catches_fire_from_a_burning_barrel_and_dies_in_an_explosion()
	{
		Make("P1", new Vector3(0, 0, 0));
		Make("P2", new Vector3(10, 0, 0));
		Make("P3", new Vector3(10, 0, 10));
		// Legs of 10, 10 and 14.1 units, closed back to P1, in 3.414 seconds: 10 units a second.
		RobotSmoothMotion robot = Robot("P1,P2,P3", 3.414f);
		// A frame that starts turned and stays still leaves the path as it is.
		Make("Frame", Vector3.zero).transform.rotation = Quaternion.Euler(0, 90, 0);
		robot.reference_system = "Frame";
		Run(1);
		Near(new Vector3(10, 0, 0), robot.transform.position);
		Run(1);
		Near(new Vector3(10, 0, 10), robot.transform.position);
		Run(1.414f);
		Near(Vector3.zero, robot.transform.position);

		// Placed 50 units up, away from the others and touching a plain BurningBarrel. It catches
		// fire within 0.5 seconds and is destroyed by 1.1, after its timeExplode of 1.
		RobotSmoothMotion burning = Robot("", 1);
		burning.transform.position = new Vector3(0, 50, 0);
		burning.timeExplode = 1;
		Make("BurningBarrel", new Vector3(0, 50, 1), 1);
		Run(0.5f);
		Assert.NotNull(burning.transform.Find("Fire(Clone)"));
		Assert.True(burning);
		Run(0.6f);
		Assert.False(burning);

		RobotSmoothMotion blasted = Robot("", 1);
		blasted.transform.position = new Vector3(0, -50, 0);
		// Five frames pass before the BarrelExplosion object appears beside it, and two more steps
		// are enough to destroy it.
		Run(0.1f);
		Make("BarrelExplosion", new Vector3(0, -50, 1), 1);
		Run(0.04f);
		Assert.False(blasted);
	}

	[Fact]
	public void A_shot_removes_both_crosshairs()
	{
		GameObject target = Make("Target", new Vector3(0, 0, 3), 1);
		target.AddComponent<Crosshairs>();
		Make("Crosshair01", Vector3.zero).transform.parent = target.transform;
		Make("Crosshair02", Vector3.zero).transform.parent = target.transform;
		Fire(Vector3.zero, Vector3.forward);
		Run(0.5f);
		// Both children are gone, not only from the target but from the whole scene.
		Assert.Null(target.transform.Find("Crosshair01"));
		Assert.Null(target.transform.Find("Crosshair02"));
		Assert.Null(GameObject.Find("Crosshair01"));
	}

	[Fact]
	public void A_reference_system_carries_its_object_until_a_shot_releases_it()
	{
		GameObject frame = Make("Frame", Vector3.zero);
		// Turned -90 degrees about y, the frame holds the rider at local (0, 0, -5). Once the
		// frame moves to z 3 and turns back to 0, that offset puts the rider at (0, 0, -2).
		frame.transform.rotation = Quaternion.Euler(0, -90, 0);
		GameObject rider = Make("Rider", new Vector3(5, 0, 0), 1);
		ReferenceSystem follow = rider.AddComponent<ReferenceSystem>();
		follow.reference_system = "Frame";
		follow.release_on_shoot = true;
		rider.AddComponent<Rigidbody>().useGravity = false;
		Run(0.1f);
		Near(new Vector3(5, 0, 0), rider.transform.position, 0.01f);
		frame.transform.position = new Vector3(0, 0, 3);
		frame.transform.rotation = Quaternion.Euler(0, 0, 0);
		Run(0.1f);
		Near(new Vector3(0, 0, -2), rider.transform.position, 0.01f);

		// The shot from z -6 hits the rider at z -2, renames it and frees it. After that, moving
		// the frame no longer carries the rider, and it drops more than one unit in 0.5 seconds
		// although useGravity was turned off.
		Fire(new Vector3(0, 0, -6), Vector3.forward);
		Run(0.5f);
		Assert.Equal("Rider- Released", rider.name);
		frame.transform.position = new Vector3(0, 0, 100);
		float y = rider.transform.position.y;
		Run(0.5f);
		Assert.True(rider.transform.position.y < y - 1);
		Assert.True(rider.transform.position.z < 0);
	}

	[Fact]
	public void A_portal_sends_an_object_out_of_its_exit_turned_and_not_straight_back()
	{
		GameObject entry = Make("PortalA", Vector3.zero);
		GameObject exit = Make("PortalB", new Vector3(20, 0, 0));
		// Turning the exit 90 degrees about y maps the ball's velocity (5, 0, 0) to (0, 0, -5);
		// one second later the ball is still moving away from the exit.
		exit.transform.rotation = Quaternion.Euler(0, 90, 0);
		entry.tag = exit.tag = "Portal";
		entry.AddComponent<Portal>().exit = exit;
		exit.AddComponent<Portal>().exit = entry;
		GameObject ball = Make("Ball", new Vector3(-3, 0, 0));
		ball.AddComponent<PortalListener>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
		Run(0.5f);
		Near(new Vector3(20, 0, 0), ball.transform.position, 2);
		Near(new Vector3(0, 0, -5), ball.GetComponent<Rigidbody>().velocity, 0.01f);
		Run(1);
		Near(new Vector3(20, 0, -6.4f), ball.transform.position, 0.5f);
	}

	[Fact]
	public void Comets_and_moons_orbit_their_pivot()
	{
		GameObject pivot = Make("Planet", new Vector3(0, 0, 0));
		// Speeds are degrees a second about y. After 1 second the comet has turned 90 degrees,
		// from (10, 0, 0) to (0, 0, -10), and the moon 180 degrees, from (0, 0, 5) to (0, 0, -5).
		Comet comet = Make("Comet", new Vector3(10, 0, 0)).AddComponent<Comet>();
		comet.pivot = pivot;
		comet.speed = 90;
		Moon moon = Make("Moon", new Vector3(0, 0, 5)).AddComponent<Moon>();
		moon.planet = pivot;
		moon.speed = 180;
		Run(1);
		Near(new Vector3(0, 0, -10), comet.transform.position, 0.05f);
		Near(new Vector3(0, 0, -5), moon.transform.position, 0.05f);
	}

	[Fact]
	public void Planets_and_rotating_objects_spin_about_their_axes()
	{
		SU_Planet planet = Make("Planet", Vector3.zero).AddComponent<SU_Planet>();
		planet.planetRotation = new Vector3(0, 45, 0);
		Rotation spinner = Make("Spinner", Vector3.zero).AddComponent<Rotation>();
		spinner.rotationSpeed_Z = 30;
		Rotation backwards = Make("Backwards", Vector3.zero).AddComponent<Rotation>();
		backwards.rotationSpeed_Y = -30;
		Run(1);
		Near(new Vector3(0, 45, 0), planet.transform.eulerAngles, 0.05f);
		Near(new Vector3(0, 0, 30), spinner.transform.eulerAngles, 0.05f);
		// -30 degrees over one second reads as 330, because eulerAngles reports angles from 0 to
		// 360.
		Near(new Vector3(0, 330, 0), backwards.transform.eulerAngles, 0.05f);
	}

	[Fact]
	public void Tweened_objects_bob_loop_their_path_and_reach_their_point()
	{
		FloatingObject bob = Make("Bob", new Vector3(0, 5, 0)).AddComponent<FloatingObject>();
		Make("A", new Vector3(20, 0, 0));
		Make("B", new Vector3(30, 0, 0));
		PlatformMotion1 platform = Make("Platform", Vector3.zero).AddComponent<PlatformMotion1>();
		platform.path = "A,B";
		platform.time = 2;
		GameObject mover = Make("Mover", Vector3.zero);
		mover.AddComponent<Movement>();
		// The bob is 0.3 below its start after one second and 0.3 above after two. The platform is
		// at B halfway through its two seconds and back at A at their end. The mover covers a
		// tenth of the way to (10, 10, 100) each second and ends exactly there at 10 seconds.
		Run(1);
		Near(new Vector3(0, 4.7f, 0), bob.transform.position, 0.05f);
		Near(new Vector3(30, 0, 0), platform.transform.position, 0.2f);
		Near(new Vector3(1, 1, 10), mover.transform.position, 0.2f);
		Run(1);
		Near(new Vector3(0, 5.3f, 0), bob.transform.position, 0.05f);
		Near(new Vector3(20, 0, 0), platform.transform.position, 0.2f);
		Run(9);
		Near(new Vector3(10, 10, 100), mover.transform.position, 0.01f);
	}

	[Fact]
	public void An_object_follows_the_camera()
	{
		GameObject cam = Make("Main Camera", Vector3.zero);
		FollowCamera follower = Make("Sky", new Vector3(5, 5, 5)).AddComponent<FollowCamera>();
		// The follower starts at (5, 5, 5) yet ends on the camera's new position, so it keeps no
		// offset.
		Run(0.1f);
		cam.transform.position = new Vector3(1, 2, 3);
		Run(0.1f);
		Near(new Vector3(1, 2, 3), follower.transform.position, 0.01f);
	}

	[Fact]
	public void The_camera_zooms_in_steps_within_its_range_and_strafes_its_target_within_reach()
	{
		// Both values are static and persist between tests, so they are set here.
		GameCore.current_level = 1;
		GameObject chase = Make("Chase", Vector3.zero);
		CameraMotion motion = Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<CameraMotion>();
		CameraMotion.distance = 15;
		// From 15, one zoom_in reaches 10, the lowest distance; twenty zoom_outs reach 100, the
		// highest.
		motion.zoom_in();
		Assert.Equal(10, CameraMotion.distance);
		Assert.False(motion.can_zoom_in());
		motion.zoom_in();
		Assert.Equal(10, CameraMotion.distance);
		for (int i = 0; i < 20; i++)
			motion.zoom_out();
		Assert.Equal(100, CameraMotion.distance);
		Assert.False(motion.can_zoom_out());

		Run(0.1f);
		// Each strafe moves the chase object 5 units within the next 1.1 seconds: right along x,
		// then backward along -z.
		motion.strafe_right();
		Run(1.1f);
		Near(new Vector3(5, 0, 0), chase.transform.position, 0.01f);
		motion.strafe_backward();
		Run(1.1f);
		Near(new Vector3(5, 0, -5), chase.transform.position, 0.01f);

		// At z 88 the chase object is out of reach, so strafe_forward leaves it where it is.
		chase.transform.position = new Vector3(0, 0, 88);
		motion.strafe_forward();
		Run(1.1f);
		Near(new Vector3(0, 0, 88), chase.transform.position, 0.01f);
	}
}
