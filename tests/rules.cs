using System.Collections.Generic;
using System.Linq;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using Xunit;

// the rules, branches and error paths that the jobs rest on, by script
public class rules : play {
	// scoreMode and generateObject: a boss every nydusworm.intervalStory points, and not between
	[Fact]
	public void bossAtEveryInterval(){
		run("click play", "tap");
		generateObject generator = find("generator").GetComponent<generateObject>();
		// sixteen points leave bossTime off and the seventeenth turns it on; the next chunk spawns
		// the boss and turns it off again
		points(16);
		Assert.False(generator.bossTime);
		points(1);
		Assert.True(generator.bossTime);
		run("hit generator chunktrigger");
		Assert.NotNull(find("boss(Clone)"));
		Assert.False(generator.bossTime);
		points(1);
		Assert.False(generator.bossTime);
	}

	// stalker: the boss waits for the bat to pass it, the camera keeps its first distance, the score text follows at once
	[Fact]
	public void stalkersFollowTheBat(){
		run("click play", "tap");
		points(17);
		run("hit generator chunktrigger", "frame 10");
		// after ten frames the boss is still at 33 and has sent no attack, because the bat has not
		// passed it
		Assert.Equal(33f, at("boss(Clone)").x);
		Assert.Null(find("attack(Clone)"));
		// the camera keeps two units ahead of the bat, while the score text sits right on it
		Assert.Equal(at("bat").x + 2f, at("camera").x);
		Assert.Equal(at("bat").x, at("scorecount").x);
	}

	// equipItem: an item put on where another item holds the slot takes it; the other comes off and its button flips
	[Fact]
	public void shopSlotTakenByAnother(){
		// the saved total of 100 is what pays for the buys
		saved("totalscore", 100);
		run("click buy1", "click buy2");
		Assert.Equal("off", sprite("equip1"));
		Assert.Equal("on", sprite("equip2"));
		// the model stays the first child, and only the new helm is put on it
		Assert.Equal(new[] { "shopmodel", "helm-kuning(Clone)" }, children("shopcharacter"));
		Assert.Equal(setting("helm-kuning"), PlayerPrefs.GetString("playersetting"));
		// armor takes its own slot, so the helm and its button stay on
		run("click buy3");
		Assert.Equal("on", sprite("equip2"));
		Assert.Equal(setting("helm-kuning", "armor aneh"), PlayerPrefs.GetString("playersetting"));
	}

	// teleport: the same on the character screen
	[Fact]
	public void characterSlotTakenByAnother(){
		run("click charbuy1", "click charbuy2");
		Assert.Equal("off", sprite("charequip1"));
		Assert.Equal("on", sprite("charequip2"));
		Assert.Equal(new[] { "helm-kuning(Clone)" }, children("character"));
		Assert.Equal(setting("helm-kuning"), PlayerPrefs.GetString("playersetting"));
		run("click charequip1");
		Assert.Equal("on", sprite("charequip1"));
		Assert.Equal("off", sprite("charequip2"));
		Assert.Equal(new[] { "templar- equip(Clone)" }, children("character"));
	}

	// teleport and scoreMode.beliBarang: a wrong code unlocks nothing, a right one unlocks its item once
	[Fact]
	public void cheatCodeRules(){
		run("click keyboard", "type nothing");
		Assert.Equal(items("0", "0", "0"), PlayerPrefs.GetString("allPlayerItem"));
		// the right code typed twice still leaves the item at 1
		run("click keyboard", "type " + nydusworm.cheat_Blue_Visor, "click keyboard", "type " + nydusworm.cheat_Blue_Visor);
		Assert.Equal(items("1", "0", "0"), PlayerPrefs.GetString("allPlayerItem"));
	}

	// scrollMode: the list held between batasBawah and batasAtas
	[Fact]
	public void scrollHeldAtItsLimits(){
		for(int y = 0; y < 10; y++){
			run("drag scrollarea " + y);
		}
		// ten drags up stop at 1 and twenty down stop at -1, to five decimal places
		Assert.Equal(1f, at("scrolllist").y, 5);
		for(int y = 10; y > -10; y--){
			run("drag scrollarea " + y);
		}
		Assert.Equal(-1f, at("scrolllist").y, 5);
	}

