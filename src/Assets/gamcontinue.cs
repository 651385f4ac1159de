/*
 * Clicking the story hides it, activates the player and, by type, starts the player's delay or
 * blinker routine.
 */
using UnityEngine;

public class gamcontinue : MonoBehaviour {
	public GameObject player;
	public GameObject story;
	public byte type;
	private Touch playerTouch;
	
	void Start () {
	
	}
	
	void Update () {
		if(nydusworm.scrStory){
		}
	}
	void OnMouseDown (){
		if(nydusworm.scrStory){
			showPlayer();
		}
	}
	private void showPlayer(){
		if(Application.platform == RuntimePlatform.Android){
			// Reads touch 0, so a touch must be present; other platforms check a left mouse press
			// this frame.
			playerTouch = Input.GetTouch(0);
			if(playerTouch.phase == TouchPhase.Began){
				showPlayerExe();
			}
		}else{
			if(Input.GetKeyDown(KeyCode.Mouse0)){
				showPlayerExe();
			}
		}			
		if(nydusworm.scrStory){
		}
	}
	private void showPlayerExe(){
		story.active = false;
		if(this.player.GetComponent<player>()!=null){
			this.player.active = true;
			if(type==nydusworm.tpDelay){
				this.player.GetComponent<player>().delay();
			}else if(type==nydusworm.tpDefault){
				this.player.GetComponent<player>().blinker();
			}
		}
	}
}
