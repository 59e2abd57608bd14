/*
 * Turns a unit and moves it on each call of Move: when CanMove is true, it always moves forward at
 * MoveSpeed while steering toward the given direction, and when CanMove is false it does nothing.
 */
using UnityEngine;

public class AIMovement : MonoBehaviour
{

	//--------------------------------------------Internal Components--------------------------------------------------
	private Transform Self;

	[HideInInspector] public float MoveSpeed;
	//--------------------------------------------------------------------------------------------------------
	// Turning
	//--------------------------------------------------------------------------------------------------------
	private float m_TurnAmount;
	private Vector3 m_GroundNormal = Vector3.up;
	//--------------------------------------------------------------------------------------------------------

	//--------------------------------------------------------------------------------------------------------
	// Core Sequence
	//--------------------------------------------------------------------------------------------------------
	private void Start()
	{
		Self = GetComponent<Transform>();
	}

	/// <summary>
	/// Self is set in Start, so Move needs Start to have run first.
	/// </summary>
	public void Move(Vector3 Rotation, bool CanMove)
	{
		if (CanMove)
		{
			if (Rotation.magnitude > 1f)
			{
				Rotation.Normalize();
			}
			Rotation = transform.InverseTransformDirection(Rotation);
			Rotation = Vector3.ProjectOnPlane(Rotation, m_GroundNormal);
			// Signed angle in radians from local forward to the flattened direction; a direction
			// straight to the right gives atan2(1, 0) ≈ 1.57.
			m_TurnAmount = Mathf.Atan2(Rotation.x, Rotation.z);
			//----------
			Self.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
			// The radian turn is scaled by 500 and used as degrees per second, so that right turn
			// rotates at about 785 degrees per second.
			Self.Rotate(0f, m_TurnAmount * 500f * Time.deltaTime, 0f);
		}
	}
	//--------------------------------------------------------------------------------------------------------
}
