/*
 * Drives the menu and instructions scenes and checks what their buttons do when pressed by key or
 * clicked, and which controls sprite the instructions show on each platform. Results are read from
 * the loaded level name, the quit flag, console output and renderer colours.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Session {
	[Theory]
	[InlineData("menu", "s", "StartButton", "game")]
	[InlineData("menu", "h", "HowToPlayButton", "instructions")]
	[InlineData("instructions", "b", "BackButton", "menu")]
	[InlineData("menu", "q", "QuitButton", null)]
	public void ButtonWorksByItsKeyAndByAClick (string scene, string key, string button, string level) {
		// Each row runs twice, once by key and once by click, beginning the scene anew each time,
		// while Printed keeps the output of both runs.
		foreach (string command in new[] { "1 " + key, "click " + button }) {
			Program.Begin(scene);
			Play(command);
			Assert.Equal(level ?? scene, Application.loadedLevelName);
			Assert.Equal(level == null, Application.hasQuit);
		}
		Assert.Contains(level == null ? "quit" : "load " + level, Printed);
	}

	[Fact]
	public void StartButtonWithNoLevelQuits () {
		Program.Begin("menu");
		Get<StartButtonScript>("StartButton").level = "";
		Play("1 s");
		Assert.True(Application.hasQuit);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void HeldStartKeyLoadsOnceThoughTheNextSceneHasTheSameButton () {
		Program.Begin("menu");
		Get<StartButtonScript>("StartButton").level = "menu";
		Play("5 s");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void ClickedButtonTakesBackItsTintOnMouseExit () {
		Program.Begin("menu");
		Play("1", "click QuitButton");
		// Red is 0.49 while the button stays clicked, and 1 again once the mouse leaves.
		Assert.Equal(0.49f, Get<Renderer>("QuitButton").material.color.r);
		Play("leave QuitButton");
		Assert.Equal(1, Get<Renderer>("QuitButton").material.color.r);
	}

	[Theory]
	[InlineData("Android", "touchControls")]
	[InlineData("LinuxPlayer", "keyboardControls")]
	public void InstructionsShowTheControlsOfThePlatform (string platform, string sprite) {
		Program.Begin("--platform", platform, "instructions");
		Play("1");
		Assert.Equal(sprite, Get<SpriteRenderer>("ControlInstructions").sprite.name);
	}
}
