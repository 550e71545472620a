/*
 * Moves a card toward a target in coroutines that step once per physics update, optionally
 * spinning it about z and rescaling it, then snaps it to the target. Each public move call first
 * stops whatever motion is running. setConfig changes the duration and speeds used by later moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardMove : MonoBehaviour
{

	public AnimationCurve scaleCurve;
	public float duration = 0.5f;
	public float speedRotation = 0.5f;
	/// <summary>
	/// This is the distance in world units that Vector3.MoveTowards covers per step, and it is not
	/// scaled by frame time.
	/// </summary>
	public float speedMove = 0.5f;

	public void setConfig(float Duration, float SpeedRotation, float SpeedMove)
	{
		duration = Duration;
		speedRotation = SpeedRotation;
		speedMove = SpeedMove;
	}

	public void moveCardAndRotation(Vector3 posDes)
	{
		StopAllCoroutines();
		StartCoroutine(MoveRotation(posDes));
	}
	public void moveCardAndRotationAndScale(Vector3 posDes, Vector3 scaleDes)
	{
		StopAllCoroutines();
		StartCoroutine(MoveRotationScale(posDes, scaleDes));
	}

	public void moveCard(Vector3 posDes)
	{
		StopAllCoroutines();
		StartCoroutine(Move(posDes));
	}
	IEnumerator MoveRotationScale(Vector3 posDes, Vector3 scaleDes)
	{
		float time = 0;
		Vector3 localScaleStart = this.transform.localScale;

		while (time <= 1)
		{
			float scale = scaleCurve.Evaluate(time);
			time += Time.deltaTime / duration;
			float zCurrent = this.transform.rotation.z;
			// The curve value times speedRotation is the angle in degrees turned this step,
			// applied as a negative z rotation.
			zCurrent = scale * speedRotation;
			Vector3 rotation = new Vector3(0, 0, -zCurrent);
			this.transform.Rotate(rotation);

			Vector3 nextPosition = Vector3.MoveTowards(this.transform.position, posDes, speedMove);
			this.transform.position = nextPosition;

			float scaleDeltaX = Mathf.Abs(scaleDes.x - localScaleStart.x);
			float scaleDeltaY = Mathf.Abs(scaleDes.y - localScaleStart.y);

			scaleDeltaX *= scale;
			scaleDeltaY *= scale;

			Vector3 scaleToUp = new Vector3(1, 1, 1);
			// The x axis alone decides whether both axes grow or shrink. For example, a start of
			// 1, a target of 2 and a curve value of 0.5 give 1.5.
			if (scaleDes.x > localScaleStart.x)
			{
				scaleToUp = new Vector3(localScaleStart.x + scaleDeltaX,
					localScaleStart.y + scaleDeltaY,
					localScaleStart.z);
			}
			else
			{
				scaleToUp = new Vector3(localScaleStart.x - scaleDeltaX,
					localScaleStart.y - scaleDeltaY,
					localScaleStart.z);
			}
			this.transform.localScale = scaleToUp;

			yield return new WaitForFixedUpdate();
		}

		// The final snap leaves the card exactly at the target, with no rotation and at the target
		// scale, even if the steps fell short.
		this.transform.position = posDes;
		this.transform.rotation = Quaternion.identity;
		this.transform.localScale = scaleDes;
	}

	IEnumerator Move(Vector3 posDes)
	{
		// The card takes ten fixed steps of speedMove each; at 0.5 it covers at most 5 units, and
		// the final snap jumps any remaining distance.
		for (int i = 0; i < 10; i++)
		{
			Vector3 nextPosition = Vector3.MoveTowards(this.transform.position, posDes, speedMove);
			this.transform.position = nextPosition;

			yield return new WaitForFixedUpdate();
		}

		this.transform.position = posDes;
	}

	IEnumerator MoveRotation(Vector3 posDes)
	{
		float time = 0;

		while (time <= 1)
		{
			float scale = scaleCurve.Evaluate(time);
			time += Time.deltaTime / duration;
			float zCurrent = this.transform.rotation.z;
			zCurrent = scale * speedRotation;
			Vector3 rotation = new Vector3(0, 0, -zCurrent);
			this.transform.Rotate(rotation);

			Vector3 nextPosition = Vector3.MoveTowards(this.transform.position, posDes, speedMove);
			this.transform.position = nextPosition;

			yield return new WaitForFixedUpdate();
		}

		this.transform.position = posDes;
		this.transform.rotation = Quaternion.identity;
	}
}
