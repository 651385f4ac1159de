using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from empty PlayerPrefs in the menu scene, and plays through the start's commands
public abstract class play {
	protected play(){
		// the save is wiped before the scene opens, so no test sees what an earlier one stored
		PlayerPrefs.DeleteAll();
		start.open();
	}

	// a new run over a saved game
	protected static void saved(string key, int value){
		PlayerPrefs.SetInt(key, value);
		start.open();
	}

	protected static void run(params string[] lines){
		foreach(string line in lines){
			// a command answers with an empty string when it worked; any other answer fails the
			// test and is shown as the difference
			Assert.Equal(string.Empty, start.command(line));
		}
	}

	// a frame on Android with no finger on the screen; what it prints
	protected static string android(){
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Application.platform = RuntimePlatform.Android;
		// the frame runs with its output caught, then the platform and the console are put back so
		// later tests print and run as LinuxPlayer
		run("frame 1");
		Application.platform = RuntimePlatform.LinuxPlayer;
		Console.SetOut(console);
		return printed.ToString();
	}

	protected static GameObject find(string name){
		return start.find(name);
	}

	protected static GameObject[] all(string name){
		// unlike find, this counts only active objects with the name, so a duplicate that was
		// switched off is not counted
		return Engine.objects.Where(o => o.name == name && o.active).ToArray();
	}

	protected static string[] children(string name){
		return Engine.objects.Where(o => o.transform.parent == find(name).transform).Select(o => o.name).ToArray();
	}

	protected static string text(string name){
		return find(name).GetComponent<TextMesh>().text;
	}

	protected static string sprite(string name){
		return find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	protected static Vector3 at(string name){
		return find(name).transform.position;
	}

	protected static Rigidbody2D body(string name){
		return find(name).GetComponent<Rigidbody2D>();
	}

	protected static string setting(string head = "", string body = ""){
		// tests compare saved strings exactly, so the keys, their order and the empty effect and
		// accessories must match what the game writes
		return "{\"head\":\"" + head + "\",\"body\":\"" + body + "\",\"effect\":\"\",\"accessories\":\"\"}";
	}

	protected static string items(string templar, string helm, string armor){
		return "{\"templar- equip\":\"" + templar + "\",\"helm-kuning\":\"" + helm + "\",\"armor aneh\":\"" + armor + "\"}";
	}

	// score points for the collector from the enemies' markers, a new chunk when they run out
	protected static void points(int n){
		for(int i = 0; i < n; i++){
			// when neither marker is left, a chunk trigger brings new ones; score1 is taken first
			// while it exists
			if(find("score1") == null && find("score2") == null){
				run("hit generator chunktrigger");
			}
			run("hit collector " + (find("score1") != null ? "score1" : "score2"));
		}
	}

	protected static void gate(int n){
		for(int i = 0; i < n; i++){
			run("hit gate enemy(Clone)");
		}
	}
}
