/*
 * Builds every scene object in code. prefab() makes an inactive "prefabs" root, kept across level
 * loads, and stores the templates under it in static fields. build(name) then creates the menu or
 * the level, whose components point at those templates, so prefab() must run first: menu() and
 * zealot() read items, enemy, bird, boss, bossBrain, background and gameOverText. The helpers
 * make, text, button and item handle the repeated naming, tagging, parenting and positioning.
 * zealot() also writes into the boss template and bossBrain, so each load of the level repoints
 * them at that level's bat and generator.
 */
using UnityEngine;

// The scenes that the scripts call for, built in code as Unity would load them, every script's inspector
// fields set. The art is blank: named Sprite objects and empty texts.
public static class scenes {
	/// <summary>
	/// Public so that start.find can tell templates, which sit under it, from live scene objects.
	/// </summary>
	public static GameObject prefabs;
	/// <summary>
	/// Item templates in shop order; menu() derives each buy row's position and price from the
	/// index.
	/// </summary>
	static GameObject[] items;
	static GameObject enemy, bird, boss, attack, background, gameOverText;
	/// <summary>
	/// Kept so that zealot() can hand the boss's monsterAttack the level's generator after the
	/// template is built.
	/// </summary>
	static monsterAttack bossBrain;
	/// <summary>
	/// Two shared sprites, handed to the two kinds of equip button in opposite orders.
	/// </summary>
	static Sprite on = new Sprite { name = "on" }, off = new Sprite { name = "off" };

	/// <summary>
	/// Parents first and then sets localPosition, so x and y count from the parent: bgtrigger made
	/// at 18 under a background at x 0 sits at 18, and under one at x 5 at 23. A null parent leaves
	/// the object at the root.
	/// </summary>
	static GameObject make(string name, GameObject parent, float x = 0f, float y = 0f, string tag = "Untagged"){
		GameObject g = new GameObject(name);
		g.tag = tag;
		if(parent != null){
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, 0f);
		return g;
	}

	/// <summary>
	/// Returns the TextMesh so callers can store it in fields such as tm, gameText and
	/// textMesh_harga.
	/// </summary>
	static TextMesh text(GameObject g, string s){
		TextMesh tm = g.AddComponent<TextMesh>();
		tm.text = s;
		return tm;
	}

	static teleport button(string name, byte type, GameObject parent = null){
		teleport t = make(name, parent).AddComponent<teleport>();
		t.type = type;
		return t;
	}

	/// <summary>
	/// Each item template sits under prefabs. Its eId name equals the object name, and statusPlayer
	/// holds the slot tags given. The sprite is named after the item too, so start.show reports it.
	/// </summary>
	static GameObject item(string name, params string[] slots){
		GameObject g = make(name, prefabs);
		g.AddComponent<eId>().name = name;
		g.GetComponent<eId>().statusPlayer = slots;
		g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return g;
	}

	/// <summary>
	/// Used twice: once for the template under prefabs and once for a live copy in the level. Its
	/// two tagged markers sit 18 and 20 to the right of it.
	/// </summary>
	static GameObject backdrop(GameObject parent){
		GameObject g = make("background", parent);
		make("bgtrigger", g, 18f, 0f, nydusworm.strBggenerator);
		make("bgmarker", g, 20f, 0f, nydusworm.strEnemyGenerator);
		return g;
	}

	// the texts that killerQueen and gameOverMode fill, by their tags
	static GameObject scoreTexts(string name, GameObject parent, float y){
		GameObject g = make(name, parent, 0f, y);
		text(make(name + "score", g, 0f, 0f, nydusworm.strScoreText), string.Empty);
		text(make(name + "hiscore", g, 0f, -1f, nydusworm.strHiScoreText), string.Empty);
		return g;
	}

