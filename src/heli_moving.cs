/*
 * Keeps a helicopter moving between random waypoints while turning it to face the player.
 * Waypoints are the transforms under the object tagged heli_moving_container. On each arrival,
 * next_pt waits one second, picks a point different from the current one, and sets is_moving so
 * Update resumes movement.
 */
using UnityEngine;
using System.Collections;

public class heli_moving : MonoBehaviour {


	private Transform[] way_points;
	private GameObject player;

	private Vector3 current_target;

	private float speed = 8f;
	private float damping = 0.9f;
	private bool is_moving;
	private int current_pt = -1;
	private bool is_effect_called;
	private int frame_counter;

	private Vector3 final_target;

	// Use this for initialization
	void Start () {
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}
		get_trans_container ();


			StartCoroutine(next_pt());


	} // Update is called once per frame
	void Update () 
	{
		if (is_moving) 
		{
		Quaternion lookatRotation = Quaternion.LookRotation (player.transform.position- transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, lookatRotation, Time.deltaTime * damping);

				transform.position = Vector3.MoveTowards (transform.position, current_target, speed * Time.deltaTime);

				frame_counter++;
				// The distance test runs every fifth frame and ends the leg within 3.3 units, and
				// on the other frames only an exact arrival ends it.
				if (frame_counter >= 5) {
					frame_counter = 0;
					float distance = Vector3.Distance (transform.position, current_target);
					if (distance <= 3.3f) {
							is_moving = false;
							StartCoroutine (next_pt ());
					}
				} else {
			      if (transform.position == current_target) 
				  {
						is_moving = false;
						StartCoroutine (next_pt ());
				  }
				}
	   }
	}




	IEnumerator next_pt()
	{
		yield return new WaitForSeconds (1.0f);
		int rand_pt;

		do 
		{
			// GetComponentsInChildren also returns the container's own transform at index 0, and
			// the int Range excludes its upper bound, so picks come from indices 1 to Length-1.
			rand_pt = Random.Range (1, way_points.Length);

			if (rand_pt >= way_points.Length) {
				rand_pt = 0;
			}

		} while(rand_pt == current_pt);

		current_pt = rand_pt;

		current_target = way_points [current_pt].position;
		is_moving = true;

	}

	public void get_trans_container()
	{
		if (GameObject.FindGameObjectWithTag ("heli_moving_container") != null) {
			way_points = GameObject.FindGameObjectWithTag ("heli_moving_container").GetComponentsInChildren<Transform> ();
		} else {
			Debug.Log ("Heli Container Could not found");
		}

	}

}
