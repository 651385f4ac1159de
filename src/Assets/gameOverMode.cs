/*
 * A collision with this object ends the run: it shows the game over text, optionally saves the
 * high score and writes score and high score into tagged TextMesh children, then clears the flags
 * for flapping and enemy generation.
 */
using UnityEngine;

public class gameOverMode : MonoBehaviour {
	public GameObject Score;
	public GameObject gameovertext;
	private Component[] children;
	void Start () {
		if(nydusworm.scrGameOver){
			// Starts solid so the first collision registers; it becomes a trigger on impact so
			// later contacts raise no more collision events.
			this.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
		}
	}
	void Update () {
		
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(nydusworm.scrGameOver){
			this.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
		}
		if(nydusworm.scrGameOver){
			if(gameovertext != null){
				gameovertext.active = true;
				if(nydusworm.scrSaveHighScore){
					saveHighScore();
				}
				if(nydusworm.scrScoreView){
					showScore();
				}
				nydusworm.PlayGame = false;
				nydusworm.scrBatFlap = nydusworm.PlayGame;
				nydusworm.scrEnemyGenerator = nydusworm.PlayGame;
			}
		}
	}
	private void saveHighScore(){
		if(nydusworm.scrSaveHighScore){
			
		}
		// Writes only when the key already exists, which initMaiGame sets up at start, and only
		// when the new score is higher.
		if(PlayerPrefs.HasKey(nydusworm.strHiscore) && Score!=null && Score.GetComponent<populateScore>()!=null){
			if(Score.GetComponent<populateScore>().score>PlayerPrefs.GetInt(nydusworm.strHiscore)){
				PlayerPrefs.SetInt(nydusworm.strHiscore,Score.GetComponent<populateScore>().score);
				PlayerPrefs.Save();
			}		
		}
	}
	/// <summary>
	/// Uses neither argument; it only logs each child's tag under the extra flag.
	/// </summary>
	public void nampilinScore(string score,string highscore){
		if(nydusworm.scrScoreView){
		}
		children = gameovertext.GetComponentsInChildren<Component>();
		for(int i=0;i<children.Length;i++){
			if(nydusworm.scrScoreModeExtra){
				Debug.Log(i+" "+children[i].tag);
			}
		}
	}
	private void showScore(){
		if(nydusworm.scrScoreView){
		}
		children = gameovertext.GetComponentsInChildren<Component>();
		for(int i=0;i<children.Length;i++){
			if(Score!=null && Score.GetComponent<populateScore>()!=null && children[i].gameObject.GetComponent<TextMesh>()!=null){
				// The TextMesh to fill is chosen by tag: one shows the current score, the other
				// the stored high score.
				if(children[i].tag==nydusworm.strScoreText){
					children[i].gameObject.GetComponent<TextMesh>().text = Score.GetComponent<populateScore>().score.ToString();
				}
				if(children[i].tag==nydusworm.strHiScoreText && nydusworm.scrSaveHighScore){
					children[i].gameObject.GetComponent<TextMesh>().text = PlayerPrefs.GetInt(nydusworm.strHiscore).ToString();
				}
			}
		}
	}
}
