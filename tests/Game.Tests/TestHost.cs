using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// The host's part shared by the tests: a fresh engine with a temporary save folder, and the first
// scene as the start makes it.
public static class TestHost
{
	public static ScriptMain NewGame(bool steamRunning = false)
	{
		string temp = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(temp);
		Application.persistentDataPath = temp;
		Application.dataPath = null;
		return Restart(steamRunning);
	}

	// The program started again on the same save folder and data.
	public static ScriptMain Restart(bool steamRunning = false)
	{
		Engine.Reset();
		FreshStatics();
		SteamLinkHook.initialised = steamRunning;
		return GameStart.MakeFirstScene();
	}

	// Each test is a fresh start of the program: the game's static fields go back to the values
	// they had when the tests were loaded (InfoMapButton's tables, for one, may be filled only once
	// per run).
	static readonly List<KeyValuePair<FieldInfo, object>> firstValues = new List<KeyValuePair<FieldInfo, object>>();

	[ModuleInitializer]
	internal static void TakeFirstValues()
	{
		BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (System.Type type in typeof(ScriptMain).Assembly.GetTypes())
			if (!type.ContainsGenericParameters)
				foreach (FieldInfo field in type.GetFields(flags))
					if (!field.IsLiteral && !field.IsInitOnly)
						firstValues.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
	}

	static object Copy(object value)
	{
		System.ICloneable cloneable = value as System.ICloneable;
		return cloneable != null && !(value is string) ? cloneable.Clone() : value;
	}

	static void FreshStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) first.Key.SetValue(null, Copy(first.Value));
	}

	// An object that a scene would hold inactive until the game turns it on.
	public static GameObject Inactive(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		if (parent) go.transform.parent = parent;
		return go;
	}
}
