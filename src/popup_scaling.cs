/*
 * Pops an object from initial_scale_factor toward final_scale_factor along an animation curve each
 * time it is enabled. The next_obj objects are activated once the progress value incrementStep
 * reaches 1. Progress advances by a fixed step while time is nearly stopped, by elapsed time over
 * the hit sound's length when sound-driven, or by speed otherwise. Sound-driven pops spawn
 * sound_end_effect once, at 30% progress.
 */
using UnityEngine;

public class popup_scaling : MonoBehaviour
{

	public AnimationCurve curve;

	private Vector3 targetToReach= new Vector3(0,0,0);
	private Vector3 currentPosition= new Vector3(0,0,0);
	[HideInInspector]
	public float incrementStep = 0;
	private Transform thisTransform;
	
	[Range(0f,1f)]
	public float speed=1f;
	public bool QuickSlideOnEnable = true;
	public Vector3 quickSlideDistance = new Vector3(-200f,0f,0f);
	public GameObject[] next_obj;
	bool once = false;
	bool effect_spawned = false;
	private bool first_time = true;

	Vector3 start_scale,final_scale;
	public float initial_scale_factor;
	public float final_scale_factor;
	public float instantiate_z_pos = -22f;
	public bool is_sound_depended = false;
	public AudioClip hit_sound;
	AudioSource sound_player;
	float sound_time;
	public GameObject sound_end_effect;

	void OnEnable ()
	{
		// OnEnable runs before Start on the first activation, so first-time setup is left to Start
		// and only later re-enables reset here.
		if (this.first_time) {
			return;
		}
		once = false;
		effect_spawned = false;
		if (next_obj.Length > 0) {
			foreach (GameObject go in next_obj) {
				go.SetActive (false);
			}
		}
		thisTransform = GetComponent<Transform>();
		targetToReach=thisTransform.position;
		if (QuickSlideOnEnable == true) {

			transform.localScale = new Vector3 (initial_scale_factor, initial_scale_factor, initial_scale_factor);
			incrementStep = 0;
			if (is_sound_depended && !GameManager1.isSoundMute) {
				sound_player = GetComponent<AudioSource> ();
				sound_player.PlayOneShot (hit_sound, 1f);
				sound_time = hit_sound.length;
				once = false;
			}
		}
	}

	void Start ()
	{
		first_time = false;
		once = false;
		if (next_obj.Length > 0) {
			foreach (GameObject go in next_obj) {
				go.SetActive (false);
			}
		}

		if (QuickSlideOnEnable == true) {
			
			transform.localScale = new Vector3 (initial_scale_factor, initial_scale_factor, initial_scale_factor);
			incrementStep = 0;
			if (is_sound_depended && !GameManager1.isSoundMute) {
				sound_player = GetComponent<AudioSource> ();
				sound_player.PlayOneShot (hit_sound, 1f);
				sound_time = hit_sound.length;
			}
		}
	}
	
	void Update ()
	{

		if (incrementStep >= 1) {
			if (!once) {
				once = true;
				if (next_obj.Length > 0) {
					foreach (GameObject go in next_obj) {
						go.SetActive (true);
					}
				}
			}
			return;
		}
		// When paused, deltaTime is near zero, so a fixed 0.03 per frame finishes the pop in about
		// 34 frames. Lerp starts from the current scale each frame, so the curve value acts as a
		// per-frame fraction.
		if (Time.timeScale <= 0.1f) {
			incrementStep+=0.03f;
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(final_scale_factor, final_scale_factor ,final_scale_factor), curve.Evaluate(incrementStep)); 
		}
		if (is_sound_depended && !GameManager1.isSoundMute) {
			transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate (incrementStep)); 
			// With a 2 s clip, progress reaches 1 after about 2 s and the effect spawns near 0.6
			// s, at instantiate_z_pos in depth.
			incrementStep+= Time.deltaTime/sound_time;
			if (incrementStep >= 0.3f && !effect_spawned) {
				effect_spawned = true;
				Instantiate (sound_end_effect, new Vector3 (transform.position.x, transform.position.y, instantiate_z_pos), Quaternion.identity);
			}
		} 
		else {
			transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (final_scale_factor, final_scale_factor, final_scale_factor), curve.Evaluate (incrementStep)); 
			// At speed 1 progress rises by 5 per second, so the pop lasts about 0.2 s.
			incrementStep+=speed*5*Time.deltaTime;
		}
	}
}
