using UnityEngine;
using System.Collections;

/// <summary>
/// The weapon of a drone or a helicopter: once told to start, it fires at the player every
/// fire_interval seconds, each shot doing damage to the player.
/// </summary>
public class enemy_weapon : MonoBehaviour {

	public float fire_interval = 2f;
	public int damage = 5;

	void start_firing () {
		StartCoroutine (fire ());
	}

	IEnumerator fire () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		while (player != null) {
			yield return new WaitForSeconds (fire_interval);
			player.SendMessage ("damage_is", damage);
		}
	}
}
