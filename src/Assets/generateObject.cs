/*
 * Spawns enemies, bosses and background pieces from prefab arrays. Start places one random enemy
 * at initialEnemyGenerator, and generateAt spawns at a given spot. For the MKII type, a collision
 * either adds a background piece or spawns an enemy or armed boss at the generator-tagged child of
 * the colliding object's parent. BossTime arms a boss for the next enemy spawn.
 */
using UnityEngine;

public class generateObject : MonoBehaviour {
	public string[] note;	
	public byte type;
	public GameObject initialEnemyGenerator;
	public GameObject[] enemyCaster;
	public GameObject[] bossMonster;
	public GameObject[] backgroundGame;
	[HideInInspector]
	public bool bossTime;
	private int bossNumber;
	//random enemy
	private int randomIndex;
	private bool timeToDie;
	private float z;
	private Vector3 position;
	private Transform initparent;
	private Component[] children;
	private GameObject spawned;
	private GameObject parent;
	private GameObject gb2b;
	void Start () {
		if(nydusworm.scrinitialEnemyGenerator){
			try{
				// Random.Range with ints excludes the upper bound, so the index is valid; an empty
				// array throws, which is caught.
				randomIndex = Random.Range(0,enemyCaster.Length);
				spawned = GameObject.Instantiate(enemyCaster[randomIndex]) as GameObject;
				spawned.transform.localPosition = initialEnemyGenerator.transform.localPosition;
			}catch(System.Exception e){
				
			}
		}
	}
	void Update () {
		
	}
	public void BossTime(){
		// The boss is picked now and spawned at the next enemy spawn.
		bossNumber = Random.Range(0,bossMonster.Length);
		bossTime = true;
		if(nydusworm.scrBossMonster){
		}
	}
	public void generateAt(GameObject spot){
		if(nydusworm.scrBossMonsterLimitAttack){
		}
		parent = spot.transform.parent.gameObject;
		// Detaching makes the spot's localPosition its world position, which is copied to the
		// unparented spawn before the spot is put back.
		spot.transform.parent = null;
		randomIndex = Random.Range(0,enemyCaster.Length);
		spawned = GameObject.Instantiate(enemyCaster[randomIndex]) as GameObject;
		//tempatin enemy ke tempat diri
		if(nydusworm.scrBossMonsterAttackRandom){
		}
		spawned.transform.localPosition = spot.transform.localPosition;
		spot.transform.parent = parent.transform;
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(nydusworm.scrEnemyGeneratorMKIII && type==nydusworm.tpEnemyGeneratorMKII){
			if(nydusworm.scrBackgroundGenerator && coll.gameObject.tag == nydusworm.strBggenerator) {
				if(nydusworm.scrBackgroundGenerator){
					Debug.Log("coll.gameObject.name "+coll.gameObject.name);
				}
				try {					
					children = coll.gameObject.transform.parent.gameObject.GetComponentsInChildren<Transform>();
					for(int i=0;i<children.Length;i++){
						if(children[i].tag == nydusworm.strEnemyGenerator){
								randomIndex = Random.Range(0,backgroundGame.Length);
								spawned = GameObject.Instantiate(backgroundGame[randomIndex]) as GameObject;
								// Keeps the prefab's own z for layering and takes only x and y
								// from the generator.
								z = spawned.transform.localPosition.z;
								initparent = children[i].transform.parent;
								children[i].transform.parent = null;
								spawned.transform.localPosition = children[i].transform.localPosition;
								position = spawned.transform.localPosition;
								position.z = z;
								spawned.transform.localPosition = position;
								children[i].transform.parent = initparent;
								break;
							}
						}
				}catch(System.Exception e) {
					
				}
			}else{
				if(nydusworm.scrEnemyGeneratorMKIII){
				}
				children = coll.gameObject.transform.parent.gameObject.GetComponentsInChildren<Transform>();
				for(int i=0;i<children.Length;i++){
					if(children[i].tag == nydusworm.strEnemyGenerator){
						timeToDie = false;
						initparent = children[i].transform.parent;
						children[i].transform.parent = null;
						if(nydusworm.scrEnemyGeneratorMKIII){
							randomIndex = Random.Range(0,enemyCaster.Length);
						}
						if(nydusworm.scrBossMonster){
							// A boss replaces the enemy only under the boss flag and when armed;
							// bossTime is cleared after one boss.
							timeToDie = bossTime;
						}
						if(timeToDie){
							if(nydusworm.scrBossMonster){
							}
							spawned = GameObject.Instantiate(bossMonster[bossNumber]) as GameObject;
							if(nydusworm.scrBossMonsterLimitAttack){
								try{
									if(nydusworm.scrBossMonsterLimitAttackError){
										Debug.Log(string.Empty);
									}else{
										// A boss spawned here gets an attack limit of 2.
										spawned.GetComponent<monsterAttack>().attackLimit = 2;	
									}									
								}catch(System.Exception e){
									
								}
							}
							bossTime = false;
						}else{
							spawned = GameObject.Instantiate(enemyCaster[randomIndex]) as GameObject;
						}
						spawned.transform.localPosition = children[i].transform.localPosition;
						children[i].transform.parent = initparent;
						if(nydusworm.scrBossMonsterLimitAttack){
						}
						if(nydusworm.scrBossMonster && timeToDie){
							try{
								if(nydusworm.scrPosisiBossMonsterError){
								}
								// Enables the boss's stalker; a missing component throws and is
								// caught.
								spawned.GetComponent<stalker>().enabled = true;									
							}catch(System.Exception e){
								
							}
						}
						if(nydusworm.scrEnemyGeneratorMKIII){
							// Deactivates the generator and the colliding object, so each spawn
							// point fires once.
							children[i].active = false;
							coll.gameObject.active = false;
						}
						break;
					}
				}				
			}
		}
	}
}
