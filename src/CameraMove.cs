/*
 * Each frame, eases the camera toward a target built from the "User" object's x and z, scaled by
 * factor and offset back by beginZ, at a fixed height of normalPosition.y. If no User exists, the
 * camera snaps to normalPosition.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	public float beginZ;
	public Vector2 factor;
	public Vector2 speed;
	public Vector3 normalPosition;

	private GameObject user;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (user == null)
			user = GameObject.Find("User");

		if (user == null)
		{
			transform.position = normalPosition;
			return;
		}

		Vector3 need = new Vector3(user.transform.position.x * factor.x, normalPosition.y, user.transform.position.z * factor.y - beginZ);
		Vector3 cur = transform.position;
		// Each axis moves by at most speed * deltaTime and never past the target; for example, a
		// gap of 0.3 with a step of 0.5 moves 0.3.
		if (cur.x < need.x)
			cur.x += Mathf.Min(speed.x * Time.deltaTime, need.x - cur.x);
		if (cur.x > need.x)
			cur.x -= Mathf.Min(speed.x * Time.deltaTime, cur.x - need.x);
		if (cur.z < need.z)
			cur.z += Mathf.Min(speed.y * Time.deltaTime, need.z - cur.z);
		if (cur.z > need.z)
			cur.z -= Mathf.Min(speed.y * Time.deltaTime, cur.z - need.z);
		transform.position = cur;
	}
}
