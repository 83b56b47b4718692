/*
 * Flies a drone from its spawn to a chosen start point, turns it to face the player, starts its
 * weapon and then hands control to drone_moving. It also tracks the drone's health and adds its
 * destruction to GameManager.drone_destroyed. Start picks the destination, Update flies and then
 * aims, and damage_is or explode remove the drone.
 */
using UnityEngine;
using UnityEngine.UI;


public class drone_controller : MonoBehaviour {

	Transform player ;
	bool flying ;

	int counter ;
	int frame_counter ;

	float damping = 0.9f;
	int speed = 8;

	bool need_rotation ;

	bool is_destroyed ;
	int total_health ;

	Transform destination ;

	public GameObject weapon ;
	public GameObject air_strike_explosion ;
	
	int my_pos_id = -1 ;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;

		class_of_trans destinations = GameObject.FindGameObjectWithTag ("drone_dest_first_pos").GetComponent<class_of_trans> ();

		int rand_id = 0 ;
		// my_pos_id stays -1 unless my_spawn_id ran before Start. A value of -1, or an index past
		// the array end, picks a random point, so a spawn id of 5 with 3 points falls back to
		// random.
		if (my_pos_id == -1 || my_pos_id >= destinations.trasn.Length) {
			rand_id = Random.Range (0, destinations.trasn.Length);
		} else {
			rand_id = my_pos_id ;
		}

		destination = destinations.trasn [rand_id];
		flying = true;
		total_health = 700;
	}

	// Update is called once per frame
	void Update () {
		// Flying and aiming are separate phases, and aiming only begins once the arrival check
		// below clears flying.
		if (flying) {
			Quaternion flight_rot = Quaternion.LookRotation ((destination.position-transform.position));
			transform.rotation = Quaternion.Slerp (transform.rotation, flight_rot, 0.03f);
			transform.Translate (Vector3.forward * speed * Time.deltaTime);
			need_rotation = true ;
		} else {

			if (need_rotation) {

				Quaternion target_rot = Quaternion.LookRotation((player.position-transform.position));
				transform.rotation = Quaternion.Slerp(transform.rotation, target_rot, 0.06f);

				Vector3 direction_to_player = (player.position - transform.position ).normalized ;
				float dot_product = Vector3.Dot(direction_to_player, transform.forward);
				// A dot above 0.1 means the player is within about 84 degrees of straight ahead,
				// so the drone snaps the rest of the way.
				if (dot_product > 0.1f) {
					transform.LookAt (player.position);
					// Drone is now looking at the boat
					need_rotation = false ;

					// Fire the drones weapon now (if needed);
					if (weapon != null) {
						weapon.SendMessage ("start_firing");
						

						// This is the hand-off: drone_moving starts wandering and this script
						// stops updating. Without a weapon, the drone just keeps hovering while
						// facing the player.
						GetComponent<drone_moving> ().enabled = true;
						gameObject.GetComponent<drone_controller>().enabled = false ;
					}
				}

			} 
			return ;
		}
		counter += 1 ;
			
		// The distance check is skipped for the first six flying frames.
		if (counter >= 7) {
			float dist = Vector3.Distance (transform.position, destination.position);
			if (dist < 2f) {
				flying = false;
			}
		}

	}


	public void explode(){
		if (!is_destroyed) {
			is_destroyed = true ;		// So the drone is not counted more than once on the hit count display
			GameManager.drone_destroyed += 1 ;
			Destroy (gameObject);
		}
	}




	public void damage_is(int damage_amount){
		if(is_destroyed){
			return ;
		}

		total_health -= damage_amount ;

		// Destruction needs health below zero, so exactly 700 damage leaves 0 and one more point
		// destroys the drone.
		if (total_health < 0 && (! is_destroyed)) {
			is_destroyed = true ; 		// So the drone is not counted more than once on the hit count display
			GameManager.drone_destroyed += 1 ;
			if(air_strike_explosion != null){
				Instantiate(air_strike_explosion , transform.position , Quaternion.identity);
			}
			Destroy (gameObject) ;
		}

	}


	/// <summary>
	/// This must run before Start to choose the destination index.
	/// </summary>
	public void my_spawn_id(int id){
		my_pos_id = id ;
	}


}
