/*
 * Reloads a scene on click: type tpDefault with scrRetry loads nydusworm.Level1, and tpRetryRemake
 * with scrRetryRemake reloads the scene that is currently loaded.
 */
using UnityEngine;

public class retry : MonoBehaviour
{
	public string[] note;
	public byte type;

	public retry()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		if (nydusworm.scrRetry && this.type == nydusworm.tpDefault)
		{
			this.retryC();
		}
		if (nydusworm.scrRetryRemake && this.type == nydusworm.tpRetryRemake)
		{
			this.retryD(Application.loadedLevelName);
		}
	}

	private void retryD(string levelName)
	{
		Application.LoadLevel(levelName);
	}

	private void retryC()
	{
		Application.LoadLevel(nydusworm.Level1);
	}
}
