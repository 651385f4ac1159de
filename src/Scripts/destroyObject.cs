/*
 * On a collision, an object typed tpEnemyBossAttack destroys itself and, if its eId names a boss,
 * calls telahMenyerang on that boss.
 */
using UnityEngine;

public class destroyObject : MonoBehaviour {
	public byte type;
	void OnCollisionEnter2D(Collision2D coll){
		if(type == nydusworm.tpEnemyBossAttack){
			Destroyah();
			if(GetComponent<eId>().boss != null){
				GetComponent<eId>().boss.GetComponent<monsterAttack>().telahMenyerang();
			}
		}
	}
	public void Destroyah(){
		Destroy(gameObject);
	}
}
