using UnityEngine;

/// <summary>
/// Cheap physics for one falling coin: while act is set, it falls under a constant gravity and
/// spins about its axis.
/// </summary>
public class CheapPhysics : MonoBehaviour
{
	public bool act;
	// Carries a coin some 300 units, fifteen coin widths, in about 1.2 seconds.
	public Vector3 gravity = new Vector3( 0.0f, -400.0f, 0.0f );
	private Vector3 velocity;
	private Vector3 rotAxis;
	private float rotSpeed;
	private float angle;

	public void SetPos( Vector3 pos )
	{
		transform.position = pos;
		velocity = Vector3.zero;
		act = true;
	}

	/// <summary>
	/// The spin speed is in degrees a second.
	/// </summary>
	public void SetRot( Vector3 axis, float speed )
	{
		rotAxis = axis;
		rotSpeed = speed;
	}

	void Update()
	{
		if( act ) {
			velocity += gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
			angle += rotSpeed * Time.deltaTime;
			transform.rotation = Quaternion.AngleAxis( angle, rotAxis );
		}
	}
}
