/*
 * Handles score collection, saved currency and item purchases, chosen by type and all gated by
 * nydusworm.scrScoreModeExtra. tpCollectScore counts collisions with score-tagged objects,
 * destroys them and mirrors the count into a TextMesh and killerQueen.scoremy. Every
 * nydusworm.intervalStory collects, it calls the boss generator or shows storyMode[0].
 * tpDisplayTotal shows the saved total. tpBeliBarang is a buy button that deducts harga from that
 * total, raises the item's count in the JSON item map saved in PlayerPrefs and hands over to
 * equipButton. Item map edits go through nydusworm.initDestroyer, updateDestroyer and
 * commitDestroyer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class scoreMode : MonoBehaviour
{
	public string[] note;
	public GameObject scoreObject;
	public GameObject barangYangDijual;
	[HideInInspector]
	public eId barangYangDijualId;
	public byte type;
	public GameObject[] storyMode;
	public GameObject equipButton;
	public GameObject publisherScore;
	private int score;
	/// <summary>
	/// Price in units of the saved total under strtotalscore, also shown in textMesh_harga.
	/// </summary>
	public int harga;
	private scoreMode scoreSource;
	private TextMesh tm;
	public TextMesh textMesh_harga;
	private killerQueen scorePublisher;
	public GameObject generateTheBoss;
	private generateObject bossGenerator;
	/// <summary>
	/// Collects since the last boss; only the boss path resets it.
	/// </summary>
	private int storyCounter;
	private Dictionary<string, object> dict;
	private Dictionary<string, object>.Enumerator target;
	private string json;
	private bool showHasil = true;

	public scoreMode()
	{
	}

	private void Start()
	{
		if (nydusworm.scrScoreModeExtra)
		{
			if (nydusworm.scrIntervalStoryTester && this.type == nydusworm.tpCollectScore)
			{
				// Only score starts at 99; storyCounter still starts at 0, so the interval timing
				// is unchanged.
				this.score = 99;
			}
			if (this.type == nydusworm.tpSaveScore)
			{
				this.scoreSource = this.scoreObject.GetComponent<scoreMode>();
			}
			if (this.type == nydusworm.tpCollectScore)
			{
				this.tm = this.scoreObject.GetComponent<TextMesh>();
				this.tm.text = this.score.ToString();
				this.scorePublisher = this.publisherScore.GetComponent<killerQueen>();
				if (nydusworm.scrBossMonster)
				{
					try
					{
						// If generateTheBoss is unassigned, this throws and bossGenerator stays
						// null.
						this.bossGenerator = this.generateTheBoss.GetComponent<generateObject>();
					}
					catch (Exception)
					{
					}
				}
			}
			if (this.type == nydusworm.tpDisplayTotal)
			{
				if (PlayerPrefs.HasKey(nydusworm.strtotalscore))
				{
					this.tm = this.scoreObject.GetComponent<TextMesh>();
					this.tm.text = PlayerPrefs.GetInt(nydusworm.strtotalscore) + " " + nydusworm.strMataUang;
				}
			}
			if (this.type == nydusworm.tpBeliBarang)
			{
				this.barangYangDijualId = this.barangYangDijual.GetComponent<eId>();
				this.tm = this.scoreObject.GetComponent<TextMesh>();
				if (this.textMesh_harga != null)
				{
					this.textMesh_harga.text = this.harga.ToString();
				}
			}
		}
	}

	public eId getBarangYangDijualeID()
	{
		return this.barangYangDijual.GetComponent<eId>();
	}

	/// <summary>
	/// Unlocks an item without charging: the entry named unlockTitle goes from "0" to "1", and any
	/// other count is left alone. Counts are stored as strings, so a non-numeric value makes
	/// int.Parse throw.
	/// </summary>
	public void beliBarang(string unlockTitle)
	{
		if (PlayerPrefs.HasKey(nydusworm.strallPlayerItem) && nydusworm.scrBuyItem)
		{
			this.dict = (JsonReader.Deserialize(PlayerPrefs.GetString(nydusworm.strallPlayerItem)) as Dictionary<string, object>);
			// The enumerator is stepped by hand for exactly Count items. Edits are staged through
			// updateDestroyer instead of being written into dict while it is being enumerated.
			this.target = this.dict.GetEnumerator();
			if (nydusworm.scrJsonModeBannedUpdate)
			{
				nydusworm.initDestroyer(this.dict.Count);
			}
			for (int i = 0; i < this.dict.Count; i++)
			{
				this.target.MoveNext();
				if (this.target.Current.Key == unlockTitle)
				{
					if (nydusworm.scrJsonModeBannedUpdate)
					{
						int owned = int.Parse(this.target.Current.Value as string);
						if (owned == 0)
						{
							string newValue = (int.Parse(this.target.Current.Value as string) + 1).ToString();
							nydusworm.updateDestroyer(this.target.Current.Key, newValue);
						}
					}
					break;
				}
			}
			if (nydusworm.scrJsonModeBannedUpdate)
			{
				this.dict = nydusworm.commitDestroyer(this.dict);
			}
			// The map is written back even when no key matched.
			this.json = JsonWriter.Serialize(this.dict);
			PlayerPrefs.SetString(nydusworm.strallPlayerItem, this.json);
			PlayerPrefs.Save();
		}
	}

	private void OnMouseDown()
	{
		if (nydusworm.scrScoreModeExtra)
		{
			if (this.type == nydusworm.tpBeliBarang)
			{
				bool canBuy = true;
				if (nydusworm.scrEquipCharging)
				{
					// This is only checked under scrEquipCharging; for example, a total of 30 and
					// a harga of 50 give -20, so the purchase is refused.
					if (PlayerPrefs.GetInt(nydusworm.strtotalscore) - this.harga < 0)
					{
						canBuy = false;
					}
				}
				if (canBuy)
				{
					if (PlayerPrefs.HasKey(nydusworm.strtotalscore))
					{
						PlayerPrefs.SetInt(nydusworm.strtotalscore, PlayerPrefs.GetInt(nydusworm.strtotalscore) - this.harga);
						PlayerPrefs.Save();
						// tm was set to scoreObject's TextMesh in Start for this type.
						this.tm.text = PlayerPrefs.GetInt(nydusworm.strtotalscore) + " " + nydusworm.strMataUang;
					}
					if (PlayerPrefs.HasKey(nydusworm.strallPlayerItem) && nydusworm.scrBuyItem)
					{
						this.dict = (JsonReader.Deserialize(PlayerPrefs.GetString(nydusworm.strallPlayerItem)) as Dictionary<string, object>);
						this.target = this.dict.GetEnumerator();
						if (nydusworm.scrJsonModeBannedUpdate)
						{
							nydusworm.initDestroyer(this.dict.Count);
						}
						for (int i = 0; i < this.dict.Count; i++)
						{
							this.target.MoveNext();
							if (this.target.Current.Key == this.getBarangYangDijualeID().name)
							{
								if (nydusworm.scrJsonModeBannedUpdate)
								{
									// Unlike beliBarang, this raises the count whatever its value;
									// for example, "1" becomes "2".
									string newValue = (int.Parse(this.target.Current.Value as string) + 1).ToString();
									nydusworm.updateDestroyer(this.target.Current.Key, newValue);
								}
								break;
							}
						}
						if (nydusworm.scrJsonModeBannedUpdate)
						{
							this.dict = nydusworm.commitDestroyer(this.dict);
							Debug.Log("[dict] " + this.dict);
						}
						this.json = JsonWriter.Serialize(this.dict);
						Debug.Log("[leon] " + this.json);
						PlayerPrefs.SetString(nydusworm.strallPlayerItem, this.json);
						PlayerPrefs.Save();
					}
					if (nydusworm.scrScoreModeExtra)
					{
						// The buy button hides itself, and equipButton is shown, restarted, given
						// setvalueItem(true) and clicked, in that order.
						base.gameObject.active = false;
						this.equipButton.active = true;
						this.equipButton.GetComponent<equipItem>().restart();
						this.equipButton.GetComponent<equipItem>().setvalueItem(true);
						this.equipButton.GetComponent<equipItem>().klikButton();
					}
				}
			}
		}
	}

	private void Update()
	{
	}

	private void showScore()
	{
		Debug.Log("score " + this.scoreSource.score);
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (nydusworm.scrScoreModeExtra)
		{
			if (this.type == nydusworm.tpCollectScore)
			{
				if (coll.gameObject.tag == nydusworm.strScore)
				{
					this.score++;
					this.storyCounter++;
					if (nydusworm.scrIntervalStory)
					{
						if (nydusworm.scrBossMonster || nydusworm.scrNoBossMonster)
						{
							// With an intervalStory of 5, collects 5, 10 and 15 give remainder 0,
							// and the boss path also resets storyCounter. storyMode[0] is shown on
							// those collects and hidden on the next one. An intervalStory that
							// converts to 0 makes the modulo throw.
							int remainder = this.storyCounter % Convert.ToInt32(nydusworm.intervalStory);
							if (remainder == 0)
							{
								if (nydusworm.scrBossMonster)
								{
									this.bossGenerator.BossTime();
									this.storyCounter = 0;
								}
								if (nydusworm.scrNoBossMonster)
								{
									this.storyMode[0].active = true;
								}
							}
							else if (nydusworm.scrNoBossMonster)
							{
								this.storyMode[0].active = false;
							}
						}
					}
					UnityEngine.Object.Destroy(coll.gameObject);
					if (this.tm != null)
					{
						this.tm.text = this.score.ToString();
					}
					if (this.scorePublisher != null)
					{
						this.scorePublisher.scoremy = this.score.ToString();
					}
				}
			}
			if (this.type == nydusworm.tpSaveScore)
			{
				// showHasil makes tpSaveScore log the source score on the first collision only.
				if (this.showHasil)
				{
					this.showHasil = false;
					this.showScore();
				}
			}
		}
	}
}
