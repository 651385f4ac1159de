/*
 * Each respawn copies a randomly chosen enemyCaster prefab and places it at this object's world
 * position.
 */
using UnityEngine;

public class enemygenerator : MonoBehaviour {
	public byte type;
	public GameObject[] enemyCaster;
	private GameObject spawned;
	public void respawn(){
		spawned = Instantiate(enemyCaster[Random.Range(0,enemyCaster.Length)]) as GameObject;
		spawned.transform.localPosition = gameObject.transform.position;
	}
}
