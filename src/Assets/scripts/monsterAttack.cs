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
	private int randomTerror;
	private int randomTerrorImouto;
	private stalker parentStalker;
	private bool attackMonsterAwakening;
	private GameObject jotaroKujo;
	private monsterAttack monsterHunter;
	private destroyObject destroBo;
	public int attackLimit;
	
	private int jumlahSeranganTersisa=1;
	public kotakDialog suaraBoss;
	public string[] bossNgemeng;
	private int ahrandom;
	
	// Use this for initialization
	void Start () {
		if (nydusworm.scrBossMonsterAttack) {			
		}
		
		
	}
	
	public void LetsAttack()
	{
		if(!attackMonsterAwakening)
		{
			attackMonsterAwakening = true;
		}
	}
	
	private void getParentStalker()
	{
		try{
			parentStalker = gameObject.transform.parent.GetComponent<stalker>();	
		}catch{}
	}	
	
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
					enemyGenerator.GetComponent<generateObject>().generateInTheClub(posisiGenerate);	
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
	
	private void ngemeng(string lele)
	{
		try{
			suaraBoss.setAllDialog(lele);	
		}catch{}
	}
	
	private string keluarinIsiNgemeng()
	{
		string lele = string.Empty;
		try{
		ahrandom = Random.Range(0,bossNgemeng.Length);
		lele = bossNgemeng[ahrandom];
		}catch{}
		
		return lele;
	}
	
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

	private void blah()
	{
		try{
   			randomTerror = Random.Range(0,PosisiAttackObject.Length);
   				
   			monsterHunter = PosisiAttackObject[randomTerror].GetComponent<monsterAttack>(); 			
   			randomTerrorImouto = Random.Range(0,monsterHunter.attackObject.Length);   				
   			
   			PosisiAttackObject[randomTerror].transform.parent = null;
   				
   			jotaroKujo = Instantiate(monsterHunter.attackObject[randomTerrorImouto]) as GameObject;
   			jotaroKujo.transform.localPosition = PosisiAttackObject[randomTerror].transform.localPosition;
   				
   				
   			
   			if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
   			}
   			PosisiAttackObject[randomTerror].transform.parent = gameObject.transform;
   		}catch{}
	}
	// Update is called once per frame
	
	void Update () {
		if (nydusworm.scrBossMonsterAttack) {
			if (type == nydusworm.tpBossMonsterAttack) {
				
				if (nydusworm.scrBossMonsterAttack && !attackMonsterAwakening) {
					
					if (parentStalker == null) {
						getParentStalker();	
					}	
					
					if (parentStalker != null) {
						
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
						
						randomTerror = Random.Range(0, PosisiAttackObject.Length);
						
						if (nydusworm.scrBossMonsterAttack) {
						}
						
						if (nydusworm.scrBossMonsterAttackRandom) {
							try {
								randomTerror = Random.Range(0, PosisiAttackObject.Length);
								
								
								if (nydusworm.scrBossMonsterAttackRandom) {
								}
								
							
								
								monsterHunter = PosisiAttackObject[randomTerror].GetComponent<monsterAttack>();
								randomTerrorImouto = Random.Range(0, monsterHunter.attackObject.Length);
								if (nydusworm.scrBossMonsterAttackRandom) {
								}
								
								
								PosisiAttackObject[randomTerror].transform.parent = null;
								
								jotaroKujo = Instantiate(monsterHunter.attackObject[randomTerrorImouto]) as GameObject;
								jotaroKujo.transform.localPosition = PosisiAttackObject[randomTerror].transform.localPosition;
								
								
								
								if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
									try{
									
									destroBo = jotaroKujo.GetComponent<destroyObject>();
									
									if(destroBo.type == nydusworm.tpEnemyBossAttack)
									{
										if (nydusworm.scrBossMonsterAttackRandom) {
										}
										try{	
											jotaroKujo.GetComponent<eId>().boss = gameObject;
										}catch{}
										bossAttackMode(jotaroKujo);
									}
									else
									{
										if (nydusworm.scrBossMonsterAttackRandom) {
										}
										
										jotaroKujo.transform.parent = gameObject.transform;
										bossAttackMode(jotaroKujo);
									
									}
									
									}catch{									
									}
									
								}
								
								
								PosisiAttackObject[randomTerror].transform.parent = gameObject.transform;
								if (nydusworm.scrPosisiBossDialog) {
									Debug.Log("BOSS : GUE LAGI NYERANG " + PosisiAttackObject[randomTerror].name);
								}
							} catch {

							}
						}
						if (nydusworm.scrBossMonsterAttackSpecialMove) {
							
							PosisiAttackObject[0].transform.parent = null;
							
							jotaroKujo = Instantiate(attackObject[0]) as GameObject;
							jotaroKujo.transform.localPosition = PosisiAttackObject[0].transform.localPosition;
							
							if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
								bossAttackMode(jotaroKujo);
								try{
								jotaroKujo.GetComponent<eId>().boss = gameObject;
								if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
									Debug.Log("ISI BOSS " + jotaroKujo.GetComponent<eId>().boss.name);
								}
								}catch{}
							}
							
							
							PosisiAttackObject[0].transform.parent = gameObject.transform;
						}
						
						if (nydusworm.scrBossMonsterAttackSpecialMove2) {
							try {
								int q = 1;
								int r = 1;
								
								PosisiAttackObject[r].transform.parent = null;
								
								jotaroKujo = Instantiate(attackObject[q]) as GameObject;
								jotaroKujo.transform.localPosition = PosisiAttackObject[r].transform.localPosition;
								
								jotaroKujo.transform.parent = gameObject.transform;
								
								if (nydusworm.scrBossMonsterAttackMonsterDestroy) {
									bossAttackMode(jotaroKujo);
								}
								
								
								PosisiAttackObject[r].transform.parent = gameObject.transform;
							} catch {
							
							}
						}
						
						
						attackMonster = false;
						
					} catch {
					
					}
					
					
				}
				
			}
		}
	}
	
	
}
