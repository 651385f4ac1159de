/*
 * Drives a boss's attack waves in Unity, gated by static flags and type codes on nydusworm. Update
 * waits until the parent stalker is chasing or following, then spawns one wave of attack prefabs
 * at the position objects and clears attackMonster, so the next wave waits for telahMenyerang to
 * set it again. telahMenyerang also counts waves and, once the count reaches attackLimit, spawns
 * an object at posisiGenerate and calls Destroyah on the parent's destroyObject. Spawned attacks
 * are tagged through eId and may trigger a random boss dialog line. Most failures are swallowed by
 * empty catch blocks.
 */
using UnityEngine;
using JsonFx.Json;
using System.Net.Json;

public class monsterAttack : MonoBehaviour {
	public string[] note;
	public byte type;
	public GameObject[] attackObject;
	public GameObject[] PosisiAttackObject;
	public  GameObject enemyGenerator;
	public GameObject posisiGenerate;
	
	[HideInInspector]
	public bool attackMonster;
	private int randomIndex;
	private int randomAttack;
	private stalker parentStalker;
	private bool attackMonsterAwakening;
	private GameObject attack;
	/// <summary>
	/// Component on the chosen position object; that spot's own attackObject array supplies the
	/// prefabs, so each position object carries its own monsterAttack.
	/// </summary>
	private monsterAttack attackSpot;
	private destroyObject attackDestroyer;
	public int attackLimit;
	
	/// <summary>
	/// Counts telahMenyerang calls starting from 1; with attackLimit 3, the first two calls pass
	/// and the third sees 3 &gt;= 3 and ends the boss.
	/// </summary>
	private int jumlahSeranganTersisa=1;
	public kotakDialog suaraBoss;
	public string[] bossNgemeng;
	private int randomDialog;
	
	// Use this for initialization
	void Start () {
		if (nydusworm.scrBossMonsterAttack) {			
		}
		
		
	}
	
	/// <summary>
	/// Only sets attackMonsterAwakening; no wave spawns until attackMonster is also true, which
	/// then only telahMenyerang provides, because the stalker check in Update runs only while
	/// awakening is false.
	/// </summary>
	public void LetsAttack()
	{
		if(!attackMonsterAwakening)
		{
			attackMonsterAwakening = true;
		}
	}
	
	/// <summary>
	/// Reads the stalker from the direct parent; a missing parent throws and is swallowed, leaving
	/// parentStalker null so Update tries again next frame.
	/// </summary>
	private void getParentStalker()
	{
		try{
			parentStalker = gameObject.transform.parent.GetComponent<stalker>();	
		}catch{}
	}	
	
	/// <summary>
	/// Re-arms the next wave by setting attackMonster, and advances the wave counter after the
	/// limit check.
	/// </summary>
	public void telahMenyerang()
	{
		if (nydusworm.scrBossMonsterAttackMonsterDestroy) {

		}
		if (nydusworm.scrPosisiBossDialog && nydusworm.tpBossMonsterAttack == type) 
		{
			ngemeng("");
		}
		
		if (nydusworm.scrPosisiBossDialog) {
			Debug.Log("attackLimit " + attackLimit);	
			Debug.Log("jumlahSeranganTersisa " + jumlahSeranganTersisa);
		}
		if (nydusworm.scrBossMonsterLimitAttack  && jumlahSeranganTersisa >= attackLimit) {
			if (nydusworm.scrBossMonsterLimitAttack) {
				try{
					enemyGenerator.GetComponent<generateObject>().generateAt(posisiGenerate);	
					if (nydusworm.scrBossMonsterAttackRandom) {
					}
				}catch{}									
			}
			try{
			gameObject.transform.parent.gameObject.GetComponent<destroyObject>().Destroyah();				
			}catch{}
			
		}
		attackMonster = true;	
		jumlahSeranganTersisa++;
		
	}
	
	private void ngemeng(string dialog)
	{
		try{
			suaraBoss.setAllDialog(dialog);	
		}catch{}
	}
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so the index runs 0 to Length-1; an empty
	/// bossNgemeng throws on indexing and the empty string is returned.
	/// </summary>
	private string keluarinIsiNgemeng()
	{
		string dialog = string.Empty;
		try{
		randomDialog = Random.Range(0,bossNgemeng.Length);
		dialog = bossNgemeng[randomDialog];
		}catch{}
		
		return dialog;
	}
	
	/// <summary>
	/// Speaks only for this boss type, then marks the attack's eId as attacking; an attack without
	/// eId is left unchanged.
	/// </summary>
	private void bossAttackMode(GameObject gb)
	{
		if (nydusworm.scrBossMonsterAttackMonsterDestroy) {

		}
		if (nydusworm.scrPosisiBossDialog && nydusworm.tpBossMonsterAttack == type) 
		{
			ngemeng(keluarinIsiNgemeng());
		}
		
		try{
			gb.GetComponent<eId>().isAttacking = true;			
			if (nydusworm.scrBossMonsterAttackRandom) {
			}
		}catch{
		}
	}

