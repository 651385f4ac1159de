/*
 * Restores the player's equipment on scene start from two PlayerPrefs JSON strings. One maps each
 * buyable item's eId name to its sold state; the other maps the head, body, effect and accessories
 * slots to the name of the equipped item. Start runs initEquipment before loadBoughtItems, because
 * the first fills nydusworm.Equipment and the objects field from the teleport buttons under
 * TombolParent and seeds a default slot setting, and the second reads both. Bought items are
 * replayed through each button's teleBuy, the slot setting is put back, the character is rebuilt
 * with nydusworm.summonEquipment and the matching buttons are switched on.
 */
using UnityEngine;
using System.Net.Json;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;
public class initPlayer : MonoBehaviour {
	public byte type;
	public GameObject TombolParent;
	public GameObject character;
	Component[] children ;
	/// <summary>
	/// Scratch array reused by every scan of TombolParent; it holds only the result of the latest
	/// scan.
	/// </summary>
	teleport[] ts;
	/// <summary>
	/// When scrPlayerUpdateIcon is set, this ends up holding the objectScreen buttons, overwriting
	/// the equipment array that getEquip stored first; loadBoughtItems expects each entry to carry
	/// a teleport component.
	/// </summary>
	GameObject[] objects;
	Dictionary<string, object> dict;
	string json;
	/// <summary>
	/// A mutable field, so MoveNext advances the stored struct enumerator in place; each loop
	/// reassigns it from the current dict and then steps dict.Count times.
	/// </summary>
	Dictionary<string, object>.Enumerator target;
	// Use this for initialization
	void Start () {
		// Only the tpDefault instance does the load, and the order matters because loadBoughtItems
		// reads nydusworm.Equipment and objects.
		if (type == nydusworm.tpDefault) {
			initEquipment ();
			loadBoughtItems ();
		}
	}
	void Update(){
		
	}

