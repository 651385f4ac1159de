/*
 * Counts collisions and can hand off to a story scene. In tpDefault mode, each collision destroys
 * the score-tagged child of the colliding object that has the largest local x, adds one to score
 * and refreshes the label. With scrStoryScore, hideMode asks nydusworm.cekScore for a scene index.
 * When the index is valid, it hides the player and respawn objects, switches to tpDestroyer so
 * later hits are simply deleted, and shows that scene. player.blinker later sets the type back to
 * tpDefault.
 */
using UnityEngine;
using System;
using System.Collections;

public class populateScore : MonoBehaviour
{
	public GameObject player;
	public GameObject[] scene;
	public GameObject respawn;
	[HideInInspector]
	public int score;
	public TextMesh tm;
	public byte type;
	private float posisi;
	private string label;
	private Component[] children;
	private GameObject farthestMarker;
	private float storyIndex;

	public populateScore()
	{
	}

	private void Start()
	{
		if (nydusworm.scrScoreMode)
		{
			if (this.tm != null)
			{
				// The authored text is kept as the label, so "Score" shows as "Score 0" and later
				// as "Score 1".
				this.label = this.tm.text;
				this.tm.text = this.label + " " + this.score;
			}
		}
	}

	private void Update()
	{
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (this.type == nydusworm.tpDefault)
		{
			this.scoreMode(coll);
		}
		else if (this.type == nydusworm.tpDestroyer)
		{
			UnityEngine.Object.Destroy(coll.gameObject);
		}
	}

	private void scoreMode(Collision2D coll)
	{
		if (nydusworm.scrScoreMode)
		{
			this.children = coll.gameObject.GetComponentsInChildren<Component>();
			this.posisi = 0f;
			for (int i = 0; i < this.children.Length; i++)
			{
				if (this.children[i].tag == nydusworm.strScore)
				{
					// A posisi of 0 means no marker has been found yet; for example, markers at x
					// 2, 5 and 3 leave the one at 5 as farthestMarker.
					if (this.posisi == 0f)
					{
						this.posisi = this.children[i].gameObject.transform.localPosition.x;
						this.farthestMarker = this.children[i].gameObject;
					}
					if (this.posisi < this.children[i].gameObject.transform.localPosition.x)
					{
						this.farthestMarker = this.children[i].gameObject;
						this.posisi = this.children[i].gameObject.transform.localPosition.x;
					}
				}
			}
			UnityEngine.Object.Destroy(this.farthestMarker);
			// The score rises even when no tagged child was found.
			this.score++;
			if (this.tm != null)
			{
				this.tm.text = this.label + " " + this.score;
			}
			if (nydusworm.scrStoryScore)
			{
				this.hideMode();
			}
		}
	}

	private void hideMode()
	{
		this.storyIndex = nydusworm.cekScore(this.score);
		// A result of -1 skips the switch; any other value is truncated to an index and checked
		// against scene.Length.
		if (this.storyIndex != -1f)
		{
			if (this.scene != null)
			{
				if (this.storyIndex < this.scene.Length)
				{
					if (this.scene[(int)this.storyIndex] != null)
					{
						if (this.player != null)
						{
							this.player.active = false;
						}
						if (this.respawn != null)
						{
							this.respawn.active = false;
						}
						this.type = nydusworm.tpDestroyer;
						this.scene[(int)this.storyIndex].active = true;
						if (this.scene[(int)this.storyIndex].GetComponent<storyMode>() != null)
						{
							this.scene[(int)this.storyIndex].GetComponent<storyMode>().reset();
						}
					}
				}
			}
		}
	}

	private IEnumerator afterDelay()
	{
		// Needs storyIndex to hold a valid scene index from an earlier hideMode.
		yield return new WaitForSeconds(nydusworm.playerdelay);
		this.scene[(int)this.storyIndex].active = true;
		if (this.scene[(int)this.storyIndex].GetComponent<storyMode>() != null)
		{
			this.scene[(int)this.storyIndex].GetComponent<storyMode>().reset();
		}
		yield break;
	}

	public void delay()
	{
		base.StartCoroutine(this.afterDelay());
	}
}
