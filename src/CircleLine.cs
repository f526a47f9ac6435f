/*
 * Launches the rigidbody along the offset from itself toward fireTrans and traces its path with
 * the LineRenderer, adding a fixed corner point at each mirror hit while the last point follows
 * the object.
 */
using UnityEngine;

public class CircleLine : MonoBehaviour
{
	private void Start()
	{
		myRb = GetComponent<Rigidbody2D>();
		Vector2 velo = GetVelo(fireTrans.position, transform.position);
		// The offset is not normalized, so speed grows with distance: an offset of (2,0) and
		// moveSpeed 1 give velocity (6,0).
		myRb.velocity = velo * moveSpeed * 3f;
		line.SetPosition(0, transform.position);
	}

	private void Update()
	{
		line.SetPosition(line.positionCount - 1, transform.position);
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.CompareTag("mirror"))
		{
			// Pins the current end at the hit spot, then appends a new end that Update keeps
			// moving.
			line.SetPosition(line.positionCount - 1, transform.position);
			line.positionCount++;
			line.SetPosition(line.positionCount - 1, transform.position);
		}
	}

	private Vector2 GetVelo(Vector2 vec1, Vector2 vec2)
	{
		float x = vec1.x - vec2.x;
		float y = vec1.y - vec2.y;
		return new Vector2(x, y);
	}

	public Transform fireTrans;

	private Rigidbody2D myRb;

	public float moveSpeed;

	public LineRenderer line;
}
