/*
 * Main opens a run, then passes each line to command. A command either feeds input into Engine (a
 * key, or an action run inside the next frame) and advances frames, or reports state through find,
 * show and PlayerPrefs.all. open() sets Engine.build to scenes.build and runs scenes.prefab()
 * before loading "menu", because the menu is built from those templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The start: plays Unity's part and no more. It opens the menu scene and turns each typed line into the
// engine's events on the stand-in's frame loop; end of input or "quit" ends the run, saving PlayerPrefs.
public static class start {
	public static void Main(){
		open();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"){
			Console.Write(command(line));
		}
		PlayerPrefs.Save();
	}

	// a new run, in the menu scene
	public static void open(){
		Engine.Reset();
		Engine.build = scenes.build;
		scenes.prefab();
		Application.LoadLevel("menu");
		Engine.Frame();
	}

	public static string command(string line){
		// rest is the line after its first word, trimmed: "click buy 1" gives words[0] "click" and
		// rest "buy 1".
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		GameObject g = null, other = null;
		float y = 0f;
		switch(words[0]){
			case "tap":
				Engine.keys.Add(KeyCode.Mouse0);
				Engine.Frame();
				return string.Empty;
			case "click":
				if((g = find(rest)) == null){
					return "no object " + rest + "\n";
				}
				Engine.keys.Add(KeyCode.Mouse0);
				Engine.Frame(() => g.SendMessage("OnMouseDown"));
				return string.Empty;
			case "drag":
				// Drops the last word, the Y: "drag scrollarea 0.5" leaves rest "scrollarea". With
				// no space, LastIndexOf gives -1, which is clamped to 0, so rest becomes empty.
				rest = rest.Substring(0, Math.Max(rest.LastIndexOf(' '), 0));
				if(words.Length < 3 || !float.TryParse(words[words.Length - 1], out y) || (g = find(rest)) == null){
					return "drag NAME Y: no object " + rest + " or no Y\n";
				}
				Engine.Frame(() => {
					Input.mousePosition = new Vector3(0f, y, 0f);
					g.SendMessage("OnMouseDrag");
				});
				return string.Empty;
			case "hit":
				if(words.Length != 3 || (g = find(words[1])) == null || (other = find(words[2])) == null){
					// Names the object that was not found. With the wrong word count it names
					// words[1], or nothing if that word is absent.
					return "hit NAME OTHER: no object " + (g == null ? words.ElementAtOrDefault(1) : words.ElementAtOrDefault(2)) + "\n";
				}
				Engine.Frame(() => {
					// Each side receives a Collision2D naming the other.
					g.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
					other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = g });
				});
				return string.Empty;
			case "key":
				if(rest != "escape"){
					return "no key " + rest + "\n";
				}
				Engine.keys.Add(KeyCode.Escape);
				Engine.Frame();
				return string.Empty;
			case "type":
				// Typing needs a keyboard that is open and not yet done.
				if(Engine.keyboard == null || Engine.keyboard.done){
					return "no keyboard is open\n";
				}
				Engine.Frame(() => {
					Engine.keyboard.text = rest;
					Engine.keyboard.done = true;
				});
				return string.Empty;
			case "frame":
				int n;
				if(!int.TryParse(rest, out n)){
					return "frame N: no N\n";
				}
				// Zero or a negative N runs no frames.
				for(int i = 0; i < n; i++){
					Engine.Frame();
				}
				return string.Empty;
			case "show":
				return (g = find(rest)) == null ? "no object " + rest + "\n" : show(g);
			case "prefs":
				return string.Concat(PlayerPrefs.all.Select(p => p.Key + " = " + p.Value + "\n"));
			default:
				return "unknown command " + words[0] + "\n";
		}
	}

	// the first live object of that name in the running scene, an active one first
	public static GameObject find(string name){
		// Matches the name exactly and drops every template under prefabs.
		List<GameObject> live = Engine.objects.Where(o => o.name == name && !prefab(o.transform)).ToList();
		return live.FirstOrDefault(o => o.active) ?? live.FirstOrDefault();
	}

	static bool prefab(Transform t){
		// Walks up the parent chain until it meets the prefabs root or runs out of parents.
		return t != null && (t.gameObject == scenes.prefabs || prefab(t.parent));
	}

	static string show(GameObject g){
		string s = g.name + ": active " + g.active + ", position " + g.transform.position;
		if(g.GetComponent<Rigidbody2D>() != null){
			s += ", velocity " + g.GetComponent<Rigidbody2D>().velocity;
		}
		if(g.GetComponent<TextMesh>() != null){
			s += ", text \"" + g.GetComponent<TextMesh>().text + "\"";
		}
		if(g.GetComponent<SpriteRenderer>() != null && g.GetComponent<SpriteRenderer>().sprite != null){
			s += ", sprite " + g.GetComponent<SpriteRenderer>().sprite.name;
		}
		// Children are found by scanning every object for this parent.
		return s + ", children [" + string.Join(", ", Engine.objects.Where(o => o.transform.parent == g.transform).Select(o => o.name)) + "]\n";
	}
}
