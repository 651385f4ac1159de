/*
 * Makes this object track stalk horizontally: each follow sets its local x from stalk's local x
 * while keeping the y and z captured at Start. tpScoreStalker and tpScoreStalkerChaser follow
 * every frame, and the latter also sets stalkingPlayer. tpStalkerEli waits until stalk's x reaches
 * its own and then follows. tpScoreStalkerProporsional keeps the starting horizontal gap on the
 * same side.
 */
using UnityEngine;

public class stalker : MonoBehaviour
{
	public string[] note;
	public byte type;
	public GameObject stalk;
	private Vector3 init;
	private float minusInit;
	private float kalikali;
	private Vector3 xdrive;
	[HideInInspector]
	public bool stalkingPlayer;
	[HideInInspector]
	public bool goFollow;

	public stalker()
	{
	}

	private void Start()
	{
		if (nydusworm.scrStalker)
		{
			if (this.type == nydusworm.tpScoreStalkerChaser)
			{
				this.initStalker();
			}
			if (this.type == nydusworm.tpScoreStalkerProporsional)
			{
				this.initStalker();
			}
			if (this.type == nydusworm.tpStalkerEli)
			{
				this.init = base.gameObject.transform.localPosition;
			}
			if (this.type == nydusworm.tpScoreStalker)
			{
				this.init = base.gameObject.transform.localPosition;
			}
		}
	}

	private void initStalker()
	{
		this.init = base.gameObject.transform.localPosition;
		// For example, with this object at x 2 and stalk at 5, the gap is 3 and the side is -1, so
		// when stalk reaches 8 this object moves to 5.
		this.minusInit = Mathf.Abs(base.gameObject.transform.localPosition.x - this.stalk.transform.localPosition.x);
		if (base.gameObject.transform.localPosition.x < this.stalk.transform.localPosition.x)
		{
			this.kalikali = -1f;
		}
		else
		{
			this.kalikali = 1f;
		}
	}

	private void Update()
	{
		if (nydusworm.scrStalker)
		{
			if (this.type == nydusworm.tpStalkerEli)
			{
				if (!this.goFollow)
				{
					if (this.stalk.transform.localPosition.x >= base.gameObject.transform.localPosition.x)
					{
						// Nothing here clears goFollow, so following continues after the trigger.
						this.goFollow = true;
					}
				}
				else
				{
					this.objectFollower(this.init, base.gameObject);
				}
			}
			if (this.type == nydusworm.tpScoreStalker)
			{
				this.objectFollower(this.init, base.gameObject);
			}
			if (this.type == nydusworm.tpScoreStalkerProporsional)
			{
				this.objectFollowerMinusShot(this.init, base.gameObject);
			}
			if (this.type == nydusworm.tpScoreStalkerChaser)
			{
				this.stalkingPlayer = true;
				this.objectFollower(this.init, base.gameObject);
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
	}

	private void objectFollowerMinusShot(Vector3 init, GameObject objek)
	{
		this.xdrive = init;
		this.xdrive.x = this.stalk.transform.localPosition.x + this.kalikali * this.minusInit;
		objek.transform.localPosition = this.xdrive;
	}

	private void objectFollower(Vector3 init, GameObject objek)
	{
		// Local positions are copied directly, so the x match holds only when both objects share a
		// coordinate space.
		this.xdrive = init;
		this.xdrive.x = this.stalk.transform.localPosition.x;
		objek.transform.localPosition = this.xdrive;
	}
}
