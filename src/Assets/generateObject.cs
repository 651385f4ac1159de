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
	private int randomTerror;
	private bool timeToDie;
	private float kelez;
	private Vector3 cumi;
	private Transform initparent;
	private Component[] cx;
	private GameObject gbb;
	private GameObject geje;
	private GameObject gb2b;
	void Start () {
		if(nydusworm.scrinitialEnemyGenerator){
			try{
				randomTerror = Random.Range(0,enemyCaster.Length);
				gbb = GameObject.Instantiate(enemyCaster[randomTerror]) as GameObject;
				gbb.transform.localPosition = initialEnemyGenerator.transform.localPosition;
			}catch(System.Exception e){
				
			}
		}
	}
	void Update () {
		
	}
	public void BossTime(){
		bossNumber = Random.Range(0,bossMonster.Length);
		bossTime = true;
		if(nydusworm.scrBossMonster){
		}
	}
	public void generateInTheClub(GameObject lol){
		if(nydusworm.scrBossMonsterLimitAttack){
		}
		geje = lol.transform.parent.gameObject;
		lol.transform.parent = null;
		randomTerror = Random.Range(0,enemyCaster.Length);
		gbb = GameObject.Instantiate(enemyCaster[randomTerror]) as GameObject;
		//tempatin enemy ke tempat diri
		if(nydusworm.scrBossMonsterAttackRandom){
		}
		gbb.transform.localPosition = lol.transform.localPosition;
		lol.transform.parent = geje.transform;
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(nydusworm.scrEnemyGeneratorMKIII && type==nydusworm.tpEnemyGeneratorMKII){
			if(nydusworm.scrBackgroundGenerator && coll.gameObject.tag == nydusworm.strBggenerator) {
				if(nydusworm.scrBackgroundGenerator){
					Debug.Log("coll.gameObject.name "+coll.gameObject.name);
				}
				try {					
					cx = coll.gameObject.transform.parent.gameObject.GetComponentsInChildren<Transform>();
					for(int i=0;i<cx.Length;i++){
						if(cx[i].tag == nydusworm.strEnemyGenerator){
								randomTerror = Random.Range(0,backgroundGame.Length);
								gbb = GameObject.Instantiate(backgroundGame[randomTerror]) as GameObject;
								kelez = gbb.transform.localPosition.z;
								initparent = cx[i].transform.parent;
								cx[i].transform.parent = null;
								gbb.transform.localPosition = cx[i].transform.localPosition;
								cumi = gbb.transform.localPosition;
								cumi.z = kelez;
								gbb.transform.localPosition = cumi;
								cx[i].transform.parent = initparent;
								break;
							}
						}
				}catch(System.Exception e) {
					
				}
			}else{
				if(nydusworm.scrEnemyGeneratorMKIII){
				}
				cx = coll.gameObject.transform.parent.gameObject.GetComponentsInChildren<Transform>();
				for(int i=0;i<cx.Length;i++){
					if(cx[i].tag == nydusworm.strEnemyGenerator){
						timeToDie = false;
						initparent = cx[i].transform.parent;
						cx[i].transform.parent = null;
						if(nydusworm.scrEnemyGeneratorMKIII){
							randomTerror = Random.Range(0,enemyCaster.Length);
						}
						if(nydusworm.scrBossMonster){
							timeToDie = bossTime;
						}
						if(timeToDie){
							if(nydusworm.scrBossMonster){
							}
							gbb = GameObject.Instantiate(bossMonster[bossNumber]) as GameObject;
							if(nydusworm.scrBossMonsterLimitAttack){
								try{
									if(nydusworm.scrBossMonsterLimitAttackError){
										Debug.Log(string.Empty);
									}else{
										gbb.GetComponent<monsterAttack>().attackLimit = 2;	
									}									
								}catch(System.Exception e){
									
								}
							}
							bossTime = false;
						}else{
							gbb = GameObject.Instantiate(enemyCaster[randomTerror]) as GameObject;
						}
						gbb.transform.localPosition = cx[i].transform.localPosition;
						cx[i].transform.parent = initparent;
						if(nydusworm.scrBossMonsterLimitAttack){
						}
						if(nydusworm.scrBossMonster && timeToDie){
							try{
								if(nydusworm.scrPosisiBossMonsterError){
								}
								gbb.GetComponent<stalker>().enabled = true;									
							}catch(System.Exception e){
								
							}
						}
						if(nydusworm.scrEnemyGeneratorMKIII){
							cx[i].active = false;
							coll.gameObject.active = false;
						}
						break;
					}
				}				
			}
		}
	}
}
