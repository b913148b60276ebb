// The game as the host runs it: a fresh world with the scene built, the frame loop at 60 fps, and what a player
// does (wait, click, hold the play screen, the back key, leaving and coming back, quitting) and sees (Show).
// The program (Program.cs) and the tests both drive the game through this class.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
	public static void Start(string prefsFile, int seed)
	{
		Engine.Reset();
		Report.Lines.Clear();
		if (prefsFile != null)
		{
			Engine.UsePrefsFile(prefsFile);
		}
		Random.InitState(seed);
		Scene.Build();
	}

	public static void Wait(float seconds)
	{
		Engine.Advance(seconds);
	}

	// Fires the Button of the object at PATH; returns null, or why nothing was clicked.
	public static string Click(string path)
	{
		GameObject go = Find(path);
		if (go == null)
		{
			return "no object at " + path;
		}
		if (!go.activeInHierarchy)
		{
			return path + " is not active";
		}
		if (Blocked())
		{
			return path + " is covered by the screen block";
		}
		Button button = go.GetComponent<Button>();
		if (button == null)
		{
			return path + " is not a button";
		}
		button.onClick.Invoke();
		return null;
	}

	// The object at PATH (names from a root, joined by '/'). The character items, clones of one prefab, are named
	// here after their image ("00 Red", ...) so that each has a path of its own.
	public static GameObject Find(string path)
	{
		foreach (Transform t in Engine.Roots().SelectMany(r => Under(r.transform)).ToList())
		{
			LORVOVIOCharacterItemBtn item = t.GetComponent<LORVOVIOCharacterItemBtn>();
			if (item != null && t.name.EndsWith("(Clone)") && item.GetSprite() != null)
			{
				t.name = item.GetSprite().name;
			}
		}
		return Engine.Find(path);
	}

	// Presses the play screen for that long, then releases it.
	public static string Hold(float seconds)
	{
		LORVOVIOPlayScreenBtn screen = LORVOVIOPlayScreenBtn.Instance;
		if (screen == null || !screen.gameObject.activeInHierarchy)
		{
			return "the play screen is not shown";
		}
		if (Blocked())
		{
			return "the play screen is covered by the screen block";
		}
		PointerEventData data = new PointerEventData(EventSystem.current);
		screen.OnPointerDown(data);
		Engine.Advance(seconds);
		screen.OnPointerUp(data);
		return null;
	}

	// The Screen Block Btn, shown over every panel while one shows or hides, takes every touch.
	static bool Blocked()
	{
		return LORVOVIOScreenBlockBtn.Instance != null && LORVOVIOScreenBlockBtn.Instance.gameObject.activeInHierarchy;
	}

	// The device's back key, for one frame.
	public static string Key(string key)
	{
		if (key != "escape")
		{
			return "unknown key " + key + " (keys: escape)";
		}
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		return null;
	}

	// The app goes to the background, or comes back.
	public static void Pause()
	{
		Engine.ApplicationPause(true);
		Engine.Frame();
	}

	public static void Resume()
	{
		Engine.ApplicationPause(false);
		Engine.Frame();
	}

	public static void Quit()
	{
		Engine.ApplicationQuit();
	}

	public static bool QuitRequested { get { return Engine.QuitRequested; } }

	// The screen: the game state, the shown scene panels, then every active text of the UI with its path.
	public static string Show()
	{
		GameObject ui = Find(Scene.UiRoot);
		List<Transform> all = ui == null ? new List<Transform>() : Under(ui.transform).ToList();
		StringBuilder sb = new StringBuilder();
		sb.Append("state: ").Append(DMGameManager.Instance == null ? "None" : DMGameManager.Instance.currGameState.ToString()).Append('\n');
		sb.Append("panels: ").Append(string.Join(", ", all.Select(t => t.GetComponent<LORVOVIOScenePanel>())
			.Where(p => p != null && p.gameObject.activeInHierarchy && p.isShown).Select(p => p.name))).Append('\n');
		foreach (Transform t in all.Where(t => t.gameObject.activeInHierarchy))
		{
			Text text = t.GetComponent<Text>();
			if (text != null)
			{
				sb.Append(PathOf(t)).Append(": ").Append(text.text).Append('\n');
			}
		}
		return sb.ToString().TrimEnd('\n');
	}

	public static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// The object and everything under it, in scene order.
	public static IEnumerable<Transform> Under(Transform t)
	{
		yield return t;
		for (int i = 0; i < t.childCount; i++)
		{
			foreach (Transform c in Under(t.GetChild(i)))
			{
				yield return c;
			}
		}
	}
}
