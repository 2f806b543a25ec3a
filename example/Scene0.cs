using System;
using UnityEngine;

// Scene 0 as the engine would load it: the game's objects, built from its classes and wired as the
// scripts expect. Maze cell (i, j) is at x = i*3 + 1200, z = j*3 + 900; the templates that Creator
// clones stand away from the maze, at the ball's height.
public static class Scene0 {
	static int templates;

	static GameObject Make(string name, Vector3 position, params Type[] components) {
		GameObject o = new GameObject(name);
		o.transform.position = position;
		foreach (Type t in components) {
			o.AddComponent(t);
		}
		return o;
	}

	static GameObject Template(string name, params Type[] components) {
		return Make(name, new Vector3(10 * templates++, 1, 0), components);
	}

	static Material Named(string name) {
		return new Material { name = name };
	}

	public static void Build(int level) {
		templates = 0;
		Menu menu = Make("Menu", Vector3.zero, typeof(Menu)).GetComponent<Menu>();
		Make("LeftJoystick", new Vector3(100, 0, 0));
		Make("RightJoystick", new Vector3(100, 0, 0));

		// RollABall and BallController bring the Rigidbody that they require.
		GameObject ball = Make("Player", new Vector3(1203, 1, 903), typeof(Collider), typeof(Animation), typeof(Renderer), typeof(BallController), typeof(RollABall));
		ball.tag = "Player";
		ball.renderer.material = Named("ball");
		ball.GetComponent<RollABall>().speed = 500;
		menu.player = ball.transform;
		menu.customSkin = new GUISkin();
		foreach (var field in typeof(Menu).GetFields()) {
			if (field.FieldType == typeof(Texture)) {
				field.SetValue(menu, new Texture { name = field.Name });
			}
		}

		GameObject floor = Make("pol", new Vector3(1200, 0, 900), typeof(Renderer));
		GameObject view = Make("Main Camera", Vector3.zero, typeof(Camera), typeof(ObliqueNear));
		view.GetComponent<ObliqueNear>().plane = floor.transform;
		ball.GetComponent<BallController>().cameraTransform = view.transform;
		Make("Follower", Vector3.zero, typeof(FollowTransform)).GetComponent<FollowTransform>().targetTransform = ball.transform;

		// The finish waits off the maze until the third crystal moves it onto the exit.
		GameObject finish = Template("Finish", typeof(Collider), typeof(FinishTrigger));
		finish.GetComponent<Collider>().size = new Vector3(3, 3, 3);
		Make("DieZone", new Vector3(1203, 1, 897), typeof(Collider), typeof(DieTrigger)).GetComponent<Collider>().size = new Vector3(3, 3, 3);

		Template("finarea");
		Template("stena", typeof(Renderer));
		Template("box");
		Template("zvezda1");
		Template("zvezda2");
		Template("zvezda3");
		Template("portal", typeof(Collider), typeof(Animation), typeof(PortalTrigger)).GetComponent<PortalTrigger>().player = ball.transform;
		Template("bomb", typeof(Collider), typeof(BombTrigger));
		Template("shupu", typeof(Collider), typeof(ShupuTrigger));
		Template("cristal", typeof(Collider), typeof(CristalTrigger)).GetComponent<CristalTrigger>().finish = finish.transform;
		Template("SfSpeed", typeof(Collider), typeof(SfspeedTrigger));
		Template("SfArmor", typeof(Collider), typeof(SfarmorTrigger)).GetComponent<SfarmorTrigger>().plarmor = Named("plarmor");

		// Creator's fields are named after its templates and materials.
		Creator creator = Make("Creator", Vector3.zero, typeof(Creator)).GetComponent<Creator>();
		foreach (var field in typeof(Creator).GetFields()) {
			if (field.FieldType == typeof(Transform)) {
				field.SetValue(creator, GameObject.Find(field.Name).transform);
			}
			if (field.FieldType == typeof(Material)) {
				field.SetValue(creator, Named(field.Name));
			}
		}
		floor.renderer.material = creator.kamen;
	}
}