	// built once, out of the running scene, kept through level loads as Unity keeps its assets
	public static void prefab(){
		prefabs = new GameObject("prefabs");
		prefabs.active = false;
		Object.DontDestroyOnLoad(prefabs);
		// Index order matters: entry i becomes row i+1 in menu(), priced 10*(i+1), so the first
		// item costs 10, the second 20 and the third 30.
		items = new GameObject[] {
			item(nydusworm.item_Blue_Visor, nydusworm.strHead),
			item(nydusworm.item_Super_helmet, nydusworm.strHead),
			item(nydusworm.item_Mysterious_armor, nydusworm.strBody)
		};

		enemy = make("enemy", prefabs);
		make("score1", enemy, 0.5f, 1f, nydusworm.strScore);
		make("score2", enemy, 1f, -1f, nydusworm.strScore);
		// The enemy template's only collider, set as a trigger.
		make("chunktrigger", enemy, 2f).AddComponent<BoxCollider2D>().isTrigger = true;
		make("enemymarker", enemy, 3f, 0f, nydusworm.strEnemyGenerator);

		bird = make("bird", prefabs);
		bird.AddComponent<Rigidbody2D>().gravityScale = 0f;
		bird.AddComponent<killerQueen>().type = nydusworm.tpJustFly;
		bird.GetComponent<killerQueen>().kecepatan = -0.08f;

		attack = make("attack", prefabs);
		attack.AddComponent<destroyObject>().type = nydusworm.tpEnemyBossAttack;
		attack.AddComponent<eId>().name = "attack";
		// An empty slot list rather than null.
		attack.GetComponent<eId>().statusPlayer = new string[0];

		boss = make("boss", prefabs);
		stalker st = boss.AddComponent<stalker>();
		st.type = nydusworm.tpStalkerEli;
		// The template's stalker starts disabled, and zealot() fills in its stalk target.
		st.enabled = false;
		boss.AddComponent<destroyObject>();
		GameObject brain = make("bossbrain", boss);
		monsterAttack ma = bossBrain = brain.AddComponent<monsterAttack>();
		ma.type = nydusworm.tpBossMonsterAttack;
		ma.attackLimit = 2;
		ma.posisiGenerate = make("bossspawn", boss, 1f);
		// Both attack points are children of the brain, at (-1, 1) and (-1, -1). Each gets its own
		// monsterAttack that fires the attack template.
		ma.PosisiAttackObject = new GameObject[] { make("bossattack1", brain, -1f, 1f), make("bossattack2", brain, -1f, -1f) };
		foreach(GameObject p in ma.PosisiAttackObject){
			p.AddComponent<monsterAttack>().type = nydusworm.tpAttackMonster;
			p.GetComponent<monsterAttack>().attackObject = new GameObject[] { attack };
		}
		GameObject dialog = make("bossdialog", brain, 0f, 2f);
		ma.suaraBoss = dialog.AddComponent<kotakDialog>();
		ma.suaraBoss.type = nydusworm.tpDialogMonster;
		ma.suaraBoss.gameText = new TextMesh[] { text(dialog, string.Empty) };
		ma.bossNgemeng = new string[] { "GUE DATANG!", "RASAIN!" };

		background = backdrop(prefabs);
		// Pushed to z 5 after backdrop placed it at the origin of prefabs.
		background.transform.localPosition = new Vector3(0f, 0f, 5f);
		// The game-over score texts template, which zealot() hands to kq.GameOverText.
		gameOverText = scoreTexts("gameovertext", prefabs, 0f);
	}

	// Application.LoadLevel asks for a scene by name
	public static void build(string name){
		// Only "menu" and nydusworm.Level1 are known; any other name logs a message and builds
		// nothing.
		if(name == "menu"){
			menu();
		}
		else if(name == nydusworm.Level1){
			zealot();
		}
		else{
			Debug.Log("no scene " + name);
		}
	}

