/*
 * Drives the player. Start can rebuild the saved look from a JSON string in PlayerPrefs through
 * nydusworm.summonEquipment, parent playerObject under this object, spawn omegaTroll and seed the
 * high score. It then turns on nydusworm.PlayGame, scrBatFlap and scrEnemyGenerator. While
 * operation is true, Update (with scrFirstStart) keeps enemies off until the first click or touch,
 * and after that each new press sets an upward velocity. delay() pauses input for
 * nydusworm.playerdelay seconds. blinker() restarts the enemy generator and puts populateScore
 * back into scoring.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class player : MonoBehaviour
{
	[HideInInspector]
	private bool lompat = true;
	public GameObject publicEnemey;
	public GameObject respawnPoint;
	public GameObject anoyyingBG;
	public GameObject populateScore;
	public GUIText debug;
	/// <summary>
	/// Vertical speed written on each flap; it replaces the current velocity rather than adding to
	/// it.
	/// </summary>
	public float playerFlapPower = 0.1f;
	private Vector3 playerVecta;
	private Touch playerTouch;
	/// <summary>
	/// Stays false until the first tap; once it is true, waitFirstTap stops forcing the enemy flags
	/// off.
	/// </summary>
	private bool flap;
	public GameObject omegaTroll;
	public GameObject playerObject;
	private Dictionary<string, object> dict;
	private bool operation = true;
	private string json = string.Empty;

	public player()
	{
	}

	private void Start()
	{
		if (nydusworm.scrPlayerGeneratorInPlayer)
		{
			this.json = "{\"head\":\"\",\"body\":\"armor aneh\",\"effect\":\"\",\"accessories\":\"\"}";
			this.json = PlayerPrefs.GetString(nydusworm.strPlayerSetting);
			// The as cast leaves dict null when the stored JSON is not an object.
			this.dict = (JsonReader.Deserialize(this.json) as Dictionary<string, object>);
			nydusworm.summonEquipment(this.dict, this.playerObject, nydusworm.Equipment[0]);
		}
		if (nydusworm.scrCharacterSetting)
		{
			// A zero local position and unit scale make the attached model sit exactly on this
			// object.
			this.playerObject.transform.parent = base.gameObject.transform;
			this.playerObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.playerObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (nydusworm.scrSummonContent && this.omegaTroll != null)
		{
			GameObject troll = (GameObject)UnityEngine.Object.Instantiate(this.omegaTroll);
			troll.transform.parent = base.gameObject.transform;
		}
		if (nydusworm.scrSaveHighScore)
		{
			if (!PlayerPrefs.HasKey(nydusworm.strHiscore))
			{
				PlayerPrefs.SetInt(nydusworm.strHiscore, 0);
				PlayerPrefs.Save();
			}
		}
		nydusworm.PlayGame = true;
		nydusworm.scrBatFlap = nydusworm.PlayGame;
		nydusworm.scrEnemyGenerator = nydusworm.PlayGame;
	}

	private void Update()
	{
		if (this.operation)
		{
			// Both branches can run in the same frame, so when scrBatFlap is already on, the first
			// press also triggers a flap, because GetKeyDown and Began hold for that whole frame.
			if (nydusworm.scrFirstStart)
			{
				this.waitFirstTap();
			}
			if (nydusworm.scrBatFlap)
			{
				this.jumpBat();
			}
		}
	}

	/// <summary>
	/// Re-enables respawnPoint, switches its enemygenerator to tpGenerator and respawns it. Setting
	/// populateScore back to tpDefault undoes the tpDestroyer mode that populateScore.hideMode
	/// sets.
	/// </summary>
	public void blinker()
	{
		if (this.respawnPoint != null)
		{
			this.respawnPoint.active = true;
		}
		if (this.respawnPoint != null && this.respawnPoint.GetComponent<enemygenerator>() != null)
		{
			this.respawnPoint.GetComponent<enemygenerator>().type = nydusworm.tpGenerator;
			this.respawnPoint.GetComponent<enemygenerator>().respawn();
			if (this.populateScore != null)
			{
				this.populateScore.GetComponent<populateScore>().type = nydusworm.tpDefault;
			}
		}
	}

	private IEnumerator afterDelay()
	{
		yield return new WaitForSeconds(nydusworm.playerdelay);
		this.operation = true;
		yield break;
	}

	public void delay()
	{
		// Clearing operation blocks all Update input until afterDelay restores it.
		this.operation = false;
		base.StartCoroutine(this.afterDelay());
	}

	private void waitFirstTap()
	{
		if (!this.flap)
		{
			nydusworm.scrEnemyController = false;
			nydusworm.scrEnemy = nydusworm.scrEnemyController;
			nydusworm.scrEnemyGerak = nydusworm.scrEnemyController;
			if (Application.platform != RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Mouse0))
				{
					this.firstTap();
				}
			}
			else if (Input.touchCount > 0)
			{
				this.playerTouch = Input.GetTouch(0);
				if (this.playerTouch.phase == TouchPhase.Began)
				{
					this.firstTap();
				}
			}
		}
	}

	private void firstTap()
	{
		nydusworm.scrEnemyController = true;
		nydusworm.scrEnemy = nydusworm.scrEnemyController;
		nydusworm.scrEnemyGerak = nydusworm.scrEnemyController;
		this.flap = true;
		if (this.anoyyingBG != null)
		{
			this.anoyyingBG.active = false;
		}
		// gravityScale is set to 1 at the first tap; whatever scale the body had applies until
		// then.
		if (base.gameObject.GetComponent<Rigidbody2D>() != null)
		{
			base.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1f;
		}
		if (nydusworm.scrFirstEnemy)
		{
			if (this.publicEnemey != null)
			{
				this.publicEnemey.active = true;
			}
			if (this.respawnPoint != null && this.respawnPoint.GetComponent<enemygenerator>() != null)
			{
				this.respawnPoint.GetComponent<enemygenerator>().respawn();
			}
		}
	}

	private void Lompat()
	{
		if (this.lompat)
		{
			if (nydusworm.scrBatFlap)
			{
				// The x velocity is zeroed and y is replaced; for example, a body falling at -3
				// moves up at exactly playerFlapPower.
				base.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, this.playerFlapPower);
			}
		}
	}

	private void leDebug()
	{
		if (nydusworm.scrBatFlap)
		{
			if (this.debug != null)
			{
				this.debug.text = string.Empty;
				string text = string.Empty;
				// Touch phases are exclusive, so the text is a single letter with a leading space,
				// for example " b" on a new touch.
				if (this.playerTouch.phase == TouchPhase.Ended)
				{
					text += " e";
				}
				if (this.playerTouch.phase == TouchPhase.Began)
				{
					text += " b";
				}
				if (this.playerTouch.phase == TouchPhase.Canceled)
				{
					text += " c";
				}
				if (this.playerTouch.phase == TouchPhase.Moved)
				{
					text += " m";
				}
				if (this.playerTouch.phase == TouchPhase.Stationary)
				{
					text += " s";
				}
				this.debug.text = text;
			}
		}
	}

	private void jumpBat()
	{
		if (Application.platform != RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Mouse0) && nydusworm.scrBatFlap)
		{
			this.Lompat();
		}
		// On Android, leDebug runs every frame while any touch exists, not only when a flap
		// starts.
		if (nydusworm.scrBatFlap && Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
		{
			this.playerTouch = Input.GetTouch(0);
			if (this.playerTouch.phase == TouchPhase.Began)
			{
				this.Lompat();
			}
			if (nydusworm.scrBatFlap)
			{
				this.leDebug();
			}
		}
	}
}