	public void loadBoughtItems(){
		if (nydusworm.scrBuyEquipment) {//jikalau scrbuyequipment (isinya bolean ya) 
			if (!PlayerPrefs.HasKey (nydusworm.strBuyItem)) {//jikalau strbuyitem belum tersimpan
				// On the first run each equipment with an eId gets an entry keyed by its name, and
				// an empty value means not bought. Dictionary.Add throws if two items share a
				// name, and nydusworm.Equipment must already be filled by getEquip.
				dict = new Dictionary<string, object> ();
				for (int i = 0; i < nydusworm.Equipment.Length; i++) {
					if (nydusworm.Equipment [i].GetComponent<eId> () != null) {
						dict.Add (nydusworm.Equipment [i].GetComponent<eId> ().name, string.Empty);
					}
				}
				json = JsonWriter.Serialize (dict);
				PlayerPrefs.SetString (nydusworm.strBuyItem, json);
				PlayerPrefs.Save ();
			}


			string savedSetting = string.Empty;

			// Snapshot of the slot setting taken before any teleBuy call, so it can be written
			// back after the replay below.
			if (nydusworm.scrButtonCSynch) {
				dict = JsonReader.Deserialize (PlayerPrefs.GetString (nydusworm.strPlayerSetting)) as Dictionary<string, object>;
				json = JsonWriter.Serialize (dict);
				savedSetting = json;
				Debug.Log ("strPlayerSetting " + json );
			}


			if (nydusworm.scrBuyEquipment) {
				dict = JsonReader.Deserialize (PlayerPrefs.GetString (nydusworm.strBuyItem)) as Dictionary<string, object>;

				ts = TombolParent.GetComponentsInChildren <teleport> ();
				target = dict.GetEnumerator ();
				if (nydusworm.scrBuyEquipment) {
					json = JsonWriter.Serialize (dict);
					Debug.Log ("leon0 " + json);
				}

				// Replays purchases: an entry whose value equals the text form of tpSold triggers
				// teleBuy on each button whose equipSummoner's eId name is that entry's key.
				// Entries that were never bought hold an empty string and are skipped.
				for (int j = 0; j < dict.Count; j++) {
					target.MoveNext ();
					if (target.Current.Value as string == nydusworm.tpSold.ToString ()) {
						if (target.Current.Value as string != string.Empty) {
							for (int i = 0; i < ts.Length; i++) {
								if (ts [i].gameObject.GetComponent<teleport> () != null && ts [i].gameObject.GetComponent<teleport> ().equipSummoner != null) {
									if (ts [i].gameObject.GetComponent<teleport> ().equipSummoner.GetComponent<eId> ().name == target.Current.Key) {
										ts [i].gameObject.GetComponent<teleport> ().teleBuy ();
									}
								}


							}
						}
					}
				}
				if (nydusworm.scrButtonCSynch) {
					// Overwrites whatever the replay wrote to the slot setting with the earlier
					// snapshot.
					PlayerPrefs.SetString (nydusworm.strPlayerSetting, savedSetting);
					PlayerPrefs.Save ();
					dict = JsonReader.Deserialize (PlayerPrefs.GetString (nydusworm.strPlayerSetting)) as Dictionary<string, object>;
					json = JsonWriter.Serialize (dict);
					Debug.Log ("strPlayerSettingAfter " + json);

					target = dict.GetEnumerator ();

					if (nydusworm.scrButtonCSynch) {

						// Resets each active button and destroys every eId object under character,
						// so the summon below starts from a bare character.
						for (int i = 0; i < objects.Length; i++) {
							if (objects [i].active) {
								objects [i].GetComponent<teleport> ().reset ();
							}
						}
						children = character.GetComponentsInChildren<Transform> ();
						for (int i = 0; i < children.Length; i++) {
							if (children [i].GetComponent<eId> () != null) {
								children [i].GetComponent<eId> ().selfDestroy ();
							}
						}
					}
					if (nydusworm.scrButtonCSynch) {
						// Restored a second time, after the reset and destroy calls, just before
						// the character is rebuilt from it.
						PlayerPrefs.SetString (nydusworm.strPlayerSetting, savedSetting);
						PlayerPrefs.Save ();
						dict = JsonReader.Deserialize (PlayerPrefs.GetString (nydusworm.strPlayerSetting)) as Dictionary<string, object>;
						json = JsonWriter.Serialize (dict);
						if (nydusworm.scrParentError) {
							Debug.Log ("strPlayerSettingAfter " + json);
							Debug.Log ("LXL " + character.GetComponentsInChildren<Transform> ().Length);
						}

						target = dict.GetEnumerator ();

							nydusworm.summonEquipment (dict, character, null);
						


						// Here keys are slot names and values are item names, the reverse of the
						// bought-items dictionary. For each filled slot, the first active button
						// whose item name matches is activated, and break stops the search there.
						target = dict.GetEnumerator ();
						for (int i = 0; i < dict.Count; i++) {
							target.MoveNext ();
							if (target.Current.Value as string != string.Empty) {//memilih pada item yg terpasang
								for (int j = 0; j < objects.Length; j++) {
									if(objects [j].active)
									{
										if (objects [j].GetComponent<teleport> ().equipSummoner.GetComponent<eId> ().name == target.Current.Value as string) {
											objects [j].GetComponent<teleport> ().aktifkan ();//mengaktifkan tombol dimana item dibeli
											break;
										}
									}
								}
							}
						}
					}
				}
				json = JsonWriter.Serialize (dict);
				if (nydusworm.scrButtonCSynch) {
					dict = JsonReader.Deserialize (PlayerPrefs.GetString (nydusworm.strPlayerSetting)) as Dictionary<string, object>;
					json = JsonWriter.Serialize (dict);
					target = dict.GetEnumerator ();
				}
			}


		}
    }
	void initEquipment(){
		// getEquip runs before getButtonActivator, and both assign objects, so with both flags on
		// it ends up holding the buttons.
		if (nydusworm.scrPlayerGenerator) {
			getEquip ();
		} 
		if (nydusworm.scrPlayerUpdateIcon) {
			getButtonActivator ();
		}
		
		if (nydusworm.scrPlayerEquipmentTester) {
			// Wipes every saved key, so the defaults below are written afresh and loadBoughtItems
			// rebuilds the bought list.
			PlayerPrefs.DeleteAll ();
		}
		if(nydusworm.scrTouchMode){
			// The default slot setting, with the four slots mapped to empty strings, is written
			// only when none exists. The touch-mode branch serializes through JsonFx and the other
			// through System.Net.Json; only one of them runs.
			if(!PlayerPrefs.HasKey(nydusworm.strPlayerSetting)){
				Dictionary<string, object> testdict = new Dictionary<string, object>();
				testdict.Add (nydusworm.strHead , string.Empty);
				testdict.Add(nydusworm.strBody , string.Empty);
				testdict.Add(nydusworm.strEffect , string.Empty);
				testdict.Add(nydusworm.strAccessories , string.Empty);

				PlayerPrefs.SetString(nydusworm.strPlayerSetting,JsonWriter.Serialize(testdict));
				PlayerPrefs.Save ();
			}
			
		}
		else if(nydusworm.scrPlayerEquipment){
			
			if(!PlayerPrefs.HasKey(nydusworm.strPlayerSetting)){
				JsonObjectCollection Jclass = new JsonObjectCollection();
				Jclass.Add (new JsonStringValue (nydusworm.strHead, string.Empty));
				Jclass.Add (new JsonStringValue (nydusworm.strBody, string.Empty));
				Jclass.Add (new JsonStringValue (nydusworm.strEffect, string.Empty));
				Jclass.Add (new JsonStringValue (nydusworm.strAccessories, string.Empty));
				
				PlayerPrefs.SetString(nydusworm.strPlayerSetting,Jclass.ToString());
				PlayerPrefs.Save ();
			}
			
		}
	}
	void getButtonActivator(){
		// A counting pass sizes the array and a second pass fills it, so the filters in
		// countObjectScreen and addButton must stay identical or the size and the fill disagree.
		objects = new GameObject[countObjectScreen ()];
		addButton (objects);
		nydusworm.ButtonEquipment = objects;
	}
	void getEquip(){
		// Same count-then-fill rule as getButtonActivator, paired with countEquip.
		objects = new GameObject[countEquip()];
		addEquip (objects);
		nydusworm.Equipment = objects;
	}
	void addEquip(GameObject[] equipment ){
		// index advances only on a match, so matches pack to the front in child order. Example:
		// buttons A (tpBuy with summoner), B (not tpBuy) and C (tpBuy with summoner) give
		// equipment[0] from A and equipment[1] from C.
		int index = 0;
		ts = TombolParent.GetComponentsInChildren <teleport> ();
		for (int i = 0; i < ts.Length; i++) {
			if (ts [i].gameObject.GetComponent<teleport> () != null && ts [i].gameObject.GetComponent<teleport> ().type == nydusworm.tpBuy && ts [i].gameObject.GetComponent<teleport> ().equipSummoner != null) {
				equipment [index] = ts [i].gameObject.GetComponent<teleport> ().equipSummoner;
				index++;
			}
		}
	}
	void addButton(GameObject[] buttons ){
		int index = 0;
		ts = TombolParent.GetComponentsInChildren <teleport> ();
		for (int i = 0; i < ts.Length; i++) {
			if (ts [i].gameObject.GetComponent<teleport> () != null && ts [i].gameObject.GetComponent<teleport> ().type == nydusworm.tpBuy && ts [i].gameObject.GetComponent<teleport> ().objectScreen != null) {
				buttons [index] = ts [i].gameObject.GetComponent<teleport> ().objectScreen;
				index++;
			}
		}
	}
	int countEquip(){
		int index = 0;
		ts = TombolParent.GetComponentsInChildren <teleport> ();
		for (int i = 0; i < ts.Length; i++) {
			if (ts [i].gameObject.GetComponent<teleport> () != null && ts [i].gameObject.GetComponent<teleport> ().type == nydusworm.tpBuy && ts [i].gameObject.GetComponent<teleport> ().equipSummoner != null) {
				index++;
			}
		}
		
		return index;
	}
	
	
	int countObjectScreen(){
		int index = 0;
		ts = TombolParent.GetComponentsInChildren <teleport> ();
		for (int i = 0; i < ts.Length; i++) {
			if (ts [i].gameObject.GetComponent<teleport> () != null && ts [i].gameObject.GetComponent<teleport> ().type == nydusworm.tpBuy && ts [i].gameObject.GetComponent<teleport> ().objectScreen != null) {
				index++;
			}
		}
		return index;
	}
	
	
	class bizzare {
		public int x;
		public int y = 2;
	};
	
	
	
}
