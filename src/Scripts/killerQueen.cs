/*
 * Drives one object of a side-scrolling flapping game, with type choosing its role. The player
 * moves itself forward each frame, jumps on a click or tap, and drags the death bounds, pause
 * button and rear destroyer along its x; the fly types travel at a fixed rigidbody velocity. When
 * scrPlayerGameEquipment is set, Update movement waits on nydusworm.gamerun. The player's first
 * collision ends the run: it stops movement, spawns the game-over text, then saves and shows the
 * score.
 */
using UnityEngine;

public class killerQueen : MonoBehaviour {
	public string[] note;
	public GameObject atasDeath;
	public GameObject bawahDeath;
	public GameObject generatorLawan;
	public GameObject Destroyah;
	public GameObject pauseGP;
	public	byte type;
	public	float kecepatan;
	float backPoss;
	float backPossPause;
	float frontPoss;
	float penurunan ;
	public	Camera cameraman;
	public	GameObject GameOverText;
	public	GameObject GameOverPosisi;
	public	float kenaikan;
	Vector3 xdrive,intiPoss,intiCameraPoss,intiDestroyPoss,intiAtasPoss,intiBawahPoss,intiGeneratorPoss,intiGameOverPoss,initpauseGP;
	GameObject shownGameOver;
	Component[] children;
	Quaternion defaultRotation ;
	Touch playerTouch;
	/// <summary>
	/// Local copy of the pause flag, refreshed each frame from nydusworm.gamerun when scrGamePause
	/// is set.
	/// </summary>
	bool gamerun = true;
	GameObject []enemyCaster;
	void Start(){

		// Clears any pause left over from a previous run so Update starts moving again.
		if(nydusworm.scrGamePause){
			nydusworm.gamerun = true;
			Time.timeScale = 1;}
			
		if(nydusworm.scrPlayerGameEquipment && type == nydusworm.tpPlayerVectorMode ){
			initpauseGP = pauseGP.transform.localPosition;
			intiAtasPoss = atasDeath.transform.localPosition;
			intiAtasPoss = atasDeath.transform.localPosition;
			intiBawahPoss = bawahDeath.transform.localPosition;
			intiGameOverPoss = GameOverPosisi.transform.localPosition;
			// Horizontal gap kept between the player and the pause button, taken from absolute x
			// values; Update places the button this far to the left of the player. Example: a
			// player at x 0 and a button at -6 give 6, so a player at 10 puts the button at 4.
			backPossPause = Mathf.Abs(Mathf.Abs (this.gameObject.transform.localPosition.x) - Mathf.Abs( initpauseGP.x));
			
		}
		if(nydusworm.scrEquipDestroyerMKII && type == nydusworm.tpPlayerVectorMode){//untuk penghancur kebelakang
			intiDestroyPoss = Destroyah.transform.localPosition;
			// The same gap rule for the rear destroyer, which Update applies at the destroyer's
			// starting y and z.
			backPoss = Mathf.Abs( Mathf.Abs (this.gameObject.transform.localPosition.x) - Mathf.Abs(Destroyah.transform.localPosition.x));
		}
		if(nydusworm.scrEnemyOptimizer && type == nydusworm.tpJustFly){
			GetComponent<Rigidbody2D>().velocity = new Vector2(kecepatan,0);//untuk menjalankan bot kebelakang
		}
		if(nydusworm.scrEnemyOptimizer && type== nydusworm.tpJustFlyBack){
			intiPoss = this.gameObject.transform.localPosition;
			GetComponent<Rigidbody2D>().velocity = new Vector2(kecepatan,0);//untuk menjalankan bot kebelakang
		}
		
		
		if(nydusworm.scrEnemyOptimizer && type== nydusworm.tpPlayerVectorMode){
			intiPoss = this.gameObject.transform.localPosition;
			defaultRotation = this.gameObject.transform.localRotation;
		}
	}
	
	void Update () {
		if(nydusworm.scrGamePause){
			gamerun = nydusworm.gamerun;}
		if(gamerun){
			// kenaikan is zeroed on death, which stops any further jumps.
			if(nydusworm.scrBatFlapMKII && type == nydusworm.tpPlayerVectorMode && kenaikan != 0){//menerima tab input
				jumpBat();
			}
			if(nydusworm.scrEnemyOptimizer && type == nydusworm.tpPlayerVectorMode){//mengikuti perubahan object player
				// The player moves by rewriting its transform, kecepatan units forward and
				// penurunan units down per frame, rather than through its rigidbody velocity.
				xdrive = this.gameObject.transform.localPosition;
				xdrive.x = this.gameObject.transform.localPosition.x + kecepatan ;
				xdrive.y = this.gameObject.transform.localPosition.y - penurunan;
				this.gameObject.transform.localPosition = xdrive;
				
			}
			
			if (nydusworm.scrPlayerGameEquipment && type == nydusworm.tpPlayerVectorMode) {
				
				
				// The top and bottom death objects keep their starting height and follow only the
				// player's x.
				objectFollower(intiBawahPoss ,bawahDeath);
				objectFollower(intiAtasPoss ,atasDeath);
				
				xdrive = initpauseGP;
				xdrive.x = this.gameObject.transform.localPosition.x - backPossPause;
				pauseGP.transform.localPosition = xdrive;
			}
			if(nydusworm.scrEquipDestroyerMKII && type == nydusworm.tpPlayerVectorMode){
				xdrive = intiDestroyPoss;
				
				xdrive.x = this.gameObject.transform.localPosition.x - backPoss;
				Destroyah.transform.localPosition = xdrive;
			}
			
			if(nydusworm.scrEnemyOptimizer &&type == nydusworm.tpJustFlyBack){
				// Velocity is set back every frame to kecepatan along x with no vertical speed.
				GetComponent<Rigidbody2D>().velocity = new Vector2(kecepatan,0);//untuk menjalankan bot kebelakang
				
			}
			
		}
	}
	