	// storyMode and populateScore: pages held at the last one; while a story is open, what passes is destroyed
	[Fact]
	public void storyRules(){
		run("click play", "tap");
		gate(5);
		// a sixth enemy passing while the story is open is destroyed and the score stays at 5
		run("hit gate enemy(Clone)");
		Assert.Equal("Score 5", text("gatescore"));
		Assert.Null(find("enemy(Clone)"));
		// four taps on three pages end on the last page with continue shown
		run("tap", "tap", "tap", "tap");
		Assert.True(find("story1page3").active && find("continue1").active);
		Assert.False(find("story1page1").active || find("story1page2").active);
	}

	// gamcontinue of type tpDelay: the bat comes back, the respawn point stays hidden and nothing counts
	[Fact]
	public void continueWithDelay(){
		run("click play", "tap");
		// each mark is reached after five more gates and opens its own story
		for(int i = 1; i <= nydusworm.scoreMark.Length; i++){
			gate(5);
			Assert.True(find("story" + i).active);
			run("tap", "tap", "tap", "click continue" + i);
		}
		Assert.True(find("bat").active);
		Assert.False(find("respawn").active);
		run("hit gate enemy(Clone)");
		// after the last continue, a passed gate does not raise the score past 15
		Assert.Equal("Score 15", text("gatescore"));
	}

	// killerQueen and gameOverMode: the game is over once, and a high score that is not beaten stays
	[Fact]
	public void gameOverOnceAndHighScoreKept(){
		saved("hiscore", 10);
		run("click play", "tap");
		points(2);
		run("hit bat bird(Clone)", "hit bat birdback");
		// two deadly hits in a row still give a single game over
		Assert.Single(all("gameovertext(Clone)"));
		// the two points go to the total, but 2 does not beat the saved high score of 10
		Assert.Equal(2, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal(10, PlayerPrefs.GetInt("hiscore"));
		Assert.Equal("10", text("gameovertexthiscore"));
		gate(3);
		run("hit atas bird(Clone)");
		Assert.True(find("atas").GetComponent<BoxCollider2D>().isTrigger);
		Assert.Equal("3", text("gameoverscore"));
		Assert.Equal("10", text("gameoverhiscore"));
		Assert.Equal(10, PlayerPrefs.GetInt("hiscore"));
	}

	// nydusworm: the JSON helpers that every change of the save data goes through, and the score marks
	[Fact]
	public void jsonHelpers(){
		string json = "{\"a\":\"x\",\"b\":\"y\",\"c\":\"x\"}";
		// the value cleaner blanks every value equal to "x", under any key, and keeps the keys
		Assert.Equal("{\"a\":\"\",\"b\":\"y\",\"c\":\"\"}", nydusworm.jsonValueCleaner(json, "x", default, null));
		Assert.Equal("{\"a\":\"x\",\"b\":\"\",\"c\":\"x\"}", nydusworm.jsonKeyCleaner(json, "b", default, null));
		Assert.True(nydusworm.cekValueJson("y", json, default, null));
		// cekValueJson looks at values only, so a key name is not found
		Assert.False(nydusworm.cekValueJson("b", json, default, null));
		nydusworm.initDestroyer(3);
		nydusworm.updateDestroyer("b", "z");
		nydusworm.updateDestroyer("a", "w");
		Dictionary<string, object> dict = JsonReader.Deserialize(json) as Dictionary<string, object>;
		// queued updates land on their keys in the dictionary's order, not the order they were
		// queued, and c is left alone
		Assert.Equal("{\"a\":\"w\",\"b\":\"z\",\"c\":\"x\"}", JsonWriter.Serialize(nydusworm.commitDestroyer(dict)));
	}

	[Fact]
	public void scoreMarks(){
		// only the marks 5, 10 and 15 give an index; 0 and 6 give -1
		Assert.Equal(new[] { 0, 1, 2, -1, -1 }, new[] { 5f, 10f, 15f, 0f, 6f }.Select(nydusworm.cekScore));
	}
}
