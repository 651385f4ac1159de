/*
 * Plays each job of the game through the start's text commands and reads the outcome back with the
 * play base class's helpers. Every fact starts from cleared PlayerPrefs in a fresh menu scene.
 * Engine and PlayerPrefs are static and shared, so facts run one at a time. saved() writes a pref
 * and reopens the game, while points() and gate() build up score through repeated hits.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// one test a job of the game, run from the start as a user would run it
public class jobs : play {
	[Fact]
	public void saveDataAtStart(){
		// The constructor cleared every pref, so these keys exist only because opening the game
		// writes defaults.
		Assert.True(PlayerPrefs.HasKey("hiscore") && PlayerPrefs.HasKey("totalscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("hiscore") + PlayerPrefs.GetInt("totalscore"));
		Assert.Equal(setting(), PlayerPrefs.GetString("playersetting"));
		Assert.Equal(items("0", "0", "0"), PlayerPrefs.GetString("allPlayerItem"));

		// This list has one key missing and the rest reordered. After the reopen the missing key
		// is appended as "0" and the others keep their order and values.
		PlayerPrefs.SetString("allPlayerItem", "{\"templar- equip\":\"2\",\"armor aneh\":\"1\"}");
		saved("totalscore", 7);
		Assert.Equal("{\"templar- equip\":\"2\",\"armor aneh\":\"1\",\"helm-kuning\":\"0\"}", PlayerPrefs.GetString("allPlayerItem"));
		Assert.Equal(7, PlayerPrefs.GetInt("totalscore"));
	}

	[Fact]
	public void buyInTheShop(){
		// 25 coins less a price of 10 leaves 15. The bought item is worn at once, cloned under
		// shopcharacter.
		saved("totalscore", 25);
		Assert.Equal("25 Coin", text("coins"));
		Assert.Equal("10", text("price1"));
		run("click buy1");
		Assert.Equal(15, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal("15 Coin", text("coins"));
		Assert.Equal(items("1", "0", "0"), PlayerPrefs.GetString("allPlayerItem"));
		Assert.False(find("buy1").active);
		Assert.True(find("equip1").active);
		Assert.Equal("on", sprite("equip1"));
		Assert.Equal(new[] { "shopmodel", "templar- equip(Clone)" }, children("shopcharacter"));
		Assert.Equal(setting("templar- equip"), PlayerPrefs.GetString("playersetting"));

		// With 15 coins left this purchase is refused, so coins, items and buttons stay unchanged.
		run("click buy3");
		Assert.Equal(15, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal(items("1", "0", "0"), PlayerPrefs.GetString("allPlayerItem"));
		Assert.True(find("buy3").active);
		Assert.False(find("equip3").active);
	}

	[Fact]
	public void putOnAndTakeOffInTheShop(){
		saved("totalscore", 100);
		run("click buy1", "click equip1");
		Assert.Equal("off", sprite("equip1"));
		Assert.Equal(new[] { "shopmodel" }, children("shopcharacter"));
		Assert.Equal(setting(), PlayerPrefs.GetString("playersetting"));
		run("click equip1");
		Assert.Equal("on", sprite("equip1"));
		Assert.Equal(new[] { "shopmodel", "templar- equip(Clone)" }, children("shopcharacter"));
		Assert.Equal(setting("templar- equip"), PlayerPrefs.GetString("playersetting"));

		run("click buy3", "click equip3");
		// A reopen rebuilds the shop from the save alone, and the worn clone now sits under
		// shopmodel instead of beside it.
		start.open();
		Assert.False(find("buy1").active || find("buy3").active);
		Assert.Equal("on", sprite("equip1"));
		Assert.Equal("off", sprite("equip3"));
		Assert.False(find("equip2").active);
		Assert.Equal(new[] { "templar- equip(Clone)" }, children("shopmodel"));
		Assert.Same(find("shopcharacter").transform, find("shopmodel").transform.parent);
	}

	[Fact]
	public void characterScreen(){
		// No coins are saved, yet charbuy1 still marks item 1 bought and puts it on.
		Assert.Equal(items("", "", ""), PlayerPrefs.GetString("buyItem"));
		run("click charbuy1");
		Assert.Equal(items("1", "", ""), PlayerPrefs.GetString("buyItem"));
		Assert.False(find("charbuy1").active);
		Assert.Equal("on", sprite("charequip1"));
		Assert.Equal(new[] { "templar- equip(Clone)" }, children("character"));
		Assert.Equal(setting("templar- equip"), PlayerPrefs.GetString("playersetting"));
		run("click charequip1");
		Assert.Equal("off", sprite("charequip1"));
		Assert.Empty(children("character"));
		Assert.Equal(setting(), PlayerPrefs.GetString("playersetting"));
		run("click charequip1");
		Assert.Equal("on", sprite("charequip1"));
		Assert.Equal(new[] { "templar- equip(Clone)" }, children("character"));

		start.open();
		Assert.False(find("charbuy1").active);
		Assert.True(find("charbuy2").active);
		Assert.Equal("on", sprite("charequip1"));
		Assert.Equal(new[] { "templar- equip(Clone)" }, children("character"));
		Assert.Equal(setting("templar- equip"), PlayerPrefs.GetString("playersetting"));

		// a button with no item under the same parent; what is worn comes back as it was
		run("click charequip1");
		// The replaced builder runs only at the next load. LoadLevel queues that load for the end
		// of the frame that "frame 1" runs.
		Engine.build = name => {
			scenes.build(name);
			GameObject back = new GameObject("charback");
			back.transform.parent = find("tombol").transform;
			back.AddComponent<teleport>().type = nydusworm.tpBackScene;
		};
		Application.LoadLevel("menu");
		run("frame 1");
		// Item 1 was taken off before the load, so it comes back bought but off.
		Assert.False(find("charbuy1").active);
		Assert.Equal("off", sprite("charequip1"));
		Assert.Empty(children("character"));
	}

	[Fact]
	public void cheatCodes(){
		// The typed code unlocks the third item and stays in the keyboard text. The cheat button
		// then unlocks the first item as well.
		run("click keyboard", "type " + nydusworm.cheat_Mysterious_armor);
		Assert.Equal(nydusworm.cheat_Mysterious_armor, text("keyboard"));
		Assert.Equal(items("0", "0", "1"), PlayerPrefs.GetString("allPlayerItem"));
		run("click cheat");
		Assert.Equal(items("1", "0", "1"), PlayerPrefs.GetString("allPlayerItem"));
	}

	[Fact]
	public void menuButtons(){
		run("click close");
		Assert.False(find("shop").active);
		run("click open");
		Assert.True(find("shop").active);
		// OpenURL only prints, so the console is captured here. The finally block restores it even
		// if the command fails, which keeps later output visible.
		TextWriter was = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try{
			run("click url");
		}
		finally{
			Console.SetOut(was);
		}
		Assert.Contains("OpenURL https://example.com/", printed.ToString());
		run("click play");
		Assert.Equal(nydusworm.Level1, Application.loadedLevelName);
		Assert.NotNull(find("bat"));
		Assert.Null(find("shop"));
		// Escape in a level goes back to menu. Escape in the menu quits, which also saves
		// PlayerPrefs to file.
		run("key escape");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(Engine.quit);
		run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void scrollTheList(){
		run("drag scrollarea 10");
		Assert.Equal(0f, at("scrolllist").y);
		run("drag scrollarea 20");
		Assert.Equal(nydusworm.geser, at("scrolllist").y);
		run("drag scrollarea 5", "drag scrollarea 0");
		Assert.Equal(nydusworm.geser, at("scrolllist").y, 5);
	}

	[Fact]
	public void flapAndFly(){
		saved("totalscore", 100);
		run("click buy1", "click play");
		Assert.Equal(new[] { "templar- equip(Clone)" }, children("batmodel"));
		Assert.Same(find("bat").transform, find("batmodel").transform.parent);
		run("frame 1");
		// Input.GetTouch throws when touchCount is 0, and MonoBehaviour.call prints each
		// exception's type name. So no "Exception" in the output means no script threw during the
		// Android frame.
		Assert.DoesNotContain("Exception", android());
		Assert.Equal(0f, body("bat").gravityScale);
		Assert.False(find("birdback").active);
		Assert.Null(find("bird(Clone)"));
		Assert.Equal(0.5f, at("bat").x);

		// From the asserts, the tap moves the bat from 0.5 to 0.75. atas and bawah sit level with
		// it, pause is 4 units to its left and destroyer is 6 units to its left.
		run("tap");
		Assert.Equal(1f, body("bat").gravityScale);
		Assert.Equal(4f, body("bat").velocity.y);
		Assert.True(find("birdback").active);
		Assert.Equal(new Vector3(12f, 0f, 0f), at("bird(Clone)"));
		Assert.Equal(0.75f, at("bat").x);
		Assert.Equal(0.75f, at("atas").x);
		Assert.Equal(0.75f, at("bawah").x);
		Assert.Equal(-3.25f, at("pause").x);
		Assert.Equal(-5.25f, at("destroyer").x);
	}

	[Fact]
	public void pause(){
		// Frames at timeScale 0 leave the bat still. The frame that unpauses moves it 0.25, the
		// same step as in flapAndFly.
		run("click play", "tap", "click pause");
		Assert.False(nydusworm.gamerun);
		Assert.Equal(0f, Time.timeScale);
		float x = at("bat").x;
		run("frame 3");
		Assert.Equal(x, at("bat").x);
		run("click pause");
		Assert.True(nydusworm.gamerun);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(x + 0.25f, at("bat").x);
	}

	[Fact]
	public void collectScore(){
		run("click play", "tap", "hit collector score1");
		Assert.Null(find("score1"));
		Assert.Equal("1", text("scorecount"));
		Assert.Equal("1", find("bat").GetComponent<killerQueen>().scoremy);
		run("hit collector score2");
		Assert.Equal("2", text("scorecount"));
	}

	[Fact]
	public void scoreGateAndStory(){
		// Each gate hit by an enemy clone adds one point to gatescore.
		run("click play", "tap", "hit gate enemy(Clone)");
		Assert.Equal("Score 1", text("gatescore"));
		Assert.Equal(new[] { "score1", "chunktrigger", "enemymarker" }, children("enemy(Clone)"));
		// A gate score of 5 opens story1 and hides the bat.
		gate(4);
		Assert.True(find("story1").active);
		Assert.DoesNotContain("Exception", android());
		Assert.False(find("bat").active || find("respawn").active || find("continue1").active);
		run("tap", "tap", "tap");
		Assert.True(find("story1page3").active);
		Assert.False(find("story1page1").active || find("story1page2").active);
		Assert.True(find("continue1").active);
		run("click continue1");
		Assert.False(find("story1").active);
		Assert.True(find("bat").active && find("respawn").active);
		Assert.Equal(2, all("bird(Clone)").Length);
		run("hit gate enemy(Clone)");
		Assert.Equal("Score 6", text("gatescore"));
	}

	[Fact]
	public void levelGeneration(){
		run("click play");
		Assert.Equal(new Vector3(6f, 0f, 0f), at("enemy(Clone)"));
		run("hit generator chunktrigger");
		GameObject[] enemies = all("enemy(Clone)");
		Assert.Equal(2, enemies.Length);
		// The new enemy lands 3 past the first one at x 6, and only one chunk trigger is left
		// active, at x 11.
		Assert.Equal(new Vector3(9f, 0f, 0f), enemies[1].transform.position);
		Assert.Equal(new Vector3(11f, 0f, 0f), Assert.Single(all("chunktrigger")).transform.position);
		Assert.Single(all("enemymarker"));
		run("hit generator bgtrigger");
		Assert.Equal(new Vector3(20f, 0f, 5f), at("background(Clone)"));
	}

	[Fact]
	public void bossFight(){
		run("click play", "tap");
		// 17 points make it boss time, so the next chunk brings the boss.
		points(17);
		run("hit generator chunktrigger");
		GameObject boss = find("boss(Clone)");
		Assert.True(boss.GetComponent<stalker>().enabled);
		Assert.Equal(new Vector3(33f, 0f, 0f), boss.transform.position);
		run("frame 200");
		Assert.Equal(at("bat").x, boss.transform.position.x);
		Assert.Single(all("attack(Clone)"));
		Assert.Contains(at("attack(Clone)").y, new[] { 1f, -1f });
		Assert.Contains(text("bossdialog"), new[] { "GUE DATANG!", "RASAIN!" });

		int enemies = all("enemy(Clone)").Length;
		run("hit attack(Clone) destroyer");
		Assert.NotNull(find("boss(Clone)"));
		Assert.Single(all("attack(Clone)"));
		Vector3 spawn = at("bossspawn");
		// The second attack hit removes the boss and leaves one more active enemy at the bossspawn
		// position recorded before.
		run("hit attack(Clone) destroyer");
		Assert.Null(find("boss(Clone)"));
		Assert.Equal(enemies + 1, all("enemy(Clone)").Length);
		Assert.Equal(spawn, all("enemy(Clone)")[enemies].transform.position);
	}

	[Fact]
	public void flyingEnemies(){
		// birdback's velocity is set again every frame, while the clone's is set only once. While
		// paused, a hit from the clone still resets birdback.
		run("click play", "tap", "frame 1");
		Assert.Equal(new Vector2(-0.05f, 0f), body("birdback").velocity);
		Assert.Equal(new Vector2(-0.08f, 0f), body("bird(Clone)").velocity);
		body("birdback").velocity = body("bird(Clone)").velocity = new Vector2();
		run("frame 1");
		Assert.Equal(new Vector2(-0.05f, 0f), body("birdback").velocity);
		Assert.Equal(new Vector2(), body("bird(Clone)").velocity);
		run("click pause");
		body("birdback").velocity = new Vector2();
		run("hit birdback bird(Clone)");
		Assert.Equal(new Vector2(-0.05f, 0f), body("birdback").velocity);
	}

	[Fact]
	public void gameOver(){
		saved("totalscore", 5);
		run("click play", "tap");
		points(2);
		run("hit bat bird(Clone)");
		Assert.Equal(new Vector3(0f, 1f, 0f), at("gameovertext(Clone)"));
		Assert.Equal("2", text("gameovertextscore"));
		Assert.Equal("2", text("gameovertexthiscore"));
		Assert.Equal(2, PlayerPrefs.GetInt("hiscore"));
		// 5 saved coins plus 2 points make a total of 7.
		Assert.Equal(7, PlayerPrefs.GetInt("totalscore"));
		float x = at("bat").x;
		run("frame 2");
		Assert.Equal(x, at("bat").x);

		// Three gate points and a hit of bawah open the gameover panel with score and high score
		// 3.
		gate(3);
		run("hit bawah bird(Clone)");
		Assert.True(find("gameover").active);
		Assert.Equal("3", text("gameoverscore"));
		Assert.Equal(3, PlayerPrefs.GetInt("hiscore"));
		Assert.Equal("3", text("gameoverhiscore"));
		Assert.False(nydusworm.scrBatFlap);
	}

	[Fact]
	public void retryTheLevel(){
		run("click play", "tap", "hit collector score1");
		GameObject bat = find("bat");
		// Each retry builds a new bat, and retryremake after a tap also puts it back at x 0.
		run("click retry");
		Assert.NotSame(bat, find("bat"));
		Assert.Equal("0", text("scorecount"));
		Assert.Equal(nydusworm.Level1, Application.loadedLevelName);
		bat = find("bat");
		run("tap", "click retryremake");
		Assert.NotSame(bat, find("bat"));
		Assert.Equal(0f, at("bat").x);
	}
}