	/// <summary>
	/// Everything is made at the root except the shop's children: coins at y 4, the character slot
	/// with its karakter child, and the model slot.
	/// </summary>
	static void menu(){
		GameObject start = make("start", null);
		GameObject shop = make("shop", null);
		GameObject coins = make("coins", shop, 0f, 4f);
		GameObject shopCharacter = make("shopcharacter", shop);
		GameObject shopKarakter = make("shopkarakter", shopCharacter);
		GameObject shopModel = make("shopmodel", shop);

		// Four initMaiGame components share the start object, told apart by type. The equipment
		// one gets the item templates, the player-equip one gets the shop's character and model
		// slots, and the charging one gets the shop.
		start.AddComponent<initMaiGame>().type = nydusworm.tpStartCoin;
		initMaiGame equipment = start.AddComponent<initMaiGame>();
		equipment.type = nydusworm.tpStartEquipment;
		equipment.allEquipment = items;
		initMaiGame playerEquip = start.AddComponent<initMaiGame>();
		playerEquip.type = nydusworm.tpStartPlayerEquip;
		playerEquip.player = shopCharacter;
		playerEquip.modelShop = shopModel;
		playerEquip.modelKarakter = shopKarakter;
		initMaiGame charging = start.AddComponent<initMaiGame>();
		charging.type = nydusworm.tpStartCharging;
		charging.ItemSet = shop;

		text(coins, string.Empty);
		// coins shows the total and is also the scoreObject that each buy button is given.
		coins.AddComponent<scoreMode>().type = nydusworm.tpDisplayTotal;
		coins.GetComponent<scoreMode>().scoreObject = coins;

		GameObject character = make("character", null, 5f, 0f);
		GameObject tombol = make("tombol", null);
		// One row per item. buy and equip share the spot (-3, 2 - i), so rows sit at y 2, 1 and 0.
		// equip starts inactive, with buy as its referensiTombol.
		for(int i = 0; i < items.Length; i++){
			string n = (i + 1).ToString();
			GameObject buy = make("buy" + n, shop, -3f, 2f - i);
			GameObject equip = make("equip" + n, shop, -3f, 2f - i);
			equip.active = false;
			equip.AddComponent<SpriteRenderer>();
			equipItem ei = equip.AddComponent<equipItem>();
			ei.type = nydusworm.tpEquipItem;
			ei.referensiTombol = buy;
			// equipItem gets on then off; the character buttons below get off then on.
			ei.objectSprite = new Sprite[] { on, off };
			ei.playerObject = shopCharacter;
			scoreMode sm = buy.AddComponent<scoreMode>();
			sm.type = nydusworm.tpBeliBarang;
			sm.barangYangDijual = items[i];
			sm.scoreObject = coins;
			sm.equipButton = equip;
			sm.harga = 10 * (i + 1);
			sm.textMesh_harga = text(make("price" + n, buy, 1f), string.Empty);

			teleport charEquip = button("charequip" + n, nydusworm.tpEquip, tombol);
			// Starts hidden; charBuy holds it as objectScreen.
			charEquip.gameObject.active = false;
			charEquip.gameObject.AddComponent<SpriteRenderer>();
			charEquip.objectSprite = new Sprite[] { off, on };
			charEquip.ehue = 1;
			teleport charBuy = button("charbuy" + n, nydusworm.tpBuy, tombol);
			charBuy.objectScreen = charEquip.gameObject;
			// Chained assignment, so both buttons of a row share the item template and the
			// character parent.
			charBuy.equipSummoner = charEquip.equipSummoner = items[i];
			charBuy.equipSummonerParent = charEquip.equipSummonerParent = character;
		}
		// initPlayer gets the parent of all character buttons and the character object they point
		// at.
		initPlayer ip = make("initplayer", null).AddComponent<initPlayer>();
		ip.type = nydusworm.tpDefault;
		ip.TombolParent = tombol;
		ip.character = character;

		button("open", nydusworm.tpOpen).objectScreen = shop;
		button("close", nydusworm.tpClose).objectScreen = shop;
		button("play", nydusworm.tpOpenScene).nextScene = nydusworm.Level1;
		// The nextScene field carries the link for this button.
		button("url", nydusworm.tpOpenURL).nextScene = "https://example.com/";
		button("exit", nydusworm.tpExitEscape);
		teleport keyboard = button("keyboard", nydusworm.tpOpenKeyboard);
		keyboard.tm = text(keyboard.gameObject, string.Empty);
		button("cheat", nydusworm.tpCheatSample);

		scrollMode pointer = make("scrollpointer", null).AddComponent<scrollMode>();
		pointer.type = nydusworm.tpObjekPenggeser;
		// The scroll area gets the pointer object, the list object and the bounds -1 and 1.
		scrollMode area = make("scrollarea", null).AddComponent<scrollMode>();
		area.type = nydusworm.tpDefault;
		area.pointerMouse = pointer.gameObject;
		area.objekGeser = make("scrolllist", null);
		area.batasBawah = -1f;
		area.batasAtas = 1f;
	}

