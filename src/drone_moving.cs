/*
 * Moves a drone between random waypoints while it keeps turning toward the player. Start collects
 * the waypoints and starts next_pt, which waits one second, sets a new target and sets is_moving.
 * Update then moves toward that target and, on arrival, clears is_moving and starts next_pt again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class drone_moving : MonoBehaviour {

	Transform[] way_points;
	int current_pt = -1;

	float speed = 5 ;

	GameObject player ;
	Vector3 current_target ;
	bool is_moving ;
	bool is_effect_called ;

	int frame_counter ;

	float damping = 0.9f ;

	Vector3 final_target ;

	// Use this for initialization
	void Start () {
		
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}

		get_trans_container();
		StartCoroutine (next_pt ());
	}
	
	// Update is called once per frame
	void Update () {
		// is_moving is cleared before each restart, so the coroutine is not started again on the
		// later frames of its one-second wait.
		if (is_moving == true) {	 
			Quaternion target_rot = Quaternion.LookRotation (player.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, target_rot, Time.deltaTime * damping);

			transform.position = Vector3.MoveTowards (transform.position, current_target, speed * Time.deltaTime);

			frame_counter += 1;
			// On every fifth frame, arrival counts within 3.3 units. On other frames it needs an
			// exact match, which MoveTowards gives once it reaches the target.
			if (frame_counter >= 5) {
				frame_counter = 0;

				float dist = Vector3.Distance (transform.position, current_target);
				if (dist <= 3.3f) {
					is_moving = false;
					StartCoroutine (next_pt ());
				}
			} else {
				if (transform.position == current_target) {
					is_moving = false;
					StartCoroutine (next_pt ());
				}
			}
		}
	}


	IEnumerator next_pt()
	{
		yield return new WaitForSeconds (1);

		int rand_pt ;
		do{
			// The int overload excludes the maximum, so this draws from 1 to Length-1 and skips
			// index 0, which holds the container's own transform. The loop redraws until the
			// result differs from the current point.
			rand_pt = Random.Range (1, way_points.Length);
			if (rand_pt >= way_points.Length) {
				rand_pt = 0;
			}
		}while(rand_pt == current_pt);

		current_pt = rand_pt ;


		current_target = way_points [current_pt].position;
		is_moving = true;

	}



	public void get_trans_container()
	{
		if (GameObject.FindGameObjectWithTag ("drone_moving_container") != null) {
			// The result also includes the container's own Transform first, along with every
			// nested child.
			way_points = GameObject.FindGameObjectWithTag ("drone_moving_container").GetComponentsInChildren<Transform> ();
		} else {
			Debug.Log ("Drone Container Could not found");
		}
	}

	
}
