/*
 * Pages through storyList on each click or new touch, hiding every entry and showing the next;
 * reset() starts again from the first entry and hides backbutton.
 */
using UnityEngine;

public class storyMode : MonoBehaviour
{
	private int startStory;
	public GameObject[] storyList;
	public GameObject backbutton;
	private Touch playerTouch;

	public storyMode()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (nydusworm.scrStory)
		{
			this.showStory();
		}
	}

	public void reset()
	{
		this.startStory = 0;
		this.backbutton.active = false;
	}

	private void showStory()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Mouse0))
			{
				this.showStoryExecutioner();
			}
		}
		else if (Input.touchCount > 0)
		{
			this.playerTouch = Input.GetTouch(0);
			if (this.playerTouch.phase == TouchPhase.Began)
			{
				this.showStoryExecutioner();
			}
		}
	}

	private void showStoryExecutioner()
	{
		// With three entries, taps show 0, 1 and 2, backbutton appears with entry 2, and further
		// taps keep showing entry 2. An empty storyList makes the index -1.
		if (this.startStory >= this.storyList.Length - 1)
		{
			this.backbutton.active = true;
			this.startStory = this.storyList.Length - 1;
		}
		foreach (GameObject story in this.storyList)
		{
			story.active = false;
		}
		this.storyList[this.startStory].active = true;
		this.startStory++;
	}
}
