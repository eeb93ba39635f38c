// The host's part: registers the scenes and prefabs (Layout), loads _splash, runs the frames and
// reads typed commands, one per line, from standard input (see README).
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Host
{
	public static void Main(string[] args)
	{
		Start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null) Do(line, Console.Out);
		Stop();
	}

	// a new player on the first scene
	public static void Start()
	{
		Player.Reset();
		Layout.Register();
		Player.LoadNow(0);
	}

	public static void Stop()
	{
		if (!Player.quit) Application.Quit();
	}

	// one typed command; false once the game has quit
	public static bool Do(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "": break;
			case "wait": Player.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "tap": Tap(arg, output); break;
			case "type": Type(arg, output); break;
			case "key":
				if (arg != "escape") { output.WriteLine("unknown key: " + arg); break; }
				Input.PressKey(KeyCode.Escape);
				Player.Frame();
				break;
			case "touch":
				Input.Touch(Vector3.zero);
				Player.Frame();
				break;
			case "screen": output.Write(Screen()); break;
			case "crunch": // bundles the puzzle files into GAME_DATA_PATH/gameData.dat (File_PuzzleData runs it in Start)
				new GameObject("Puzzle Data").AddComponent<File_PuzzleData>();
				Player.Frame();
				break;
			case "quit": Stop(); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		return !Player.quit;
	}

	// the N-th active object of that name (a whole name that ends in a number is taken first)
	static GameObject Named(string arg, out string name)
	{
		name = arg;
		int n = 1;
		int space = arg.LastIndexOf(' ');
		if (GameObject.Find(arg) == null && space > 0 && int.TryParse(arg.Substring(space + 1), out n)) name = arg.Substring(0, space);
		else n = 1;
		string wanted = name;
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == wanted).Skip(n - 1).FirstOrDefault();
	}

	static void Tap(string arg, TextWriter output)
	{
		string name;
		GameObject g = Named(arg, out name);
		Button button = g == null ? null : g.GetComponent<Button>();
		if (button == null) { output.WriteLine("no button: " + arg); return; }
		if (!button.isActiveAndEnabled || !button.interactable) { output.WriteLine("not interactable: " + arg); return; }
		button.onClick.Invoke();
	}

	static void Type(string arg, TextWriter output)
	{
		int space = arg.IndexOf(' ');
		string name = space < 0 ? arg : arg.Substring(0, space);
		string text = space < 0 ? "" : arg.Substring(space + 1);
		GameObject g = GameObject.Find(name);
		InputField field = g == null ? null : g.GetComponent<InputField>();
		if (field == null) { output.WriteLine("no input field: " + name); return; }
		if (!field.isActiveAndEnabled || !field.interactable) { output.WriteLine("not interactable: " + name); return; }
		foreach (IPointerDownHandler handler in g.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
		Action select;
		if (Layout.onSelect.TryGetValue(field, out select)) select();
		field.text = text;
		field.onEndEdit.Invoke(field.text);
	}

	// the scene's name and every active Text
	public static string Screen()
	{
		StringBuilder s = new StringBuilder("scene: " + Player.sceneName + "\n");
		foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) List(root, s);
		return s.ToString();
	}

	static void List(Transform t, StringBuilder s)
	{
		foreach (Text text in t.GetComponents<Text>()) {
			if (text.enabled) s.Append(PathOf(t)).Append(": ").Append(text.text.Replace("\n", "\\n")).Append('\n');
		}
		foreach (Transform child in t) {
			if (child.gameObject.activeSelf) List(child, s);
		}
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