	/// <summary>
	/// Same random position and prefab pick as the random branch in Update, without the
	/// destroyObject handling.
	/// </summary>
	private void spawnAttack()
	{
		try{
   			randomIndex = Random.Range(0,PosisiAttackObject.Length);
   				
   			attackSpot = PosisiAttackObject[randomIndex].GetComponent<monsterAttack>(); 			
   			randomAttack = Random.Range(0,attackSpot.attackObject.Length);   				
   			
   			// Detached first so localPosition equals world position, which the unparented attack
   			// copies; the spot is re-parented to this object afterwards.
   			PosisiAttackObject[randomIndex].transform.parent = null;
   				
   			attack = Instantiate(attackSpot.attackObject[randomAttack]) as GameObject;
   			attack.transform.localPosition = PosisiAttackObject[randomIndex].transform.localPosition;
   				
   				
   			
   			if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
   			}
   			PosisiAttackObject[randomIndex].transform.parent = gameObject.transform;
   		}catch{}
	}
	// Update is called once per frame
	
	void Update () {
		if (nydusworm.scrBossMonsterAttack) {
			if (type == nydusworm.tpBossMonsterAttack) {
				
				if (nydusworm.scrBossMonsterAttack && !attackMonsterAwakening) {
					
					// Lazy lookup, repeated each frame until a parent stalker is found.
					if (parentStalker == null) {
						getParentStalker();	
					}	
					
					if (parentStalker != null) {
						
						// A chaser stalker wakes the boss once stalkingPlayer is true; an Eli
						// stalker once goFollow is true.
						if (parentStalker.type == nydusworm.tpScoreStalkerChaser) {
							if (parentStalker.stalkingPlayer) {
								attackMonsterAwakening = true;
								attackMonster = true;
								if (nydusworm.scrBossMonsterAttack) {
									Debug.Log("stalkingPlayer " + parentStalker.stalkingPlayer);
								}
							}
						}
						
						if (parentStalker.type == nydusworm.tpStalkerEli) {	
							
							if (nydusworm.scrPosisiBossMonsterAttackError) {
							}
							if (parentStalker.goFollow) {
								attackMonsterAwakening = true;
								attackMonster = true;
							}
							
						}
					}
				}
				
				if (attackMonsterAwakening && attackMonster) {
					
					try {
						
						randomIndex = Random.Range(0, PosisiAttackObject.Length);
						
						if (nydusworm.scrBossMonsterAttack) {
						}
						
						if (nydusworm.scrBossMonsterAttackRandom) {
							try {
								randomIndex = Random.Range(0, PosisiAttackObject.Length);
								
								
								if (nydusworm.scrBossMonsterAttackRandom) {
								}
								
							
								
								attackSpot = PosisiAttackObject[randomIndex].GetComponent<monsterAttack>();
								randomAttack = Random.Range(0, attackSpot.attackObject.Length);
								if (nydusworm.scrBossMonsterAttackRandom) {
								}
								
								
								// Unparenting makes localPosition a world position for the new,
								// unparented attack.
								PosisiAttackObject[randomIndex].transform.parent = null;
								
								attack = Instantiate(attackSpot.attackObject[randomAttack]) as GameObject;
								attack.transform.localPosition = PosisiAttackObject[randomIndex].transform.localPosition;
								
								
								
								if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
									try{
									
									attackDestroyer = attack.GetComponent<destroyObject>();
									
									// Boss-attack types stay unparented and only record this
									// object as their boss; other attacks are attached to this
									// object so they move with it.
									if(attackDestroyer.type == nydusworm.tpEnemyBossAttack)
									{
										if (nydusworm.scrBossMonsterAttackRandom) {
										}
										try{	
											attack.GetComponent<eId>().boss = gameObject;
										}catch{}
										bossAttackMode(attack);
									}
									else
									{
										if (nydusworm.scrBossMonsterAttackRandom) {
										}
										
										attack.transform.parent = gameObject.transform;
										bossAttackMode(attack);
									
									}
									
									}catch{									
									}
									
								}
								
								
								PosisiAttackObject[randomIndex].transform.parent = gameObject.transform;
								if (nydusworm.scrPosisiBossDialog) {
									Debug.Log("BOSS : GUE LAGI NYERANG " + PosisiAttackObject[randomIndex].name);
								}
							} catch {

							}
						}
						// Fixed slots: the first position with this object's own attackObject[0],
						// not a prefab taken from the spot.
						if (nydusworm.scrBossMonsterAttackSpecialMove) {
							
							PosisiAttackObject[0].transform.parent = null;
							
							attack = Instantiate(attackObject[0]) as GameObject;
							attack.transform.localPosition = PosisiAttackObject[0].transform.localPosition;
							
							if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
								bossAttackMode(attack);
								try{
								attack.GetComponent<eId>().boss = gameObject;
								if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
									Debug.Log("ISI BOSS " + attack.GetComponent<eId>().boss.name);
								}
								}catch{}
							}
							
							
							PosisiAttackObject[0].transform.parent = gameObject.transform;
						}
						
						// Slot 1 of both arrays; fewer than two entries throws inside this try and
						// the move is skipped.
						if (nydusworm.scrBossMonsterAttackSpecialMove2) {
							try {
								int q = 1;
								int r = 1;
								
								PosisiAttackObject[r].transform.parent = null;
								
								attack = Instantiate(attackObject[q]) as GameObject;
								attack.transform.localPosition = PosisiAttackObject[r].transform.localPosition;
								
								attack.transform.parent = gameObject.transform;
								
								if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
									bossAttackMode(attack);
								}
								
								
								PosisiAttackObject[r].transform.parent = gameObject.transform;
							} catch {
							
							}
						}
						
						
						// Clearing this limits each trigger to one wave; an exception in the
						// special move block, which has no try of its own, skips this line and the
						// wave runs again next frame.
						attackMonster = false;
						
					} catch {
					
					}
					
					
				}
				
			}
		}
	}
	
	
}
