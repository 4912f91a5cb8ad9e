/*
 * Groups the Rigidbody2D parts of a jointed figure into one Limb record each, so they can be read
 * and driven together. UpdateLimbs has each record sample its transform and keep the change since
 * its previous sample. SetVelocityX and SetVelocityY overwrite one velocity component on twelve
 * parts at once. The jetpack record is held but left out of all three group methods.
 */
using UnityEngine;

[System.Serializable]
public class BodyInfo
{
		public Limb head;
		public Limb body;
		public Limb shoulderL;
		public Limb shoulderR;
		public Limb forearmL;
		public Limb forearmR;
		public Limb thighL;
		public Limb thighR;
		public Limb legL;
		public Limb legR;
		public Limb footL;
		public Limb footR;
		public Limb jetpack;
		
		public virtual void  UpdateLimbs ()
		{
		head.SetLimb();
		body.SetLimb();
		shoulderL.SetLimb();
		shoulderR.SetLimb();
		forearmL.SetLimb();
		forearmR.SetLimb();
		thighL.SetLimb();
		thighR.SetLimb();
		legL.SetLimb();
		legR.SetLimb();
		footL.SetLimb();
		footR.SetLimb();
		
		}
		
		public virtual void  SetVelocityX (float val)
		{
    	// Rigidbody2D.velocity hands back a Vector2 copy, so each part's velocity is read, its x
    	// changed and the whole vector written back, keeping y.
    	Vector2 tmp;
    tmp = head.limb.velocity;
    tmp.x = val;
    head.limb.velocity = tmp;
    tmp = body.limb.velocity;
    tmp.x = val;
    body.limb.velocity = tmp;
    tmp = shoulderL.limb.velocity;
    tmp.x = val;
    shoulderL.limb.velocity = tmp;
    tmp = shoulderR.limb.velocity;
    tmp.x = val;
    shoulderR.limb.velocity = tmp;
    tmp = forearmL.limb.velocity;
    tmp.x = val;
    forearmL.limb.velocity = tmp;
    tmp = forearmR.limb.velocity;
    tmp.x = val;
    forearmR.limb.velocity = tmp;
    tmp = thighL.limb.velocity;
    tmp.x = val;
    thighL.limb.velocity = tmp;
    tmp = thighR.limb.velocity;
    tmp.x = val;
    thighR.limb.velocity = tmp;
    tmp = legL.limb.velocity;
    tmp.x = val;
    legL.limb.velocity = tmp;
    tmp = legR.limb.velocity;
    tmp.x = val;
    legR.limb.velocity = tmp;
    tmp = footL.limb.velocity;
    tmp.x = val;
    footL.limb.velocity = tmp;
    tmp = footR.limb.velocity;
    tmp.x = val;
    footR.limb.velocity = tmp;
		
		}
		
		public virtual void  SetVelocityY (float val)
		{
    // Same read, change and write back as SetVelocityX, replacing only y; a part moving at (3, -5)
    // with val 0 ends at (3, 0).
    Vector2 tmp;
    tmp = head.limb.velocity;
    tmp.y = val;
    head.limb.velocity = tmp;
    tmp = body.limb.velocity;
    tmp.y = val;
    body.limb.velocity = tmp;
    tmp = shoulderL.limb.velocity;
    tmp.y = val;
    shoulderL.limb.velocity = tmp;
    tmp = shoulderR.limb.velocity;
    tmp.y = val;
    shoulderR.limb.velocity = tmp;
    tmp = forearmL.limb.velocity;
    tmp.y = val;
    forearmL.limb.velocity = tmp;
    tmp = forearmR.limb.velocity;
    tmp.y = val;
    forearmR.limb.velocity = tmp;
    tmp = thighL.limb.velocity;
    tmp.y = val;
    thighL.limb.velocity = tmp;
    tmp = thighR.limb.velocity;
    tmp.y = val;
    thighR.limb.velocity = tmp;
    tmp = legL.limb.velocity;
    tmp.y = val;
    legL.limb.velocity = tmp;
    tmp = legR.limb.velocity;
    tmp.y = val;
    legR.limb.velocity = tmp;
    tmp = footL.limb.velocity;
    tmp.y = val;
    footL.limb.velocity = tmp;
    tmp = footR.limb.velocity;
    tmp.y = val;
    footR.limb.velocity = tmp;
		
		}
	
	[System.Serializable]
	public class Limb
	{
			public Vector3 position;
			public float rotation;
			public Vector3 deltaPosition;
			public float deltaRotation;
			public Rigidbody2D limb;
			
			public virtual void  SetLimb ()
			{
			// Deltas are taken before position and rotation are overwritten, so they hold the
			// change since the previous call; x going from 1.0 to 1.5 gives a deltaPosition.x of
			// 0.5. Rotation uses eulerAngles.z, which lies in 0 to 360, so a turn from 359 to 1
			// degree shows as -358.
			deltaPosition = limb.transform.position - position;
			deltaRotation = limb.transform.eulerAngles.z - rotation;
			position = limb.transform.position;
			rotation = limb.transform.eulerAngles.z;
			
			}
	}
}
