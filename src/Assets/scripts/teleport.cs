/*
 * Drives a clickable game object whose behaviour is chosen by comparing the byte `type` against
 * nydusworm's tp* codes: it can show or hide a screen, load a scene or URL, pause, open the
 * on-screen keyboard for cheat codes, buy an item, or equip and unequip one. Equipment state is
 * JSON in PlayerPrefs under nydusworm.strPlayerSetting, mapping slot names to item names, read
 * through JsonFx into a dictionary when scrJsonMode is set and through System.Net.Json otherwise.
 * An equip click runs tele → toggleEquip → showObject → loadsOf or loadsOfMKII, which rewrite the
 * slots, rebuild the item objects under equipSummonerParent, refresh the sprites of the equipment
 * buttons and save. Most paths are gated by static nydusworm flags. The fields dict, target,
 * children, i and k are scratch state shared by several methods.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System;
using System.Net.Json;
using System.Collections.Generic;

/// <summary>
/// One instance sits on each button, and instances reach each other through objectScreen and
/// nydusworm.ButtonEquipment to hand over equipment references and to repaint sprites.
/// </summary>
public class teleport : MonoBehaviour {
	public string[] note;
	string json;
	public GameObject objectScreen;
	public GameObject objectScreenParent;
	public GameObject equipScreenSummon;
	public GameObject equipSummoner;
	public GameObject equipSummonerParent;
	public string nextScene;
	/// <summary>
	/// Action code, matched against nydusworm.tpOpen, tpClose, tpOpenScene, tpOpenURL,
	/// tpOpenKeyboard, tpBuy, tpEquip, tpGamePause, tpCheatSample, tpBackScene and tpExitEscape; a
	/// value that matches none of them makes a click do nothing.
	/// </summary>
	public byte type;
	/// <summary>
	/// Indexed by ehue, so it needs at least entries 0 and 1; playerUpdateIcon and
	/// playerUpdateIconMKII also take sprites from this array for the other buttons.
	/// </summary>
	public Sprite[] objectSprite;
	
	/// <summary>
	/// Two-state toggle, 0 or 1, that picks the sprite; toggleEquip passes its current value to
	/// showObject before flipping it, so 0 means the next click equips and 1 means the next click
	/// unequips.
	/// </summary>
	public int ehue;
	
	/// <summary>
	/// Scratch array refilled by unequip, showObject and the generators; none of them relies on an
	/// earlier fill.
	/// </summary>
	Component[] children;
	
	[HideInInspector]
	public GameObject summoner;
	
	public string inputURL = string.Empty;
	
	/// <summary>
	/// Set by the loadsOf methods: valueEdit holds the item a slot held before the change,
	/// valueFill holds the item just written into it; both must be non-empty and different before
	/// the old item is cleared from other slots.
	/// </summary>
	string valueEdit = string.Empty;
	string valueFill = string.Empty;
	
	Touch playerTouch;
	
		KeyValuePair<String, object> kvp;
		string[] keyD;
		string[] valueD;
		
	/// <summary>
	/// Marks a keyboard session whose text has not been applied yet; keyboard.done stays true after
	/// the keyboard closes, so without this flag the same code would be redeemed on every frame.
	/// </summary>
	bool showKeyboard;
	bool pauseTheGame;

	TouchScreenKeyboard keyboard;
	public TextMesh tm;
	
	/// <summary>
	/// Parsed settings for the System.Net.Json path; loadsOf fills it and passes it to
	/// playerGenerator and playerUpdateIcon.
	/// </summary>
	JsonObjectCollection jcs;
	/// <summary>
	/// Loop counters kept as fields and used by loadsOf and loadsOfMKII; playerGenerator and the
	/// icon methods declare their own local i and j instead.
	/// </summary>
	int k;
	int i;
	
	JsonTextParser parser;
	JsonObject obj;
	JsonStringValue jsv;
	/// <summary>
	/// Settings dictionary loaded by unequip, saveBuy and loadsOfMKII; each reassigns it after
	/// commitDestroyer, so later code uses the returned dictionary.
	/// </summary>
	Dictionary<string, object> dict;
	/// <summary>
	/// Enumerator over dict, advanced by hand with MoveNext in count-bounded loops; every scan
	/// calls dict.GetEnumerator again first, because an exhausted enumerator cannot be rewound.
	/// </summary>
	Dictionary<string, object>.Enumerator target;
	
	/// <summary>
	/// Buttons present when the scene loads draw their equip state at once; buttons opened later
	/// get the same call from teleBuy.
	/// </summary>
	void Start () {
		if(nydusworm.scrBuySomething){
			initEquip();
		}
	}

	/// <summary>
	/// Handles Escape every frame, then checks whether a cheat code typed on the touch keyboard is
	/// ready.
	/// </summary>
	void Update () {
		teleEscape();
		
		if(nydusworm.scrMatiNyalainKeyboard){
		try{
		 // A null keyboard means tele never opened one with tpOpenKeyboard; the text is read only
		 // after the user has finished typing.
		 if (keyboard != null && keyboard.done){
			if(showKeyboard){
		      tm.text = keyboard.text;
			  // The typed text is compared in order with each nydusworm.cheat_* string, and the
			  // first match passes the paired nydusworm.item_* value to scoreMode.beliBarang; text
			  // that matches none grants nothing but still ends the session.
			  if(tm.text == nydusworm.cheat_Mysterious_armor){
				  new scoreMode().beliBarang(nydusworm.item_Mysterious_armor);
			  }
			  else if(tm.text == nydusworm.cheat_Crimson_ring){
				  new scoreMode().beliBarang(nydusworm.item_Crimson_ring);
			  }
			  else if(tm.text == nydusworm.cheat_Nose_ring){
				  new scoreMode().beliBarang(nydusworm.item_Nose_ring);
			  }
			  else if(tm.text == nydusworm.cheat_Wild_ring){
				  new scoreMode().beliBarang(nydusworm.item_Wild_ring);
			  }
			  else if(tm.text == nydusworm.cheat_Arrow_glasses){
				  new scoreMode().beliBarang(nydusworm.item_Arrow_glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Super_helmet){
				  new scoreMode().beliBarang(nydusworm.item_Super_helmet);
			  }
			  else if(tm.text == nydusworm.cheat_The_King){
				  new scoreMode().beliBarang(nydusworm.item_The_King);
			  }
			  else if(tm.text == nydusworm.cheat_Special_Ninja){
				  new scoreMode().beliBarang(nydusworm.item_Special_Ninja);
			  }
			  else if(tm.text == nydusworm.cheat_Cowboy){
				  new scoreMode().beliBarang(nydusworm.item_Cowboy);
			  }
			  else if(tm.text == nydusworm.cheat_Dino_Spike){
				  new scoreMode().beliBarang(nydusworm.item_Dino_Spike);
			  }
			  else if(tm.text == nydusworm.cheat_Future_Ninja){
				  new scoreMode().beliBarang(nydusworm.item_Future_Ninja);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Visor){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Visor);
			  }
			  else if(tm.text == nydusworm.cheat_Coin_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Coin_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Robot){
				  new scoreMode().beliBarang(nydusworm.item_Green_Robot);
			  }
			  else if(tm.text == nydusworm.cheat_Angry){
				  new scoreMode().beliBarang(nydusworm.item_Angry);
			  }
			  else if(tm.text == nydusworm.cheat_Cool_Grin){
				  new scoreMode().beliBarang(nydusworm.item_Cool_Grin);
			  }
			  else if(tm.text == nydusworm.cheat_hahaha){
				  new scoreMode().beliBarang(nydusworm.item_hahaha);
			  }
			  else if(tm.text == nydusworm.cheat_White_smile){
				  new scoreMode().beliBarang(nydusworm.item_White_smile);
			  }
			  else if(tm.text == nydusworm.cheat_Upset_face){
				  new scoreMode().beliBarang(nydusworm.item_Upset_face);
			  }
			  else if(tm.text == nydusworm.cheat_Black_Cowboy){
				  new scoreMode().beliBarang(nydusworm.item_Black_Cowboy);
			  }
			  else if(tm.text == nydusworm.cheat_Glowing_Hat){
				  new scoreMode().beliBarang(nydusworm.item_Glowing_Hat);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Mask){
				  new scoreMode().beliBarang(nydusworm.item_Green_Mask);
			  }
			  else if(tm.text == nydusworm.cheat_Gold_visor){
				  new scoreMode().beliBarang(nydusworm.item_Gold_visor);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Coin){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Coin);
			  }
			  else if(tm.text == nydusworm.cheat_White_Spike){
				  new scoreMode().beliBarang(nydusworm.item_White_Spike);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Cowboy){
				  new scoreMode().beliBarang(nydusworm.item_Red_Cowboy);
			  }
			  else if(tm.text == nydusworm.cheat_Grey_Crown){
				  new scoreMode().beliBarang(nydusworm.item_Grey_Crown);
			  }
			  else if(tm.text == nydusworm.cheat_Purple_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Purple_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Visor2){
				  new scoreMode().beliBarang(nydusworm.item_Green_Visor2);
			  }
			  else if(tm.text == nydusworm.cheat_Yellow_Mummy){
				  new scoreMode().beliBarang(nydusworm.item_Yellow_Mummy);
			  }
			  else if(tm.text == nydusworm.cheat_Orange_Spike){
				  new scoreMode().beliBarang(nydusworm.item_Orange_Spike);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Visor){
				  new scoreMode().beliBarang(nydusworm.item_Green_Visor);
			  }
			  else if(tm.text == nydusworm.cheat_Pink_Helmet){
				  new scoreMode().beliBarang(nydusworm.item_Pink_Helmet);
			  }
			  else if(tm.text == nydusworm.cheat_Grey_Knight){
				  new scoreMode().beliBarang(nydusworm.item_Grey_Knight);
			  }
			  else if(tm.text == nydusworm.cheat_Silver_Cowboy){
				  new scoreMode().beliBarang(nydusworm.item_Silver_Cowboy);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Glasses4){
				  new scoreMode().beliBarang(nydusworm.item_Red_Glasses4);
			  }
			  else if(tm.text == nydusworm.cheat_Mummy){
				  new scoreMode().beliBarang(nydusworm.item_Mummy);
			  }
			  else if(tm.text == nydusworm.cheat_Yellow_Coin){
				  new scoreMode().beliBarang(nydusworm.item_Yellow_Coin);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Ninja){
				  new scoreMode().beliBarang(nydusworm.item_Green_Ninja);
			  }
			  else if(tm.text == nydusworm.cheat_Gold_Spike){
				  new scoreMode().beliBarang(nydusworm.item_Gold_Spike);
			  }
			  else if(tm.text == nydusworm.cheat_Grey_Helmet){
				  new scoreMode().beliBarang(nydusworm.item_Grey_Helmet);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Red_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Coin){
				  new scoreMode().beliBarang(nydusworm.item_Red_Coin);
			  }
			  else if(tm.text == nydusworm.cheat_Black_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Black_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Orange_Crown){
				  new scoreMode().beliBarang(nydusworm.item_Orange_Crown);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Mummy){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Mummy);
			  }
			  else if(tm.text == nydusworm.cheat_Gold_Crown){
				  new scoreMode().beliBarang(nydusworm.item_Gold_Crown);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Coin){
				  new scoreMode().beliBarang(nydusworm.item_Green_Coin);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Crown){
				  new scoreMode().beliBarang(nydusworm.item_Red_Crown);
			  }
			  else if(tm.text == nydusworm.cheat_White_Sleeping_Mask){
				  new scoreMode().beliBarang(nydusworm.item_White_Sleeping_Mask);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Helmet){
				  new scoreMode().beliBarang(nydusworm.item_Red_Helmet);
			  }
			  else if(tm.text == nydusworm.cheat_Orange_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Orange_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Mummy2){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Mummy2);
			  }
			  else if(tm.text == nydusworm.cheat_Purple_Spike){
				  new scoreMode().beliBarang(nydusworm.item_Purple_Spike);
			  }
			  else if(tm.text == nydusworm.cheat_Red_Visor){
				  new scoreMode().beliBarang(nydusworm.item_Red_Visor);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Helmet){
				  new scoreMode().beliBarang(nydusworm.item_Green_Helmet);
			  }
			  else if(tm.text == nydusworm.cheat_Yellow_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Yellow_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Helmet){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Helmet);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Crown){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Crown);
			  }
			  else if(tm.text == nydusworm.cheat_Green_Cowboy){
				  new scoreMode().beliBarang(nydusworm.item_Green_Cowboy);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Glasses){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Glasses);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Sleep_Mask){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Sleep_Mask);
			  }
			  else if(tm.text == nydusworm.cheat_Blue_Spike){
				  new scoreMode().beliBarang(nydusworm.item_Blue_Spike);
			  }
			  // Cleared whether or not a code matched, so one keyboard session redeems at most one
			  // item.
			  showKeyboard = false;
			}
		}
		}catch(Exception e){
			// Any exception from the keyboard or from beliBarang is logged, and Update keeps
			// running on later frames.
			Debug.Log(e);
		}
		}
	}
	
	void OnMouseDown(){
		if(nydusworm.scrTele){
			tele();
		}
	}
	
	/// <summary>
	/// Only buttons typed tpBackScene or tpExitEscape respond, so a scene should hold at most one
	/// of each, or Escape fires several of them.
	/// </summary>
	void teleEscape(){
		if(nydusworm.scrTele){
			if(type == nydusworm.tpBackScene){
				if(Input.GetKeyDown(KeyCode.Escape)) {
					Application.LoadLevel(nextScene);
				}
			}
			if(type == nydusworm.tpExitEscape){
				if(Input.GetKeyDown(KeyCode.Escape)) {
					Application.Quit();
				}
			}
		}
	}
	
	public void telePubdate(){
	}
	
	/// <summary>
	/// Click dispatcher: the cheat-sample and pause checks run first and independently, then
	/// exactly one branch of the if/else chain on type runs.
	/// </summary>
	public void tele(){
		if(nydusworm.scrSampleCheat){
			if(type == nydusworm.tpCheatSample){
				new scoreMode().beliBarang(nydusworm.strTemplarEquip);
			}
		}
		
		if(nydusworm.scrGamePause){
			if(type == nydusworm.tpGamePause){
				// Pressing again reverses the pause; a timeScale of 0 stops Time.deltaTime-driven
				// motion, and nydusworm.gamerun tells other scripts whether play is running.
				pauseTheGame = !pauseTheGame;
				if(pauseTheGame){
					nydusworm.gamerun = false;
					Time.timeScale = 0.0f;
				}
				else{
					nydusworm.gamerun = true;
					Time.timeScale = 1.0f;
				}
			}
		}
		
		
		if(nydusworm.scrButtonCSynch){
			Debug.Log("PUSH " + type);
		}
		
		// Open and close only flip objectScreen's active state and do nothing when it is null.
		if(type == nydusworm.tpOpen){
			if(objectScreen != null)
				objectScreen.active = true;
		}
		else if(type == nydusworm.tpClose){
			if(objectScreen != null)
				objectScreen.active = false;
		}
		else if(type == nydusworm.tpOpenScene){
			Application.LoadLevel(nextScene);
		}
		else if(type == nydusworm.tpOpenURL){
			// nextScene holds either a scene name or a URL, depending on type.
			Application.OpenURL(nextScene);
		}
		else if(type == nydusworm.tpOpenKeyboard){
			if(nydusworm.scrMatiNyalainKeyboard){
				// Opens with empty text; Update reads the result once keyboard.done turns true.
				keyboard = TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.Default);
				showKeyboard = true;
			}
		}
		else if(type == nydusworm.tpBuy){
			// When scrBuyEquipment is set the purchase is stored first, then teleBuy swaps this
			// button for the equip screen in objectScreen.
			if(nydusworm.scrBuySomething){
					if(nydusworm.scrBuyEquipment){
						saveBuy();
					}
					teleBuy();
			}
		}
		else if(type == nydusworm.tpEquip){
			// The unequip call is the only statement governed by this braceless if; the
			// toggleEquip check below runs whether or not scrButtonCSynchError is set.
			if(nydusworm.scrButtonCSynchError)
				unequip();
				if(nydusworm.scrPlayerEquipment)
					toggleEquip();
		}
	}
	
	/// <summary>
	/// Destroys the first displayed item whose eId name equals equipSummoner's, then clears every
	/// slot in the saved settings that held that item.
	/// </summary>
	void unequip(){
			// Returns the parent's own Transform along with the active children beneath it, so the
			// parent is checked too.
			children = equipSummonerParent.GetComponentsInChildren<Transform>();
			if(nydusworm.scrButtonCSynchError)
			Debug.Log("haha x " + children.Length);
			
			// Stays empty if no child matches, and the scan below then rewrites only slots that
			// are already empty, so nothing visible changes.
			string removed = string.Empty;
			for (int a = 0; a < children.Length; a++){
				if(children[a].active)
				if(children[a].GetComponent<eId>() != null)
				if(children[a].GetComponent<eId>().name == equipSummoner.GetComponent<eId>().name){
					children[a].GetComponent<eId>().selfDestroy();
					removed = children[a].GetComponent<eId>().name;
					break;
				}
			}
			
			// Reloaded from PlayerPrefs so that the slot edits start from the last saved state
			// rather than from any earlier dict.
			dict = JsonReader.Deserialize(PlayerPrefs.GetString(nydusworm.strPlayerSetting)) as Dictionary<string, object>;
			if(nydusworm.scrJsonModeBannedUpdate){
				nydusworm.initDestroyer(dict.Count);
			}
			target = dict.GetEnumerator();
			// The loop only records changes through updateDestroyer; commitDestroyer applies them
			// after the scan, because writing a Dictionary while its enumerator is in use makes
			// MoveNext throw.
			for (int i = 0; i < dict.Count; i++)
			{
				 target.MoveNext();
				if(nydusworm.scrJsonModeBannedUpdate){
				if(removed == target.Current.Value as string){
						nydusworm.updateDestroyer(target.Current.Key,string.Empty);
				}
				}
			}
			if(nydusworm.scrJsonModeBannedUpdate){
				dict = nydusworm.commitDestroyer(dict);
			}
			// The serialized dictionary replaces the whole saved settings string.
			json = JsonWriter.Serialize(dict);
			
			PlayerPrefs.SetString(nydusworm.strPlayerSetting,json);
			PlayerPrefs.Save();
	}
	
	void OnGUI(){
	}
	
	/// <summary>
	/// Marks this button's item as sold in the purchase record under nydusworm.strBuyItem by
	/// setting its entry to tpSold written as text; any other entries are left as they are.
	/// </summary>
	void saveBuy(){
		if(nydusworm.scrBuyEquipment){
		dict = JsonReader.Deserialize(PlayerPrefs.GetString(nydusworm.strBuyItem)) as Dictionary<string, object>;
		if(nydusworm.scrJsonModeBannedUpdate){
			nydusworm.initDestroyer(dict.Count);
		}
		target = dict.GetEnumerator();
		for (int i = 0; i < dict.Count; i++)
        {
             target.MoveNext();
		 	// Only entries whose key equals the item's eId name are touched; if the item has no
		 	// entry, nothing is marked and the same data is written back.
		 	if(equipSummoner.GetComponent<eId>().name == target.Current.Key){
				if(nydusworm.scrJsonModeBannedUpdate)
				nydusworm.updateDestroyer(target.Current.Key,nydusworm.tpSold.ToString());
			 }
        }
		
		if(nydusworm.scrJsonModeBannedUpdate){
			dict = nydusworm.commitDestroyer(dict);
		}
		json = JsonWriter.Serialize(dict);
		
		PlayerPrefs.SetString(nydusworm.strBuyItem,json);
		PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Hands this button's item and display parent to the teleport on objectScreen before calling
	/// its initEquip, which needs both, then shows that screen and hides this button.
	/// </summary>
	public void teleBuy(){
		if(nydusworm.scrBuySomething){
			objectScreen.GetComponent<teleport>().equipSummonerParent = equipSummonerParent;
			objectScreen.GetComponent<teleport>().equipSummoner = equipSummoner;
			objectScreen.GetComponent<teleport>().initEquip();
			objectScreen.active = true;
			gameObject.active = false;
		}
	}

	/// <summary>
	/// Same steps as teleBuy, public as a separate entry point.
	/// </summary>
	public void teleBuyMKII(){
		if(nydusworm.scrBuySomething){
			objectScreen.GetComponent<teleport>().equipSummonerParent = equipSummonerParent;
			objectScreen.GetComponent<teleport>().equipSummoner = equipSummoner;
			objectScreen.GetComponent<teleport>().initEquip();
			objectScreen.active = true;
			gameObject.active = false;
		}
	}

	/// <summary>
	/// The first assignment fixes ehue at 1 and the branch flips it to 0, so this always shows
	/// objectSprite[0] and leaves ehue at 0.
	/// </summary>
	public void reset(){
		ehue = 1;
		if(ehue==0){
			ehue = 1;
		}
		else if(ehue == 1){
			ehue = 0;
		}
		
		gameObject.GetComponent<SpriteRenderer>().sprite = objectSprite[ehue];
	}

	/// <summary>
	/// Traced the same way, ehue goes 0 → 1, so this always shows objectSprite[1] and leaves ehue
	/// at 1.
	/// </summary>
	public void aktifkan(){
		ehue = 0;
		if(ehue==0){
			ehue = 1;
		}
		else if(ehue == 1){
			ehue = 0;
		}
		
		gameObject.GetComponent<SpriteRenderer>().sprite = objectSprite[ehue];
	}


	/// <summary>
	/// One equip click: the current state drives showObject, then the state flips and the sprite
	/// follows it.
	/// </summary>
	public void toggleEquip(){
	
		if(nydusworm.scrButtonCSynch)
		Debug.Log("dosh " + ehue);
		
		// Called before the flip; for example ehue 0 → showObject(0) equips, then ehue becomes 1
		// and objectSprite[1] is shown.
		if(nydusworm.scrEquipDestroyer){
			showObject(ehue);
		}

		if(ehue==0){
			ehue = 1;
		}
		else if(ehue == 1){
			ehue = 0;
		}
		
		gameObject.GetComponent<SpriteRenderer>().sprite = objectSprite[ehue];
	}
	
	/// <summary>
	/// JsonFx version of the slot update: for each slot named in the item's eId.statusPlayer, it
	/// writes or clears that slot in the settings dictionary, optionally removes the displaced
	/// item, rebuilds the display, repaints icons and saves.
	/// </summary>
	void loadsOfMKII(int leHue){
		if(nydusworm.scrButtonCSynch)
		Debug.Log("LOADS ");
		
		bool equip = false;
		
		// 0 means equip and 1 means unequip; any other value also unequips.
		if(leHue == 0){
			equip = true;
		}
		else if(leHue == 1){
			equip = false;
		}
		
		valueEdit = string.Empty;
		valueFill = string.Empty;
		
		dict = JsonReader.Deserialize(PlayerPrefs.GetString(nydusworm.strPlayerSetting)) as Dictionary<string, object>;
		target = dict.GetEnumerator();
		
		// Without an item that carries an eId there is nothing to match, and the settings are
		// neither changed nor saved.
		if(equipSummoner != null && equipSummoner.GetComponent<eId>() != null){
			for (i = 0; i < equipSummoner.GetComponent<eId>().statusPlayer.Length; i++)
			{
				// A fresh enumerator and a fresh initDestroyer batch for each slot, committed at
				// the end of that slot's pass, so every slot scan sees the result of the previous
				// one.
				target = dict.GetEnumerator();
				if(nydusworm.scrJsonModeBannedUpdate){
					nydusworm.initDestroyer(dict.Count);
				}
				for (k = 0; k < dict.Count; k++)
				{
					 target.MoveNext();
					// A slot matches when its key equals the slot name; slot names missing from
					// the settings are skipped and never added.
					if(equipSummoner.GetComponent<eId>().statusPlayer[i] == target.Current.Key){
						if(nydusworm.scrPlayerEquipmentInventorySystem){
							valueEdit = target.Current.Value as string;
						}
						// Equip overwrites the slot whatever it held; unequip clears it only if it
						// holds this item, so unequipping never removes another item.
						if(equip){
							if(nydusworm.scrJsonModeBannedUpdate){
								nydusworm.updateDestroyer(target.Current.Key,equipSummoner.GetComponent<eId>().name);
							}
							if(nydusworm.scrPlayerEquipmentInventorySystem){
								valueFill = equipSummoner.GetComponent<eId>().name;
							}
						}
						else{
							if(target.Current.Value as string == equipSummoner.GetComponent<eId>().name){
								if(nydusworm.scrJsonModeBannedUpdate){
								nydusworm.updateDestroyer(target.Current.Key,string.Empty);
								}
							}
						}
					}
				}
				if(nydusworm.scrJsonModeBannedUpdate){
					dict = nydusworm.commitDestroyer(dict);
				}
			}
			// Example: slot head held A and B is equipped, so valueEdit is A and valueFill is B,
			// and every other slot still holding A is then cleared; valueEdit keeps only the last
			// matched slot's old value.
			if(nydusworm.scrPlayerEquipmentInventorySystem){
			if(valueEdit != string.Empty && valueFill != string.Empty){
			if(valueFill != valueEdit){
				target = dict.GetEnumerator();
				if(nydusworm.scrJsonModeBannedUpdate){
					nydusworm.initDestroyer(dict.Count);
				}
				for (k = 0; k < dict.Count; k++)
				{
					 target.MoveNext();
					if(target.Current.Value as string == valueEdit){
						if(nydusworm.scrJsonModeBannedUpdate){
						nydusworm.updateDestroyer(target.Current.Key,string.Empty);
						}
					}
				}
				if(nydusworm.scrJsonModeBannedUpdate){
					dict = nydusworm.commitDestroyer(dict);
				}
			}
			}
			}
			
			// With the generator on, the displayed item objects are rebuilt from the updated slots
			// rather than only from the item clicked.
			if(nydusworm.scrPlayerGenerator){
				if(nydusworm.scrJsonMode){
					if(nydusworm.scrButtonCSynch)
					Debug.Log("gamma");
					playerGeneratorMKII(dict);
				}
				else{
					playerGenerator(jcs);
				}
				}

			// Icons are repainted only on equip, because equipping can clear other items' slots
			// and their buttons must then show unequipped.
			if(nydusworm.scrPlayerUpdateIcon){
				if(equip){
				if(nydusworm.scrJsonMode){
					playerUpdateIconMKII(dict);
				}
				else{
					playerUpdateIcon(jcs);
				}
				}
			}
			// Saved once at the end, after all commits, so PlayerPrefs holds either the old or the
			// fully updated settings.
			json = JsonWriter.Serialize(dict);
			PlayerPrefs.SetString(nydusworm.strPlayerSetting,json);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// System.Net.Json version of loadsOfMKII: it edits the JsonStringValue entries of the parsed
	/// collection in place, which needs no batched commit because no entry is added or removed.
	/// </summary>
	void loadsOf(int leHue){
		bool equip = false;
		
		if(leHue == 0){
			equip = true;
		}
		else if(leHue == 1){
			equip = false;
		}
		
		valueEdit = string.Empty;
		valueFill = string.Empty;
		
		// In touch mode this only builds reader and writer settings; it does not read or write the
		// saved settings.
		if(nydusworm.scrTouchMode){
			JsonWriterSettings settings = new JsonWriterSettings();
			JsonReaderSettings readerSettings = new JsonReaderSettings();
			readerSettings.TypeHintName = "__type";
			JsonReader reader = new JsonReader("output.", readerSettings);
			settings.PrettyPrint = false;
		}
		else{
			// The stored string must parse to a JSON object, which is then used as a collection of
			// named entries.
			parser = new JsonTextParser();
			obj = parser.Parse(PlayerPrefs.GetString(nydusworm.strPlayerSetting)) as JsonObject;
			jcs = obj as JsonObjectCollection;
			if(equipSummoner != null && equipSummoner.GetComponent<eId>() != null){
				for (i = 0; i < equipSummoner.GetComponent<eId>().statusPlayer.Length; i++)
				{
					for (k = 0; k < jcs.Count; k++)
					{
						// Every entry is compared by name with each slot name, so slot names
						// missing from the settings are skipped and never added.
						if(equipSummoner.GetComponent<eId>().statusPlayer[i] == jcs[k].Name){
							jsv = jcs[k] as JsonStringValue;
							if(nydusworm.scrPlayerEquipmentInventorySystem){
								valueEdit = jsv.Value;
							}
							if(equip){
								// Assigning Value changes the entry inside jcs itself, so
								// jcs.ToString below already includes the edit.
								jsv.Value = equipSummoner.GetComponent<eId>().name;
								if(nydusworm.scrPlayerEquipmentInventorySystem){
									valueFill = equipSummoner.GetComponent<eId>().name;
								}
							}
							else{
								if(jsv.Value == equipSummoner.GetComponent<eId>().name){
									jsv.Value = string.Empty;
								}
							}
						}
					}
				}
				// Same displaced-item rule as loadsOfMKII: when the slot's old item differs from
				// the new one, every entry still holding the old item is emptied.
				if(nydusworm.scrPlayerEquipmentInventorySystem){
				if(valueEdit != string.Empty && valueFill != string.Empty){
				if(valueFill != valueEdit){
					for (k = 0; k < jcs.Count; k++)
					{
						jsv = jcs[k] as JsonStringValue;
						if(jsv.Value == valueEdit){
							jsv.Value = string.Empty;
						}
					}
					
				}
				}
				}
				
				if(nydusworm.scrPlayerGenerator){
					if(nydusworm.scrJsonMode){
					if(nydusworm.scrButtonCSynch)
					Debug.Log("alpha");
						playerGeneratorMKII(dict);
					}
					else{
						playerGenerator(jcs);
					}
				}
	
				if(nydusworm.scrPlayerUpdateIcon){
					if(equip){
						if(nydusworm.scrJsonMode){
							playerUpdateIconMKII(dict);
						}
						else{
							playerUpdateIcon(jcs);
						}
					}
				}
				// The edited collection is written back as its own JSON text.
				PlayerPrefs.SetString(nydusworm.strPlayerSetting,jcs.ToString());
				PlayerPrefs.Save();
			}
		}
}
	
	/// <summary>
	/// For every active equipment button, shows sprite 0 with ehue 0 unless that button's item
	/// appears as a value in some slot, in which case the button's previous ehue and sprite come
	/// back.
	/// </summary>
	void playerUpdateIconMKII(Dictionary<string, object> dict){
	if(nydusworm.scrPlayerUpdateIcon){
		for (int i = 0; i < nydusworm.ButtonEquipment.Length; i++){
			if(nydusworm.ButtonEquipment[i].active){
				summoner = nydusworm.ButtonEquipment[i].GetComponent<teleport>().equipSummoner;
				// Saved first because it is reset to 0 before the scan and restored only when the
				// item is found.
				int savedHue = nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue;
				nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue = 0;
				nydusworm.ButtonEquipment[i].GetComponent<SpriteRenderer>().sprite = objectSprite[nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue];
					target = dict.GetEnumerator();
					for (int j = 0; j < dict.Count; j++)
					{
						target.MoveNext();
						// The match is on slot values, not keys, so an item counts as equipped
						// whichever slot holds it.
						if(summoner.GetComponent<eId>().name == target.Current.Value as string){
							nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue = savedHue;
							nydusworm.ButtonEquipment[i].GetComponent<SpriteRenderer>().sprite = objectSprite[nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue];
							break;
						}
					}
			}
		}
	}
	}
	
	/// <summary>
	/// Same repaint as playerUpdateIconMKII, but the equipped items are read from the
	/// JsonStringValue entries of jcs.
	/// </summary>
	void playerUpdateIcon(JsonObjectCollection jcs){
	if(nydusworm.scrPlayerUpdateIcon){
		for (int i = 0; i < nydusworm.ButtonEquipment.Length; i++){
			if(nydusworm.ButtonEquipment[i].active){
				summoner = nydusworm.ButtonEquipment[i].GetComponent<teleport>().equipSummoner;
				int savedHue = nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue;
				nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue = 0;
				nydusworm.ButtonEquipment[i].GetComponent<SpriteRenderer>().sprite = objectSprite[nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue];
					for (int j = 0; j < jcs.Count; j++)
					{
						jsv = jcs[j] as JsonStringValue;
						if(summoner.GetComponent<eId>().name == jsv.Value){
							nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue = savedHue;
							nydusworm.ButtonEquipment[i].GetComponent<SpriteRenderer>().sprite = objectSprite[nydusworm.ButtonEquipment[i].GetComponent<teleport>().ehue];
							break;
						}
					}
			}
		}
	}
	}

	/// <summary>
	/// Rebuilds the display under equipSummonerParent in two passes: first it destroys each object
	/// carrying an eId whose name is held by no slot, then, for each non-empty slot, it creates
	/// this button's item from nydusworm.Equipment unless an object named like equipScreenSummon is
	/// already there.
	/// </summary>
	void playerGeneratorMKII(Dictionary<string, object> dict){
		// Asking for Component returns every component of every object, so one object can be
		// checked several times.
		children = equipSummonerParent.GetComponentsInChildren<Component>();
			for (int i = 0; i < children.Length; i++)
			{
				if(children[i].GetComponent<eId>() != null){
					bool destroy = true;
					target = dict.GetEnumerator();
						for (int j = 0; j < dict.Count; j++)
					{
						target.MoveNext();
						if(children[i].GetComponent<eId>().name == target.Current.Value as string){
							destroy = false;
							break;
						}
					}
					// Unity's Destroy takes effect after the current frame, so objects removed
					// here can still show up in the scans of the second pass.
					if(destroy){
					if(nydusworm.scrButtonCSynch)
						Debug.Log("a");
						Destroy(children[i].gameObject);
					}
				}
			}

		// Slots holding the empty string are skipped; every other slot value starts a presence
		// check.
		target = dict.GetEnumerator();
			for (int i = 0; i < dict.Count; i++)
			{
				target.MoveNext();
				if(target.Current.Value as string == string.Empty){
					continue;
				}
				
				children = equipSummonerParent.GetComponentsInChildren<Component>();
				// Stays true when equipScreenSummon is null or nothing below the parent shares its
				// eId name, which lets an instance be created.
				bool summon = true;
					for (int j = 0; j < children.Length; j++)
					{
						if(equipScreenSummon != null)
						if(children[j].GetComponent<eId>() != null){
						if(children[j].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							summon = false;
							break;
						}
						}
					}
					if(summon){
						if(nydusworm.scrPlayerGeneratorBug){
							Debug.Log("Caster ");
						}
						// The prefab is picked by equipSummoner's eId name, not by the slot value;
						// if nothing in nydusworm.Equipment matches, nothing is created.
						for (int j = 0; j < nydusworm.Equipment.Length; j++)
					{
						if(equipSummoner.GetComponent<eId>() != null)
							if(nydusworm.Equipment[j].GetComponent<eId>() != null)
							if(equipSummoner.GetComponent<eId>().name == nydusworm.Equipment[j].GetComponent<eId>().name){
							if(nydusworm.scrPlayerGeneratorBug){
								Debug.Log("Go Caster");
							}
								equipScreenSummon = Instantiate(nydusworm.Equipment[j]) as GameObject;
								equipScreenSummon.transform.parent = equipSummonerParent.transform;
								break;
							}
					}
					}
			}
	}
	
	/// <summary>
	/// Same two passes as playerGeneratorMKII, with slot values taken from the JsonStringValue
	/// entries of jcs.
	/// </summary>
	void playerGenerator(JsonObjectCollection jcs){
		children = equipSummonerParent.GetComponentsInChildren<Component>();
			for (int i = 0; i < children.Length; i++)
			{
				if(children[i].GetComponent<eId>() != null){
					bool destroy = true;
						for (int j = 0; j < jcs.Count; j++)
					{
						jsv = jcs[j] as JsonStringValue;
						if(children[i].GetComponent<eId>().name == jsv.Value){
							destroy = false;
							break;
						}
					}
					if(destroy){
					if(nydusworm.scrButtonCSynch)
						Debug.Log("b");
						Destroy(children[i].gameObject);
					}
				}
			}

		// Entries whose value is the empty string mean an empty slot and create nothing.
		for (int i = 0; i < jcs.Count; i++)
			{
				jsv = jcs[i] as JsonStringValue;
				if(jsv.Value == string.Empty){
					continue;
				}
				
				children = equipSummonerParent.GetComponentsInChildren<Component>();
				bool summon = true;
					for (int j = 0; j < children.Length; j++)
					{
						if(equipScreenSummon != null)
						if(children[j].GetComponent<eId>() != null){
						if(children[j].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							summon = false;
							break;
						}
						}
					}
					if(summon){
						for (int j = 0; j < nydusworm.Equipment.Length; j++)
					{
						if(equipSummoner.GetComponent<eId>() != null)
							if(nydusworm.Equipment[j].GetComponent<eId>() != null)
							if(equipSummoner.GetComponent<eId>().name == nydusworm.Equipment[j].GetComponent<eId>().name){
							if(nydusworm.scrPlayerGeneratorBug){
								Debug.Log("Go f");
							}
								equipScreenSummon = Instantiate(nydusworm.Equipment[j]) as GameObject;
								equipScreenSummon.transform.parent = equipSummonerParent.transform;
								break;
							}
					}
					}
			}
	}
	
	/// <summary>
	/// Only equip buttons react: the item's display is brought into line for state 0 when the
	/// destroyer flag is set, then the sprite for the current ehue is drawn.
	/// </summary>
	public void initEquip(){
		if(type == nydusworm.tpEquip){
			if(nydusworm.scrEquipDestroyer){
				showObject(0);
			}
			// Uses ehue as it stands, so it must be 0 or 1 to index objectSprite.
			gameObject.GetComponent<SpriteRenderer>().sprite = objectSprite[ehue];
		}
	}
	
	/// <summary>
	/// Equips (leHue 0) or unequips (leHue 1) this button's item: it checks whether
	/// equipScreenSummon is already present under equipSummonerParent, updates the saved slots
	/// through loadsOf or loadsOfMKII, and creates or destroys the displayed instance directly when
	/// the generator is off.
	/// </summary>
	void showObject(int leHue){
		if(nydusworm.scrButtonCSynch){
		Debug.Log("leHue " + leHue);
		}
		
		children = equipSummonerParent.GetComponentsInChildren<Component>();
		
		// When equipping, the slots are written only if the item is not shown yet, which keeps a
		// repeated state-0 call from equipping it twice.
		if(leHue == 0){
			if(nydusworm.scrTouchMode){
			bool notShown = true;
			if(nydusworm.scrTouchMode){
				for (int i = 0; i < children.Length; i++)
				{
					if(equipScreenSummon != null)
					if(children[i].GetComponent<eId>() != null){
						if(equipSummoner.GetComponent<eId>() != null)
						if(children[i].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							notShown = false;
						}
					}
				}
			}
			else{
				for (int i = 0; i < children.Length; i++)
				{
					if(equipScreenSummon != null)
					if(children[i].GetComponent<eId>() != null){
						if(equipSummoner.GetComponent<eId>() != null)
						if(children[i].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							notShown = false;
						}
					}
				}
			}
				if(nydusworm.scrButtonCSynch)
					Debug.Log("loads " + notShown);
				// In touch mode no instance is created here; the object appears only if the
				// generator run inside loadsOf creates it.
				if(notShown) {
					if (nydusworm.scrPlayerEquipment){
						if(nydusworm.scrJsonMode){
							loadsOfMKII(leHue);
						}
						else{
							loadsOf(leHue);
						}
					}
				}
			}
			else{
			bool notShown = true;
			if(nydusworm.scrTouchMode){
				for (int i = 0; i < children.Length; i++)
				{
					if(equipScreenSummon != null)
					if(children[i].GetComponent<eId>() != null){
						if(equipSummoner.GetComponent<eId>() != null)
						if(children[i].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							notShown = false;
						}
					}
				}
			}
			else{
				for (int i = 0; i < children.Length; i++)
				{
					if(equipScreenSummon != null)
					if(children[i].GetComponent<eId>() != null){
						if(equipSummoner.GetComponent<eId>() != null)
						if(children[i].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							notShown = false;
						}
					}
				}
			}
				if(notShown){
					if(nydusworm.scrPlayerEquipment){
						if(nydusworm.scrJsonMode){
							loadsOfMKII(leHue);
						}
						else{
							loadsOf(leHue);
						}
					}
					// When the generator is off nothing else creates the item object, so it is
					// created here under the parent from equipSummoner.
					if(!nydusworm.scrPlayerGenerator){
				if(nydusworm.scrTouchMode){
					if(nydusworm.scrPlayerGeneratorBug){
						Debug.Log("Go s");
					}
					equipScreenSummon = Instantiate(equipSummoner) as GameObject;
					equipScreenSummon.transform.parent = equipSummonerParent.transform;
				}
				else{
					equipScreenSummon = Instantiate(equipSummoner) as GameObject;
					equipScreenSummon.transform.parent = equipSummonerParent.transform;
				}
					}
				}
			}
		}
		else if(leHue == 1){
			// Unequipping happens only if the current instance is found under the parent; after
			// the first match the scan stops, so loadsOf runs at most once.
			if(nydusworm.scrTouchMode){
				for (int i = 0; i < children.Length; i++)
				{
					if(equipScreenSummon != null)
					if(children[i].GetComponent<eId>() != null){
						if(equipSummoner.GetComponent<eId>() != null)
						if(children[i].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							if(nydusworm.scrPlayerEquipment){
								if(nydusworm.scrJsonMode){
									loadsOfMKII(leHue);
								}
								else{
									loadsOf(leHue);
								}
							}
							// With the generator on, loadsOf's rebuild has already removed objects
							// for cleared slots, so the instance is destroyed directly only when
							// the generator is off.
							if(!nydusworm.scrPlayerGenerator){
							if(nydusworm.scrButtonCSynch)
							Debug.Log("c");
									Destroy(equipScreenSummon);
							}
							break;
						}
					}
				}
			}
			else{
				for (int i = 0; i < children.Length; i++)
				{
					if(equipScreenSummon != null)
					if(children[i].GetComponent<eId>() != null){
						if(equipSummoner.GetComponent<eId>() != null)
						if(children[i].GetComponent<eId>().name == equipScreenSummon.GetComponent<eId>().name){
							if(nydusworm.scrPlayerEquipment){
								if(nydusworm.scrJsonMode){
									loadsOfMKII(leHue);
								}
								else{
									loadsOf(leHue);
								}
							}
							if(!nydusworm.scrPlayerGenerator){
							if(nydusworm.scrButtonCSynch)
							Debug.Log("z");
									Destroy(equipScreenSummon);
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each of dict.Count rounds, stores the value nydusworm.valueD[0] under the key
	/// nydusworm.keyD[0] when both are non-null; the count is read again each round, so adding a
	/// new key raises it by one, and an empty dictionary is left unchanged.
	/// </summary>
	private void CommitD(Dictionary<string, object> dict){
		for (int i = 0; i < dict.Count; i++)
        {
			string key = nydusworm.keyD[0];
			string value = nydusworm.valueD[0];
			if(key != null)
			if(value != null)
			dict[key] = value; 
        }
	}
	
}
