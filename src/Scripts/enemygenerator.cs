using UnityEngine;

public class enemygenerator : MonoBehaviour {
	public byte type;
	public GameObject[] enemyCaster;
	private GameObject gbb;
	public void respawn(){
		gbb = Instantiate(enemyCaster[Random.Range(0,enemyCaster.Length)]) as GameObject;
		gbb.transform.localPosition = gameObject.transform.position;
	}
}
