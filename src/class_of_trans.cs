using UnityEngine;

/// <summary>
/// A list of positions, such as the slots that drones and helicopters fly to.
/// </summary>
public class class_of_trans : MonoBehaviour {

	public Transform[] trasn;
}