	void objectFollower(Vector3 init , GameObject objek){
		xdrive = init;
		xdrive.x = this .gameObject.transform.localPosition.x;
		objek.transform.localPosition = xdrive;
	}
	void backtrun(){//menjalankan secara default
		GetComponent<Rigidbody2D>().velocity = new Vector2(kecepatan,0);
		
	}
	void jumpBat(){
		// Non-Android builds jump on a left mouse press. Android jumps only on the Began phase of
		// the first touch, so a held finger gives a single jump.
		if(Application.platform != RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Mouse0)){
				Lompat();
			}
		}
		else if(Input.touchCount != 0){
			playerTouch = Input.GetTouch(0);
			if(playerTouch.phase == TouchPhase.Began){
				Lompat();
			}
		}
	}
	void Lompat(){//ayunan sayap
		// Replaces the whole velocity, zeroing the horizontal part; forward motion comes from the
		// transform step in Update.
		GetComponent<Rigidbody2D>().velocity = new Vector2(0,kenaikan);
	}
	void backtrunPoss(){
		this.gameObject.transform.localPosition = intiPoss;
	}
	public void nampilinScore(GameObject gameovertext,string score , string highscore){
		// Walks every component under the game-over object. Each tagged object must carry a
		// TextMesh, because GetComponent returns null otherwise and the text assignment throws.
		children = gameovertext.GetComponentsInChildren <Component>();
		for(int i = 0 ;i <children.Length;i++){
			if(children[i].tag == nydusworm.strScoreText){
				children[i].gameObject.GetComponent<TextMesh>().text = score;
			}
			if(children[i].tag == nydusworm.strHiScoreText && nydusworm.scrSaveHighScore){
				children[i].gameObject.GetComponent<TextMesh>().text = highscore;
			}
		}
	}
	public string scoremy = "0";
	public string hscoremy = "0";
	bool isGameOver = true;
	void OnCollisionEnter2D(Collision2D coll){
		// isGameOver starts true and is cleared here, so only the first collision runs the
		// game-over steps.
		if((nydusworm.scrDeathMode && type == nydusworm.tpPlayerVectorMode)&& isGameOver){
			isGameOver = false;
				kenaikan = 0;
				kecepatan = 0;
			if(nydusworm.scrDeathMode){
				shownGameOver = Instantiate(GameOverText) as GameObject ;
				shownGameOver.transform.localPosition = GameOverPosisi.transform.localPosition;
					if(nydusworm.scrScoreModeExtra  && nydusworm.scrScoreModeExtra){
						if(nydusworm.scrSavingScore){
							// The high score is compared and replaced only when its key already
							// exists; otherwise hscoremy keeps its current value. Example: a
							// stored 12 and a score of 15 save and show 15. int.Parse throws if
							// scoremy is not an integer.
							if(PlayerPrefs.HasKey(nydusworm.strHiscore)){
								hscoremy = PlayerPrefs.GetInt(nydusworm.strHiscore).ToString();
								if(int.Parse(scoremy) > int.Parse(hscoremy)){
									hscoremy = scoremy;
									PlayerPrefs.SetInt( nydusworm.strHiscore , int.Parse(scoremy));
									PlayerPrefs.Save();
								}
							}
							
							// The running total grows by this score, again only if its key was
							// already present.
							if(PlayerPrefs.HasKey(nydusworm.strtotalscore)){
								PlayerPrefs.SetInt( nydusworm.strtotalscore,PlayerPrefs.GetInt(nydusworm.strtotalscore)+int.Parse(scoremy));
								if(nydusworm.scrSavingScore){
									Debug.Log ("strtotalscore "+ PlayerPrefs.GetInt(nydusworm.strtotalscore));}
							}
						}
						nampilinScore(shownGameOver,scoremy,hscoremy);
					}
			}
		}
		if(nydusworm.scrEnemyOptimizer &&type == nydusworm.tpJustFlyBack ){
			
			
			// Restores the fixed flying velocity after the hit.
			backtrun ();
			
		}
		}
}
