/*
 * Flies the helicopter to a destination, turns it toward the player, starts its weapon, and tracks
 * its health until it is destroyed. Start picks the destination from a tagged class_of_trans list,
 * using the index given through my_spawn_id when it is in range and a random one otherwise.
 * damage_is and explode share the is_destroyed flag, so GameManager.heli_destroyed is incremented
 * once per helicopter.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour {

	private Transform player;
	private bool flying;
	private bool start_moving;
	private int counter;

	private int frame_counter;
	private bool need_rotation;

	public GameObject weapon;
	public Animation heli_moving_anim;

	private int total_health;
	private bool is_destroyed;

	private float damping = 0.9f;
	private int speed = 20;
	private Transform destination;

	public GameObject air_strike_explosion;

	private int my_pos_id = -1;



	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		class_of_trans destinations = GameObject.FindGameObjectWithTag ("heli_dest_pos").GetComponent<class_of_trans> ();
		int rand_id;
		// -1 means no index was given, and an index past the end of trasn also falls back to a
		// random pick.
		if (my_pos_id == -1 || my_pos_id >= destinations.trasn.Length)
			rand_id = Random.Range (0, destinations.trasn.Length); 
		else
			rand_id = my_pos_id;
				


		destination = destinations.trasn [rand_id];
		flying = true;

		total_health = 1500;
	} // Update is called once per frame
	void Update () {



		if (start_moving) {
			heli_moving_anim.CrossFade ("heli_animation", 0.01f);
		}


		if (flying) {
			Quaternion lookatRotation = Quaternion.LookRotation (destination.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, lookatRotation, 0.03f);
			transform.Translate (Vector3.forward * speed * Time.deltaTime);

			need_rotation = true;

		} else {
			
			if (need_rotation) {
			
				Quaternion lookatRotation = Quaternion.LookRotation (player.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, lookatRotation, 0.06f);



				Vector3 direction_to_target = (player.position - transform.position).normalized;
				float dot_product = Vector3.Dot (direction_to_target, transform.forward);
				// Both vectors are unit length, so a dot above 0.5 means the player is within 60
				// degrees of forward, and the heli then snaps the rest of the way and stops
				// turning.
				if (dot_product > 0.5f) {
					transform.LookAt (player.position);
					need_rotation = false;
				
					if (weapon != null) {
						start_moving = true;
						weapon.SendMessage ("start_firing");
					}
				}
			}

		
			return;

		}
		counter++;

		// counter is never reset, so the arrival check is skipped for the first 6 flying frames
		// and then runs every frame.
		if (counter >= 7) {
				float target_distance = Vector3.Distance (transform.position, destination.position);

			if (target_distance < 2.0f) {
					flying = false;
				}
		}

	}

	public void explode()
	{
		if (!is_destroyed) {
			is_destroyed = true;
			GameManager.heli_destroyed++;

			Destroy (gameObject);

		}
	}




	public void damage_is(int damage_amount)
	{
		if (is_destroyed)
			return;
		
		total_health -= damage_amount;
		// With 1500 health, two hits of 750 leave it at exactly 0 and still alive, and one more
		// point of damage destroys it.
		if (total_health < 0) {
			if (!is_destroyed) {
				is_destroyed = true;
				GameManager.heli_destroyed++;

				if(air_strike_explosion != null)
					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);
				
				Destroy (gameObject);
			}
		}
	}

	public void my_spawn_id(int id)
	{
		my_pos_id = id;
	}
}
