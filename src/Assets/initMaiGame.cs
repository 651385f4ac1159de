/*
 * Start-up work chosen by type: restore saved equipment onto modelShop and swap it in for
 * modelKarakter, create or extend the saved slot and owned-items records, sync shop buttons with
 * owned and equipped items, and seed the score keys. nydusworm.ItemSell is filled from
 * allEquipment by the equipment-type instance and read by the player-equip branch.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using System;
using UnityEngine.SocialPlatforms;

public class initMaiGame : MonoBehaviour {
	public string[] note;
	public byte type;
	public GameObject player;
	public GameObject ItemSet;//gameObject which has eId
	public GameObject modelShop;
	public GameObject modelKarakter;
	private teleport[] ts;
	private Component[] children;
	//json
	private Dictionary<string, object> dict;
	private Dictionary<string, object>.Enumerator target;
	private string json;
	public GameObject[] allEquipment;
	private eId[] allEquipmentId;
	private GameObject item;
	void Start () {
		if(nydusworm.scrResetData){
			// The reset flag wipes all saved prefs before any branch reads them.
			PlayerPrefs.DeleteAll();
		}
		if(nydusworm.scrEquipItemPlayer && type == nydusworm.tpStartPlayerEquip && PlayerPrefs.HasKey(nydusworm.strPlayerSetting)){
			json = PlayerPrefs.GetString(nydusworm.strPlayerSetting);
			if(nydusworm.scrEquipItemPlayer){
				Debug.Log("leonP " + json);
			}
			dict = JsonReader.Deserialize (json) as Dictionary<string, object>;
			target = dict.GetEnumerator ();
			for (int i =0; i < dict.Count; i++) {
				target.MoveNext ();
				// Empty slots are skipped; otherwise one copy of the sellable prefab whose eId
				// name matches is spawned under modelShop.
				if(target.Current.Value as string != nydusworm.strKosongDoang){
					if(nydusworm.scrEquipItemPlayer){
					}
					try{
						for(int ii=0;ii<nydusworm.ItemSell.Length;ii++){
							if(nydusworm.ItemSell[ii].GetComponent<eId>().name==target.Current.Value as string){
								if(nydusworm.scrEquipItemPlayer){
									Debug.Log("eId "+nydusworm.ItemSell[ii].GetComponent<eId>().name);
								}
								item = GameObject.Instantiate(nydusworm.ItemSell[ii]) as GameObject;
								if(nydusworm.scrEquipGontaGantiModel){
									item.transform.parent = modelShop.transform;
								}
								break;
							}
						}
					}catch(System.Exception e){
					}
				}
			}
			if(nydusworm.scrEquipGontaGantiModel){
				try{
					//summon model baru
					modelKarakter.transform.parent = null;
					modelShop.transform.localPosition = modelKarakter.transform.localPosition;
					modelShop.transform.localScale = modelKarakter.transform.localScale;
					modelShop.transform.parent = this.player.transform;
				}catch(System.Exception e){
				}
			}

		}
		//--------BUY ITEM---------
		if(nydusworm.scrBuyItem){
			//equipment
			if(type == nydusworm.tpStartEquipment){
				nydusworm.ItemSell = allEquipment;
				if(nydusworm.scrBuyItem){
					//initial
					if(!PlayerPrefs.HasKey(nydusworm.strPlayerSetting)){
						if(nydusworm.scrBuyItem){
						}
						dict = new Dictionary<string, object>();
						dict.Add(nydusworm.strHead,string.Empty);
						dict.Add(nydusworm.strBody,string.Empty);
						dict.Add(nydusworm.strEffect,string.Empty);
						dict.Add(nydusworm.strAccessories,string.Empty);
						json = JsonWriter.Serialize(dict);
						PlayerPrefs.SetString(nydusworm.strPlayerSetting,json);
						PlayerPrefs.Save();
					}
					if(!PlayerPrefs.HasKey(nydusworm.strallPlayerItem)){
						if(nydusworm.scrBuyItem){
						}
						dict = new Dictionary<string, object>();
						// Maps each sellable eId name to strNol, the value the charging branch
						// treats as not owned.
						for(int i=0;i<nydusworm.ItemSell.Length;i++){
							if(nydusworm.ItemSell[i].GetComponent<eId>()!=null){
								dict.Add(nydusworm.ItemSell[i].GetComponent<eId>().name,nydusworm.strNol);
							}
						}
						json = JsonWriter.Serialize(dict);
						PlayerPrefs.SetString(nydusworm.strallPlayerItem,json);
						PlayerPrefs.Save();
					}else{
						if(nydusworm.scrBuyItem){
						}
						// For an existing record, each sellable item missing from it is added with
						// strNol and saved, so new entries in allEquipment show up without a
						// reset.
						bool found = true;
						for(int i=0;i<nydusworm.ItemSell.Length;i++){
							if(nydusworm.ItemSell[i].GetComponent<eId>()!=null){
								found = false;
								if(nydusworm.scrBuyItem){
								}
								// Reloaded for each item so an addition saved earlier in the loop
								// is kept.
								dict = JsonReader.Deserialize (PlayerPrefs.GetString(nydusworm.strallPlayerItem)) as Dictionary<string, object>;
								json = JsonWriter.Serialize(dict);
								if(nydusworm.scrBuyItem){
								}
								//searchObject
								target = dict.GetEnumerator ();
								for (int ii =0; ii < dict.Count; ii++) {
									target.MoveNext ();
									if(target.Current.Key==nydusworm.ItemSell[i].GetComponent<eId>().name){
										found = true;
										break;
									}
								}
								//new Item
								if(!found){
									dict.Add(nydusworm.ItemSell[i].GetComponent<eId>().name,nydusworm.strNol);
									json = JsonWriter.Serialize(dict);
									PlayerPrefs.SetString(nydusworm.strallPlayerItem,json);
									PlayerPrefs.Save();
									if(nydusworm.scrBuyItem){
									}
								}
							}
						}//for
					}//else
				}
			}
			// For every owned item, the matching shop button is hidden and its equip button is
			// shown, restarted and set from the slot record.
			if(type == nydusworm.tpStartCharging){
				children = ItemSet.GetComponentsInChildren<Transform>();
				dict = JsonReader.Deserialize (PlayerPrefs.GetString(nydusworm.strallPlayerItem)) as Dictionary<string, object>;
				json = JsonWriter.Serialize(dict);
				if(nydusworm.scrBuyItem){
					Debug.Log("leonmon "+json);
					Debug.Log("INIT JING ");
				}
				target = dict.GetEnumerator ();
				for (int i =0; i < dict.Count; i++) {
					target.MoveNext ();
					if(target.Current.Value as string != nydusworm.strNol){
						for(int ii=0;ii<children.Length;ii++){
							if(nydusworm.scrBuyItem){
							}
							if(nydusworm.scrBuyItem){
							}
							if(nydusworm.scrBuyItem){
							}
							//for buy
							if(children[ii].GetComponent<scoreMode>()!=null){
								if(nydusworm.scrBuyItem){
								}
								try{
									if(children[ii].GetComponent<scoreMode>().getBarangYangDijualeID().name==target.Current.Key){
										children[ii].active = false;
										children[ii].GetComponent<scoreMode>().equipButton.active = true;
										children[ii].GetComponent<scoreMode>().equipButton.GetComponent<equipItem>().restart();
										json = PlayerPrefs.GetString(nydusworm.strPlayerSetting);
										if(nydusworm.scrEquipItem){
										}
										bool isEquipped = nydusworm.cekValueJson(target.Current.Key,PlayerPrefs.GetString(nydusworm.strPlayerSetting),target,dict);
										// Equipped means valueMy false; liatinObjekBarangDagangan
										// reads that field, so it spawns a copy unless one is
										// already worn.
										if(isEquipped){
											children[ii].GetComponent<scoreMode>().equipButton.GetComponent<equipItem>().setvalueItem(false);
											children[ii].GetComponent<scoreMode>().equipButton.GetComponent<equipItem>().liatinObjekBarangDagangan(true);
										}else{
											children[ii].GetComponent<scoreMode>().equipButton.GetComponent<equipItem>().setvalueItem(true);
										}
									}	
								}catch(System.Exception e){
								}								
							}
						}
					}
				}//for
			}
		}
		//-------SAVE SCORE ----------
		if(nydusworm.scrSavingScore && type==nydusworm.tpStartCoin){		
			// Seeds high score and total score with 0, so the HasKey check in gameOverMode passes.
			if(!PlayerPrefs.HasKey(nydusworm.strHiscore)){
				PlayerPrefs.SetInt(nydusworm.strHiscore,0);
				PlayerPrefs.Save();
			}
			if(!PlayerPrefs.HasKey(nydusworm.strtotalscore)){
				PlayerPrefs.SetInt(nydusworm.strtotalscore,0);
				PlayerPrefs.Save();
			}
		}
	}
	void Update () {
		
	}
}
