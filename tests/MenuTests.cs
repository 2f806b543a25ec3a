/*
 * Drives the menu and the in-game GUI through Play. Each test taps controls by their text, runs
 * frames, then checks saved PlayerPrefs, statics on Menu and BallController, and what GUI drew.
 * Every test begins with Play.Start, which clears prefs and resets the statics, so no test depends
 * on another.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void MainMenuOpensEachScreenAndAddress() {
		Play.Start();
		Assert.All(new[] { "Start Game", "Levels", "Options", "Website", "New game: Balance 3D", "Exit" }, text => Assert.True(Play.Shows(text)));
		// Captures the OpenURL lines and restores the console before asserting, so later output
		// goes back to the real console.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Play.Tap("Website");
		Play.Tap("New game: Balance 3D");
		Console.SetOut(console);
		Assert.Equal("OpenURL http://mazegame.example/maze/\nOpenURL market://details?id=com.example.mazegame2\n", printed.ToString());
		Play.Tap("Levels");
		Assert.True(Play.Shows("Results"));
		Play.Tap("Back");
		Play.Tap("Options");
		Assert.True(Play.Shows("Arrows Settings"));
		Play.Tap("Back");
		// Exit only sets Application.quit and the menu stays drawn, so Start Game can still be
		// tapped afterwards.
		Play.Tap("Exit");
		Assert.True(Application.quit);
		Play.Tap("Start Game");
		Assert.True(Play.Shows("Score: 0"));
	}

	[Fact]
	public void LevelsUpToTheNextUnplayedReloadTheMazeAtTheChosenLevel() {
		// With MAXLevel 2, levels up to 3 are listed. Tapping 3 saves Level 2 and rebuilds the
		// maze 14 wide.
		Play.Start(("MAXLevel", 2));
		Play.Tap("Levels");
		Assert.True(Play.Shows("3"));
		Assert.False(Play.Shows("4"));
		Play.Tap("3");
		Assert.Equal(2, PlayerPrefs.GetInt("Level", 0));
		Assert.Equal(14, Creator.width);
		Assert.True(Play.Shows("Level: 3"));
	}

	[Fact]
	public void ResultsShowBestTimesAndScroll() {
		// 75 seconds is shown as 01:15.
		Play.Start(("TimeLevel0", 75));
		Play.Tap("Levels");
		Play.Tap("Results");
		Assert.True(Play.Shows("Level 1. Time: 01:15"));
		Assert.True(Play.Shows("Level 2. Time: No data"));
		Assert.False(Play.Shows("Level 36. Time: No data"));
		// Tapping near the bottom of the scrollbar scrolls the list down to level 36.
		Play.Tap("Scrollbar", 0.5f, 0.99f);
		Assert.True(Play.Shows("Level 36. Time: No data"));
	}

	[Fact]
	public void OptionsSaveControlTypeAndLanguage() {
		Play.Start();
		Play.Tap("Options");
		// The fractions pick options within a single control. G-Sensor saves joytype 3, and Arrows
		// Settings appears only after Arrows saves joytype 1.
		Play.Tap("G-Sensor", 0.5f, 0.9f);
		Assert.Equal(3, PlayerPrefs.GetInt("joytype", 0));
		Assert.False(Play.Shows("Arrows Settings"));
		Play.Tap("Arrows (joy)", 0.5f, 0.4f);
		Assert.Equal(1, PlayerPrefs.GetInt("joytype", 0));
		Assert.True(Play.Shows("Arrows Settings"));
		Play.Tap("Русский", 0.5f, 0.9f);
		Assert.Equal(1, PlayerPrefs.GetInt("Lang", 0));
		Assert.True(Play.Shows("Уровень: 1") && Play.Shows("Назад") && Play.Shows("Настроить стрелки"));
	}

	[Fact]
	public void ArrowSliderSavesItsSizeAndResetGoesBackToAutomatic() {
		Play.Start();
		Play.Tap("Options");
		Play.Tap("Arrows Settings");
		// The far left of the slider gives 40 and the far right gives joy_maxtol. On an 800-wide
		// screen, joyX is round(800 - 16 - 1.5 * joy_maxtol - 5).
		Play.Tap("Slider", 0);
		Assert.Equal(40, PlayerPrefs.GetInt("joy_tol", 0));
		Play.Tap("Slider", 0.99f);
		Assert.Equal(Menu.joy_maxtol, PlayerPrefs.GetInt("joy_tol", 0));
		Assert.Equal(Mathf.Round(800 - 16 - 1.5f * Menu.joy_maxtol - 5), Play.Menu.joyX);
		// A saved 0 means automatic, which is 80 at 800 by 480.
		Play.Tap("Reset Arrows");
		Assert.Equal(0, PlayerPrefs.GetInt("joy_tol", -1));
		Assert.Equal(80, Menu.joy_tol);
	}

	[Fact]
	public void AutomaticArrowSizeAndLayoutFollowTheScreen() {
		// The two frames let Menu pick up the new size. At 1280 by 720 the size is 100 and centerX
		// is 640. At 300 by 200 they are 60 and 150.
		Play.Start();
		Screen.width = 1280;
		Screen.height = 720;
		Play.Frames(2);
		Assert.Equal((100, 640), (Menu.joy_tol, Play.Menu.centerX));
		Screen.width = 300;
		Screen.height = 200;
		Play.Frames(2);
		Assert.Equal((60, 150), (Menu.joy_tol, Play.Menu.centerX));
	}

	[Fact]
	public void ClockRunsOnlyInPlayAndEscapePauses() {
		Play.StartGame(("joytype", 2));
		Play.Frames(50);
		// After 50 frames the clock is about 1 second, within a tolerance of 1.
		Assert.Equal(1, Menu.levelsec, 1);
		Assert.Equal((1f, 0f, 0f), (Time.timeScale, GameObject.Find("LeftJoystick").transform.position.x, GameObject.Find("RightJoystick").transform.position.x));
		Input.keysDown.Add(KeyCode.Escape);
		Play.Frames(2);
		float paused = Menu.levelsec;
		Play.Frames(10);
		Assert.Equal(paused, Menu.levelsec);
		// Pausing sets timeScale to 0 and moves the left joystick to x 100.
		Assert.Equal((0f, 100f), (Time.timeScale, GameObject.Find("LeftJoystick").transform.position.x));
		Assert.True(Play.Shows("Start Game"));
	}

	[Fact]
	public void GameShowsLevelScoreAndUnlitCrystals() {
		// Saved Level 4 is shown as "Level: 5".
		Play.StartGame(("Level", 4), ("Money", 250));
		Assert.True(Play.Shows("Level: 5") && Play.Shows("Score: 250"));
		Assert.Equal(3, GUI.drawn.Count(d => d.text == "texture_crisdisabled"));
	}

	[Fact]
	public void ShopSellsSpeedBombAndTeleport() {
		// 1600 pays for everything: speed costs 500 (leaving 1100), bomb 300 (leaving 800) and
		// teleport 800 (leaving 0). The teleport puts the ball on an open cell.
		Play.StartGame(("Money", 1600));
		Play.Tap("texture_speed");
		Assert.Equal((1100, 1, 50f), (PlayerPrefs.GetInt("Money", 0), PlayerPrefs.GetInt("speed", 0), BallController.ballspeed));
		Assert.Equal("anim_player4", Play.Ball.animation.queue[0]);
		Play.Tap("texture_bomb");
		Assert.Equal((800, 1), (PlayerPrefs.GetInt("Money", 0), PlayerPrefs.GetInt("bomb", 0)));
		Assert.Equal("anim_player6", Play.Ball.animation.queue[0]);
		Play.Tap("texture_port");
		Assert.Equal(0, PlayerPrefs.GetInt("Money", 0));
		Assert.True(Play.OnFreeCell(Play.Ball.transform.position));
		Assert.True(Play.Shows("texture_speeddisabled") && Play.Shows("texture_bombdisabled") && Play.Shows("texture_portdisabled"));
	}

	[Fact]
	public void ShopGreysOutWhatPointsCannotBuyAndBombAloneExplodes() {
		// 299 is one below the cheapest item, 300. One frame redraws the shop after the raise. The
		// bomb bought without speed queues anim_player1 rather than anim_player6.
		Play.StartGame(("Money", 299));
		Assert.True(Play.Shows("texture_speeddisabled") && Play.Shows("texture_bombdisabled") && Play.Shows("texture_portdisabled"));
		PlayerPrefs.SetInt("Money", 300);
		Play.Frames(1);
		Play.Tap("texture_bomb");
		Assert.Equal("anim_player1", Play.Ball.animation.queue[0]);
	}
}