	/// <summary>
	/// Builds the level: the bat, top and bottom bounds at y 5 and -5, a destroyer at x -6, spawn
	/// points to the right, and the gate, score and game-over objects.
	/// </summary>
	static void zealot(){
		GameObject bat = make("bat", null);
		GameObject atas = make("atas", null, 0f, 5f);
		GameObject bawah = make("bawah", null, 0f, -5f);
		GameObject destroyer = make("destroyer", null, -6f);
		GameObject pause = make("pause", null, -4f, 4f);
		GameObject gameOverPosisi = make("gameoverposisi", null, 0f, 1f);
		GameObject respawn = make("respawn", null, 12f);
		GameObject birdBack = make("birdback", null, 10f, 1f);
		GameObject gate = make("gate", null, -3f);
		GameObject generator = make("generator", bat, 8f);
		GameObject collector = make("collector", bat);
		GameObject scoreCount = make("scorecount", null, 0f, 4f);
		GameObject gameover = scoreTexts("gameover", null, 2f);

		// The bat carries player, killerQueen and a Rigidbody2D with gravity off. killerQueen gets
		// both bounds, the destroyer, pause, generator, camera and the game-over template.
		player p = bat.AddComponent<player>();
		p.publicEnemey = birdBack;
		p.respawnPoint = respawn;
		p.anoyyingBG = make("tapinfo", null);
		p.populateScore = gate;
		p.playerObject = make("batmodel", null);
		p.playerFlapPower = 3f;
		killerQueen kq = bat.AddComponent<killerQueen>();
		kq.type = nydusworm.tpPlayerVectorMode;
		kq.kecepatan = 0.25f;
		kq.kenaikan = 4f;
		kq.atasDeath = atas;
		kq.bawahDeath = bawah;
		kq.Destroyah = destroyer;
		kq.pauseGP = pause;
		kq.generatorLawan = generator;
		kq.GameOverText = gameOverText;
		kq.GameOverPosisi = gameOverPosisi;
		bat.AddComponent<Rigidbody2D>().gravityScale = 0f;

		// Both bounds get a collider and a gameOverMode pointing at the gate and at this level's
		// own game-over texts.
		foreach(GameObject bound in new GameObject[] { atas, bawah }){
			bound.AddComponent<BoxCollider2D>();
			bound.AddComponent<gameOverMode>().Score = gate;
			bound.GetComponent<gameOverMode>().gameovertext = gameover;
		}
		destroyer.AddComponent<populateScore>().type = nydusworm.tpDestroyer;
		pause.AddComponent<teleport>().type = nydusworm.tpGamePause;
		respawn.AddComponent<enemygenerator>().enemyCaster = new GameObject[] { bird };

		// The flying-back bird starts inactive; player holds it as publicEnemey.
		birdBack.active = false;
		birdBack.AddComponent<Rigidbody2D>().gravityScale = 0f;
		birdBack.AddComponent<killerQueen>().type = nydusworm.tpJustFlyBack;
		birdBack.GetComponent<killerQueen>().kecepatan = -0.05f;

		// The generator is a child of the bat at x 8. It gets the enemy, boss and background
		// templates.
		generateObject go = generator.AddComponent<generateObject>();
		go.type = nydusworm.tpEnemyGeneratorMKII;
		go.initialEnemyGenerator = make("enemyspot", null, 6f);
		go.enemyCaster = new GameObject[] { enemy };
		go.bossMonster = new GameObject[] { boss };
		go.backgroundGame = new GameObject[] { background };
		// These two lines write into templates under prefabs, so the templates keep this load's
		// bat and generator until the next load overwrites them.
		boss.GetComponent<stalker>().stalk = bat;
		bossBrain.enemyGenerator = generator;
		// A live background at the root, beside the template handed to the generator.
		backdrop(null);

		// The collector, a child of the bat, gets the score text, the bat as publisher and the
		// generator.
		scoreMode sm = collector.AddComponent<scoreMode>();
		sm.type = nydusworm.tpCollectScore;
		sm.scoreObject = scoreCount;
		sm.publisherScore = bat;
		sm.generateTheBoss = generator;
		text(scoreCount, string.Empty);
		// The score text and the camera each get a stalker aimed at the bat, with different types.
		scoreCount.AddComponent<stalker>().type = nydusworm.tpScoreStalkerChaser;
		scoreCount.GetComponent<stalker>().stalk = bat;
		GameObject camera = make("camera", null, 2f);
		kq.cameraman = camera.AddComponent<Camera>();
		camera.AddComponent<stalker>().type = nydusworm.tpScoreStalkerProporsional;
		camera.GetComponent<stalker>().stalk = bat;

		populateScore ps = gate.AddComponent<populateScore>();
		ps.player = bat;
		ps.respawn = respawn;
		ps.tm = text(make("gatescore", null, 3f, 4f), "Score");
		// One story per entry in nydusworm.scoreMark. Each story is inactive and holds three
		// inactive pages and a continue button.
		ps.scene = new GameObject[nydusworm.scoreMark.Length];
		for(int i = 0; i < ps.scene.Length; i++){
			string n = (i + 1).ToString();
			GameObject story = ps.scene[i] = make("story" + n, null);
			story.active = false;
			storyMode sy = story.AddComponent<storyMode>();
			sy.storyList = new GameObject[] { make("story" + n + "page1", story), make("story" + n + "page2", story), make("story" + n + "page3", story) };
			foreach(GameObject page in sy.storyList){
				page.active = false;
			}
			sy.backbutton = make("continue" + n, story);
			gamcontinue gc = sy.backbutton.AddComponent<gamcontinue>();
			gc.player = bat;
			gc.story = story;
			// Only the last story's continue button gets tpDelay; with three marks that is i = 2.
			gc.type = i == ps.scene.Length - 1 ? nydusworm.tpDelay : nydusworm.tpDefault;
		}

		gameover.active = false;

		// Type 0 for the plain retry.
		make("retry", null, -1f, -2f).AddComponent<retry>().type = 0;
		make("retryremake", null, 1f, -2f).AddComponent<retry>().type = nydusworm.tpRetryRemake;
		// Returns to "menu", one of the two names build() knows.
		button("back", nydusworm.tpBackScene).nextScene = "menu";
	}
}
