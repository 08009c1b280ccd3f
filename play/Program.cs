// The start: does what the engine does when it opens the game's first scene, and no more.
// It makes the persistent root object and the two table objects, then runs frames until
// Application.Quit. Each line on standard input names a virtual button held for one frame, or an
// axis with a value ("Horizontal 1"); a line whose value is not a number holds nothing, as an empty
// line does. When input ends, the program ends.
using System;
using UnityEngine;

public static class GameStart
{
	/// <summary>
	/// The first scene: the root tagged ScriptMain with its helpers and inspector fields, the
	/// StringTable object and the CompiledScriptsGame object.
	/// </summary>
	public static ScriptMain MakeFirstScene()
	{
		GameObject root = new GameObject("ScriptMain");
		root.tag = "ScriptMain";
		ScriptMain scriptMain = root.AddComponent<ScriptMain>();
		scriptMain.dataGlobal = root.AddComponent<DataGlobal>();
		scriptMain.inputGame = root.AddComponent<InputGame>();
		scriptMain.managerAudio = root.AddComponent<ManagerAudio>();
		scriptMain.managerAudio.fadeIn = new AnimationClip();
		scriptMain.managerAudio.fadeOut = new AnimationClip();
		root.AddComponent<SaveGameMaster>();
		root.AddComponent<SaveGameManager>();
		new GameObject("StringTable").AddComponent<StringTable>();
		new GameObject("CompiledScriptsGame").AddComponent<CompiledScriptsGame>();
		return scriptMain;
	}

	static void Main()
	{
		ScriptMain scriptMain = MakeFirstScene();
		Run(scriptMain, 10);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			float value = 0f;
			if (words.Length == 2 && !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
				words = new string[0];
			if (words.Length == 1) Engine.Press(words[0]);
			else if (words.Length == 2) Engine.SetAxis(words[0], value);
			Run(scriptMain, 1);
			if (words.Length == 2) Engine.SetAxis(words[0], 0f);
			Run(scriptMain, 5);
		}
		if (Engine.QuitRequested) Console.WriteLine("Application.Quit");
	}

	// Steps frames and logs each change of the game's state, as the engine's console would show it.
	static void Run(ScriptMain scriptMain, int frames)
	{
		for (int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			ScriptMain.GAME_STATE state = scriptMain.gameState;
			Engine.Step();
			if (state != scriptMain.gameState) Console.WriteLine("Game state: " + scriptMain.gameState);
		}
	}
}
