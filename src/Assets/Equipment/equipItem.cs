/*
 * Drives a toggle button that equips or removes one shop item on the player and keeps the saved
 * slot record in PlayerPrefs in step. A click flips valueMy, swaps the sprite, adds or destroys
 * the item's instance under playerObject, rewrites the slot JSON, then checks the player's
 * children against that JSON. The item prefab and its eId come from the scoreMode on
 * referensiTombol in restart, so restart must run before any click. valueMy true shows sprite 1
 * and means the item is not worn; false means worn.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using System;

public class equipItem : MonoBehaviour {
	public string[] note;
	public byte type;
	public GameObject referensiTombol;
	public Sprite[] objectSprite;
	public GameObject playerObject;
	private GameObject barangDagangan;
	private Component[] children;
	private Component[] buttons;
	/// <summary>
	/// Identity of the controlled item: its name is the value written into slots, and its
	/// statusPlayer lists the slot keys it occupies.
	/// </summary>
	private eId barangDaganganId;
	private int mySprite;
	[HideInInspector]
	public bool valueMy;
	[HideInInspector]
	public GameObject equipSummon;
	private GameObject worn;
	//json
	private Dictionary<string, object> dict;
	private Dictionary<string, object>.Enumerator target;
	private string json;
	private string entry;
	//audittombol
	private GameObject parentOfGame;
	private bool opendeal;
	void Start () {
		if(nydusworm.scrEquipItem){
			restart();
		}
	}
	public void restart(){
		if(nydusworm.scrEquipItem && type == nydusworm.tpEquipItem){
			if(nydusworm.scrEquipItemAuditTombol){
				// Filled only under the audit flag; auditEquip searches this parent for sibling
				// buttons.
				parentOfGame = this.gameObject.transform.parent.gameObject;
				if(nydusworm.scrEquipItemAuditTombol){
					Debug.Log("parentOfGame "+parentOfGame.name);
				}
			}
			setvalueItem(valueMy);
			// The prefab to spawn and its identity both come from the shop button this equip
			// button belongs to.
			barangDagangan = referensiTombol.GetComponent<scoreMode>().barangYangDijual;
			barangDaganganId = referensiTombol.GetComponent<scoreMode>().getBarangYangDijualeID();
			if(nydusworm.scrEquipItem){
			}
		}
	}
	void Update () {
		
	}
	public void setvalueItem(bool valueMyX){
		if(nydusworm.scrEquipItem){
			valueMy = valueMyX;
			renderSprite(valueMy);
		}
	}
	private void renderSprite(bool valueMyX){
		if(nydusworm.scrEquipItem){
			if(valueMyX){
				mySprite = 1;
			}else{
				mySprite = 0;
			};
			// objectSprite needs at least two entries: index 1 for valueMy true, index 0 for
			// false.
			this.gameObject.GetComponent<SpriteRenderer>().sprite = objectSprite[mySprite];
		}
	}
	public void liatinObjekBarangDagangan(bool valueMyX){
		if(nydusworm.scrEquipItem){
			// Looks up an already worn copy of this item under playerObject, passing the child
			// list cached by the last scan.
			worn = nydusworm.getBocahParentStatic(children,playerObject,barangDaganganId);
			// Decides on the field valueMy, not the argument: true destroys a worn copy, false
			// spawns one only when none is worn, so equipping twice gives no duplicate.
			if(valueMy){
				if(worn!=null){
					worn.GetComponent<eId>().selfDestroy();	
					equipSummon = null;
				}
			}else{
				if(worn==null){
					equipSummon = GameObject.Instantiate(barangDagangan) as GameObject;
					equipSummon.transform.parent = playerObject.transform;
				}
			}
		}
	}
	/// <summary>
	/// Caches every child transform of playerObject and returns true at the first one whose eId
	/// name matches this item.
	/// </summary>
	private bool cekParent(){
		if(nydusworm.scrEquipItem){
			children = playerObject.GetComponentsInChildren<Transform>();
			for(int i=0;i<children.Length;i++){
				if(nydusworm.scrEquipItem){
				}
				if(children[i].GetComponent<eId>()!=null){
					if(nydusworm.scrEquipItem){
					}
					if(children[i].GetComponent<eId>().name==barangDaganganId.name){
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// The dict and target arguments are overwritten at once. Every key whose string value equals
	/// value is marked for the empty-slot marker through updateDestroyer; the rewritten JSON is
	/// returned only when scrEquipItem is on, otherwise the input string comes back. Example:
	/// {head: hat, body: hat} with value hat marks both keys.
	/// </summary>
	public string jsonValueCleaner(string json,string value,Dictionary<string, object>.Enumerator target,Dictionary<string, object> dict){
		dict = JsonReader.Deserialize(json) as Dictionary<string, object>;
		target = dict.GetEnumerator();
		if(nydusworm.scrJsonModeBannedUpdate){nydusworm.initDestroyer(dict.Count);}
		for(int i=0;i<dict.Count;i++){
			target.MoveNext();
			if(nydusworm.scrEquipItem){
			}
			if(target.Current.Value as string == value){
				if(nydusworm.scrJsonModeBannedUpdate){
					nydusworm.updateDestroyer(target.Current.Key,nydusworm.strKosongDoang);
				}
			}
		};
		if(nydusworm.scrEquipItem){
			json = JsonWriter.Serialize(nydusworm.commitDestroyer(dict));
		}
		return json;
	}
	private void buang_value(string val){
		// Clears every slot holding val in the saved setting and saves at once, so callers must
		// re-read the JSON afterwards.
		json = PlayerPrefs.GetString(nydusworm.strPlayerSetting);
		json = nydusworm.jsonValueCleaner(json,val,target,dict);
		if(nydusworm.scrEquipItem){
			Debug.Log("Buang "+json);
		}
		PlayerPrefs.SetString(nydusworm.strPlayerSetting,json);
		PlayerPrefs.Save();
	}
	private void updateJson(bool valueMyX){
		if(nydusworm.scrEquipItem){
		}
		opendeal = false;
		// Nothing changes unless the owned-items record exists.
		if(PlayerPrefs.HasKey(nydusworm.strallPlayerItem)){
			opendeal = true;
		}
		if(opendeal){
			if (valueMyX) {
				//buang json
				if(nydusworm.scrEquipItem){
				}
				// Unequipping removes this item's name from every slot.
				buang_value(barangDaganganId.name);
			} else {
				if(nydusworm.scrEquipItem){
					//untuk save data
					Debug.Log("Save");
				}
				// First pass frees each slot this item needs by clearing whatever item sits there
				// from all slots. Each statusPlayer entry must be a key in the setting, or the
				// lookup throws. Example: slot head holds crown, so crown is cleared everywhere
				// before this item is written.
				for (int i =0; i < barangDaganganId.statusPlayer.Length; i++) {
					if(nydusworm.scrEquipItem){
					}
					// Reloaded each pass because buang_value saves a new version.
					json = PlayerPrefs.GetString(nydusworm.strPlayerSetting);
					dict = JsonReader.Deserialize (json) as Dictionary<string, object>;
					if(nydusworm.scrEquipItem){
					}
					entry = barangDaganganId.statusPlayer [i];
					if (dict [entry] as string != nydusworm.strKosongDoang) {
						buang_value (dict [entry] as string);
						if(nydusworm.scrEquipItem){
						}
					}
				}
				if(nydusworm.scrEquipItem){
				}
				// Second pass writes this item's name into each of its slots, with one save per
				// slot.
				for (int i =0; i < barangDaganganId.statusPlayer.Length; i++) {
					json = PlayerPrefs.GetString(nydusworm.strPlayerSetting);
					dict = JsonReader.Deserialize (json) as Dictionary<string, object>;
					target = dict.GetEnumerator ();
					if(nydusworm.scrJsonModeBannedUpdate){nydusworm.initDestroyer(dict.Count);}
					for (int ii = 0; ii < dict.Count; ii++) {
						target.MoveNext ();
						if(nydusworm.scrEquipItem){
						}
						if (target.Current.Key == barangDaganganId.statusPlayer [i]) {
							if(nydusworm.scrJsonModeBannedUpdate){
								nydusworm.updateDestroyer(target.Current.Key,barangDaganganId.name);
								// Keys are unique, so the first match ends the scan.
								break;
							}
						}
					}
					dict = nydusworm.commitDestroyer(dict);
					json = JsonWriter.Serialize(dict);
					PlayerPrefs.SetString(nydusworm.strPlayerSetting,json);
					PlayerPrefs.Save();
				}
				if(nydusworm.scrEquipItem){
					Debug.Log ("Dancing  "+json);
				}
			}
		}
	}
	/// <summary>
	/// For every non-ghost eId under playerObject, if any of its slots in the saved JSON holds
	/// another name, it is destroyed and, under the audit flag, its sibling button is set back to
	/// unequipped. This removes items pushed out by the equip just saved.
	/// </summary>
	private void auditEquip(){
		if(nydusworm.scrEquipItemAuditTombol){
		}
		json = PlayerPrefs.GetString (nydusworm.strPlayerSetting);
		dict = JsonReader.Deserialize (json) as Dictionary<string, object>;
		children = playerObject.GetComponentsInChildren<Transform>();
		for(int i=0;i<children.Length;i++){
			if(children[i].GetComponent<eId>()!=null && !children[i].GetComponent<eId>().isGhost){
				for(int ii=0;ii<children[i].GetComponent<eId>().statusPlayer.Length;ii++){
					entry = dict[children[i].GetComponent<eId>().statusPlayer[ii]] as string;
					if(entry != children[i].GetComponent<eId>().name){
						if(nydusworm.scrEquipItemAuditTombol){
							buttons = parentOfGame.GetComponentsInChildren<Transform>();
							for(int iii=0;iii<buttons.Length;iii++){
								if(buttons[iii].GetComponent<equipItem>()!=null && buttons[iii].GetComponent<equipItem>().barangDaganganId.name == children[i].GetComponent<eId>().name){
									buttons[iii].GetComponent<equipItem>().setvalueItem(true);
								}
							}
						}
						children[i].GetComponent<eId>().selfDestroy();
						// One mismatching slot is enough; the rest are skipped.
						break;
					}
				}
			}
		}
	}
	public void klikButton(){
		if(nydusworm.scrEquipItem){
			// Order matters: sprite, instance, saved JSON, then the check, which reads the JSON
			// updateJson just saved.
			valueMy = !valueMy;
			setvalueItem(valueMy);
			liatinObjekBarangDagangan(valueMy);
			updateJson(valueMy);
			auditEquip();
		}
	}
	void OnMouseDown(){
		if(nydusworm.scrEquipItem){
			klikButton();
		}
	}
}
