using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The game's start: registers the two scenes, opens the lobby and plays typed lines
public static class Game {
	public static void Start() {
		SceneManager.RegisterScene(0, LobbyScene.Build);
		SceneManager.RegisterScene(1, GameScene.Build);
		SceneManager.LoadScene(0);
	}

	static void Main() {
		Start();
		Window.Pass(Time.deltaTime);
		Window.Run(Console.In);
	}
}
