/*
 * Destroys any object whose collider enters, stays in or leaves this trigger.
 */
using UnityEngine;

public class Mazani : MonoBehaviour {
	
	void OnTriggerEnter (Collider other)
	{
		Destroy (other.gameObject);
	}
	
	void OnTriggerExit (Collider other)
	{
		Destroy (other.gameObject);
	}
	
	void OnTriggerStay (Collider other)
	{
		Destroy (other.gameObject);
	}
}
