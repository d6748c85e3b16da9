/*
 * Spawns side vehicles from its own position, repeating at an interval drawn once in Start from 2
 * to 4 seconds. It stops when VytvarejBocnihoKonec cancels it; Engine.KonecHry does this for every
 * instance.
 */
using UnityEngine;

public class EnemyVytvorBocniho : MonoBehaviour
{
	public Transform[] enemy;

	Transform tr;
	
	public void VytvarejBocnihoKonec ()
	{
		CancelInvoke ("VytvarejBocniho");
	}

	void Start ()
	{
		tr = transform;
		float delka = Random.Range (2f, 4f);
		InvokeRepeating ("VytvarejBocniho", 0, delka);
	}

	void VytvarejBocniho ()
	{
		Transform vytvorit = enemy [Random.Range (0, enemy.Length)];
		Transform vytvorenyObj;

		// The spawner's side of x = 0 sets the rotation and smer. Negative x gives Zleva at yaw
		// 90; zero or positive x gives Zprava at yaw -90. smer is set before the new Enemy's Start
		// reads it.
		if (tr.position.x < 0) {
			vytvorenyObj = Instantiate (vytvorit, tr.position, Quaternion.Euler (-90f, 90f, 0));
			vytvorenyObj.GetComponent<Enemy> ().smer = Enemy.Smer.Zleva;
		} else {
			vytvorenyObj = Instantiate (vytvorit, tr.position, Quaternion.Euler (-90f, -90f, 0));
			vytvorenyObj.GetComponent<Enemy> ().smer = Enemy.Smer.Zprava;
		}
	}
}
