/*
 * Tests play the game through Play and Engine: each starts a game with named integer settings,
 * feeds touches, tilt or bare frames, then checks the ball, the camera, the pickups and the saved
 * progress. Statics such as Menu.keyforward, BallController.x and Input.acceleration carry from
 * frame to frame, so tests set or clear them where a later step depends on them. Timings count
 * frames of 0.02 s at time scale 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BallTests {
	/// <summary>
	/// GUI points count from the top-left and touches from the bottom-left, so y is flipped against
	/// Screen.height: on the 480-pixel screen, GUI y 250 becomes touch y 230. The touch is held for
	/// every frame given, then lifted.
	/// </summary>
	static void Hold(Vector2 guiPoint, Vector2 delta, int frames) {
		Input.touches.Add(new Touch { position = new Vector2(guiPoint.x, Screen.height - guiPoint.y), deltaPosition = delta });
		Play.Frames(frames);
		Input.touches.Clear();
	}

	/// <summary>
	/// The middle of a control's rect, so the tap falls inside it.
	/// </summary>
	static Vector2 Centre(Rect r) => new Vector2(r.x + r.width / 2, r.y + r.height / 2);

	[Fact]
	public void ArrowsRollTheBallAsSeenFromTheCamera() {
		Play.StartGame();
		Vector3 start = Play.Ball.transform.position;
		Hold(Centre(Play.Control("tx_up")), Vector2.zero, 20);
		Assert.Equal(1, Menu.keyforward);
		Vector3 moved = Play.Ball.transform.position - start;
		Assert.True(moved.z > 0.5f && System.Math.Abs(moved.x) < 0.01f);
		Transform view = GameObject.Find("Main Camera").transform;
		// At pitch 30 and yaw 0 the camera's forward is (0, -0.5, 0.866), and LateUpdate puts it 8
		// units back along it, at the ball plus (0, 4, -6.93): behind and above.
		Assert.True(view.position.z < Play.Ball.transform.position.z && view.position.y > Play.Ball.transform.position.y);

		// One frame without a touch must bring both arrow values back to zero.
		Play.Frames(1);
		Assert.Equal((0, 0), (Menu.keyforward, Menu.keyright));

		// At yaw 90 the camera's right, (1, 0, 0) turned about y, is (0, 0, -1), so the right
		// arrow now pushes toward -z; the velocity is cleared so the first push does not carry
		// into this one.
		BallController.x = 90;
		Play.Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		start = Play.Ball.transform.position;
		Hold(Centre(Play.Control("tx_right")), Vector2.zero, 20);
		Assert.Equal(1, Menu.keyright);
		moved = Play.Ball.transform.position - start;
		Assert.True(moved.z < -0.5f && System.Math.Abs(moved.x) < 0.01f);
	}

	[Theory]
	[InlineData(0, 10, 3)]
	[InlineData(1, 10, 0)]
	[InlineData(3, 700, 3)]
	public void DragTurnsTheCameraOutsideTheArrowsOrAnywhereWithTilt(int joytype, float x, float turned) {
		// Each case holds a 10-pixel rightward drag for two frames at GUI height 250, x pixels
		// from the left, and expects the yaw BallController.x to end at turned, to three decimals.
		Play.StartGame(("joytype", joytype));
		Hold(new Vector2(x, 250), new Vector2(10, 0), 2);
		Assert.Equal(turned, BallController.x, 3);
	}

	[Fact]
	public void TiltRollsAndTurnsTheBall() {
		Play.StartGame();
		Vector3 start = Play.Ball.transform.position;
		Input.acceleration = new Vector3(0, -1, 0);
		Play.Frames(20);
		// Input.acceleration is static, so it is cleared before the checks and any later frames.
		Input.acceleration = Vector3.zero;
		Assert.True(Play.Ball.transform.position.x - start.x > 0.3f);
		// The ball's up axis leaning away from world up shows it was turned as well as moved.
		Assert.True((Play.Ball.transform.rotation * Vector3.up).y < 0.9f);
	}

	[Fact]
	public void CrystalsLightUpAndTheThirdOpensTheExit() {
		Play.StartGame();
		// Instantiate names each copy after its template plus "(Clone)", which tells the maze's
		// crystals from the template.
		GameObject[] crystals = Engine.objects.Where(o => o.name == "cristal(Clone)").ToArray();
		Transform finish = GameObject.Find("Finish").transform;
		for (int taken = 1; taken <= 3; taken++) {
			Play.RollOnto(crystals[taken - 1]);
			// The frame lets the taken crystal leave Engine.objects and OnGUI draw the lit
			// crystals again.
			Play.Frames(1);
			Assert.Equal(taken, Menu.levelcristal);
			Assert.DoesNotContain(crystals[taken - 1], Engine.objects);
			Assert.Equal(taken, GUI.drawn.Count(d => d.text == "texture_cris"));
			// Only the third crystal moves the finish: to the last column's x, (Creator.width - 1)
			// * 3 + 1200 by Scene0's layout, and past the last row in z.
			Assert.Equal(taken == 3, finish.position.x == (Creator.width - 1) * 3 + 1200 && finish.position.z == Creator.height * 3 + 906.2f);
		}
	}

	[Fact]
	public void FinishSavesTheNextLevelAndTheTime() {
		Play.StartGame(("Level", 34));
		// 100 frames of 0.02 s are 2 s, the time saved below.
		Play.Frames(100);
		Play.RollOnto(GameObject.Find("Finish"));
		Play.Frames(1);
		// Finishing level 34 saves 35 as both the next and the highest level and 2 as its time;
		// the menu shows that next level counted from one, 36.
		Assert.Equal((35, 35, 2), (PlayerPrefs.GetInt("Level", 0), PlayerPrefs.GetInt("MAXLevel", 0), PlayerPrefs.GetInt("TimeLevel34", 0)));
		Assert.False(Menu.gameMode);
		Assert.True(Play.Shows("Level: 36") && Play.Shows("Start Game"));
	}

	[Fact]
	public void SlowerFinishKeepsTheBestTimeAndMaxLevelOnlyRises() {
		// The stored best of 1 s beats this 2 s run and MAXLevel 9 is above the new 3, so both
		// stay.
		Play.StartGame(("Level", 2), ("MAXLevel", 9), ("TimeLevel2", 1));
		Play.Frames(100);
		Play.RollOnto(GameObject.Find("Finish"));
		Assert.Equal((3, 9, 1), (PlayerPrefs.GetInt("Level", 0), PlayerPrefs.GetInt("MAXLevel", 0), PlayerPrefs.GetInt("TimeLevel2", 0)));
	}

	[Fact]
	public void LastLevelWrapsToTheFirstAndShowsItsTimeInResults() {
		Play.StartGame(("Level", 35), ("MAXLevel", 35));
		Play.Frames(100);
		Play.RollOnto(GameObject.Find("Finish"));
		Play.Frames(1);
		// The level after 35 is 0, while MAXLevel stays 35.
		Assert.Equal((0, 35), (PlayerPrefs.GetInt("Level", -1), PlayerPrefs.GetInt("MAXLevel", 0)));
		Play.Tap("Levels");
		Play.Tap("Results");
		// A tap near the bottom of the scrollbar brings the last level's line into view; its 2 s
		// show as 00:02.
		Play.Tap("Scrollbar", 0.5f, 0.99f);
		Assert.True(Play.Shows("Level 36. Time: 00:02"));
	}

	[Fact]
	public void DieZoneRestartsTheLevel() {
		Play.StartGame();
		int[,] maze = Creator.maze;
		// DieZone sits at z 897, two cells from the ball's start at z 903.
		Play.RollOnto(GameObject.Find("DieZone"));
		Assert.NotSame(maze, Creator.maze);
		Assert.False(Menu.gameMode);
		// Positions are compared as text, to one decimal, so float noise does not fail the check.
		Assert.Equal(new Vector3(1203, 1, 903).ToString(), Play.Ball.transform.position.ToString());
	}

	[Fact]
	public void BombPickupSetsTheFlagAndExplodes() {
		Play.StartGame();
		GameObject bomb = GameObject.Find("bomb");
		Play.RollOnto(bomb);
		Assert.Equal(1, PlayerPrefs.GetInt("bomb", 0));
		Assert.Equal("anim_player1", Play.Ball.animation.queue[0]);
		Assert.DoesNotContain(bomb, Engine.objects);
	}

	[Fact]
	public void PortalPlaysOutThenMovesTheBallToAFreeCell() {
		Play.StartGame();
		GameObject portal = GameObject.Find("portal");
		Play.RollOnto(portal);
		Assert.Contains(portal, Engine.objects);
		// 60 frames are 1.2 s, longer than the one-second clip Animation plays here, so by then
		// the portal has played out and gone.
		Play.Frames(60);
		Assert.DoesNotContain(portal, Engine.objects);
		Assert.True(Play.OnFreeCell(Play.Ball.transform.position));
	}

	[Fact]
	public void ArmourPickupDressesTheBall() {
		Play.StartGame();
		Play.RollOnto(GameObject.Find("SfArmor"));
		Assert.Equal(1, PlayerPrefs.GetInt("armor", 0));
		Assert.Equal("plarmor", Play.Ball.renderer.material.name);
	}

	[Fact]
	public void SpeedPickupBoostsTheBall() {
		Play.StartGame();
		Play.RollOnto(GameObject.Find("SfSpeed"));
		Assert.Equal((1, 50f), (PlayerPrefs.GetInt("speed", 0), BallController.ballspeed));
		Assert.Equal("anim_player4", Play.Ball.animation.queue[0]);
	}

	[Fact]
	public void SpeedPickupWithABombKeepsTheBombAnimation() {
		Play.StartGame(("bomb", 1));
		Play.RollOnto(GameObject.Find("SfSpeed"));
		// A queue holding only the bomb's clip shows the speed pickup added none of its own.
		Assert.Equal(new[] { "anim_player1" }, Play.Ball.animation.queue);
	}

	[Fact]
	public void SpikesRestartTheLevelUnlessTheBallWearsArmour() {
		Play.StartGame();
		int[,] maze = Creator.maze;
		Play.RollOnto(GameObject.Find("SfArmor"));
		// Armour comes first, so the spikes touch an armoured ball; the same maze and gameMode
		// after 60 frames show no restart.
		Play.RollOnto(GameObject.Find("shupu"));
		Play.Frames(60);
		Assert.Same(maze, Creator.maze);
		Assert.True(Menu.gameMode);

		// A fresh game without armour: the spikes play anim_player3, and after 60 frames the level
		// is rebuilt.
		Play.StartGame();
		maze = Creator.maze;
		Play.RollOnto(GameObject.Find("shupu"));
		Assert.Equal("anim_player3", Play.Ball.animation.queue[0]);
		Play.Frames(60);
		Assert.NotSame(maze, Creator.maze);
		Assert.False(Menu.gameMode);
	}

	[Fact]
	public void FollowerTakesTheBallsPosition() {
		Play.StartGame();
		Input.acceleration = new Vector3(1, 1, 0);
		Play.Frames(10);
		// Compared as text to one decimal, like the other position checks.
		Assert.Equal(Play.Ball.transform.position.ToString(), GameObject.Find("Follower").transform.position.ToString());
	}

	[Fact]
	public void CameraClipsAtTheFloor() {
		Play.StartGame();
		// Three frames let LateUpdate place the camera before its matrices are read.
		Play.Frames(3);
		Camera view = GameObject.Find("Main Camera").GetComponent<Camera>();
		// The ball rests at y 1 over the floor at y 0, so this point lies on the floor plane.
		Vector3 onFloor = view.worldToCameraMatrix.MultiplyPoint(Play.Ball.transform.position + new Vector3(2, -1, 3));
		Vector4 clip = view.projectionMatrix * new Vector4(onFloor.x, onFloor.y, onFloor.z, 1);
		// With the OpenGL-style projection used here, clip z over w is -1 on the near plane, so
		// the floor is the near clip plane.
		Assert.Equal(-1, clip.z / clip.w, 3);
	}
}
