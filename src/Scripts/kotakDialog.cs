/*
 * Sets every TextMesh in gameText to the same text, empty at start, for tpDialogMonster boxes
 * only.
 */
using UnityEngine;

public class kotakDialog : MonoBehaviour {
	public	string[] note;
	public	byte		type;
	public	TextMesh[]	gameText;
	void Start () {
		if(type == nydusworm.tpDialogMonster){
			leSetText(string.Empty);
			}

		}
	void leSetText(string s){
		// A label that fails, such as a null entry, silently ends the loop.
		try{
		for (int i = 0; i < gameText.Length; i++) {
			gameText[i].text = s;
		}
			
	}
	catch(System.Exception){
			}
		}
	public void setAllDialog(string s){
		if(type == nydusworm.tpDialogMonster){
			leSetText(s);
		}
	}
	void Update () {
	}
}
