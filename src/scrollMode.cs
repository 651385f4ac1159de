/*
 * Drag-to-scroll. On each drag, the tpDefault instance moves pointerMouse's local y to the mouse's
 * screen y, then shifts objekGeser by the pointer's penjumlahan times nydusworm.geser. The
 * pointer's own instance, type tpObjekPenggeser, sets penjumlahan each frame to 1, -1 or 0,
 * depending on whether its y rose, fell or stayed the same since the last frame.
 */
using UnityEngine;

public class scrollMode : MonoBehaviour
{
	public string[] note;
	public GameObject pointerMouse;
	public GameObject objekGeser;
	private Vector3 vert;
	private float lel;
	public byte type;
	private float lastY;
	private bool isScrolling;
	[HideInInspector]
	public float penjumlahan;
	public float batasBawah;
	public float batasAtas;
	
    public scrollMode()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (nydusworm.scrScroll)
		{
			this.trackPointer();
		}
	}

	private void OnMouseDrag()
	{
		if (nydusworm.scrScroll)
		{
			this.Scroll();
		}
	}

	private void trackPointer()
	{
		if (this.type == nydusworm.tpObjekPenggeser)
		{
			// lastY is compared before it is updated, so a single still frame sets the direction
			// to 0 and stops scrolling.
			if (base.gameObject.transform.localPosition.y == this.lastY)
			{
				this.penjumlahan = 0f;
				this.isScrolling = false;
			}
			else
			{
				this.isScrolling = true;
				if (nydusworm.scrScroll)
				{
					if (base.gameObject.transform.localPosition.y > this.lastY)
					{
						this.penjumlahan = 1f;
					}
					else if (base.gameObject.transform.localPosition.y < this.lastY)
					{
						this.penjumlahan = -1f;
					}
				}
			}
			this.lastY = base.gameObject.transform.localPosition.y;
		}
	}

	private void Scroll()
	{
		if (this.type == nydusworm.tpDefault)
		{
			this.vert = this.pointerMouse.transform.localPosition;
			this.vert.y = Input.mousePosition.y;
			this.pointerMouse.transform.localPosition = this.vert;
			if (this.pointerMouse.GetComponent<scrollMode>() != null)
			{
				this.vert = this.objekGeser.transform.localPosition;
				this.vert.y += this.pointerMouse.GetComponent<scrollMode>().penjumlahan * nydusworm.geser;
				bool canMove = true;
                if (nydusworm.scrLimitSistemScroll)
                {
                    // The bounds are inclusive, and a step past them is dropped whole, so the
                    // target can stop short of a bound; setting both bounds to 0 turns the limit
                    // off. For example, with bounds of -5 and 0 and a geser of 0.5, a y of -4.8
                    // would go to -5.3, so the step is refused.
                    if (this.vert.y < this.batasBawah || this.vert.y > this.batasAtas)
                    {
                        canMove = false;
                    }
                    if (this.batasBawah == 0f && this.batasAtas == 0f)
                    {
                        canMove = true;
                    }

                }
                if (canMove)
                {
                    this.objekGeser.transform.localPosition = this.vert;
                }
            }
		}
	}
}
