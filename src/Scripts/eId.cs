/*
 * Holds an object's name, slot list and boss link; selfDestroy marks the object a ghost and then
 * destroys it.
 */
using UnityEngine;

public class eId : MonoBehaviour {
	public new string name;
	public string[] statusPlayer;
	[HideInInspector]
	public bool isGhost;
	[HideInInspector]
	public bool isAttacking;
	[HideInInspector]
	public GameObject boss;
	public void selfDestroy(){
		isGhost = true;
		Destroy(gameObject);
	}
}
