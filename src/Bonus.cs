/*
 * A pickup that bobs and spins every frame. When an object tagged Player enters its trigger, it
 * plays a sound once, shrinks to nothing, and is destroyed two seconds later.
 */
using System;
using UnityEngine;

public class Bonus : MonoBehaviour 
{
    public bool bonusSebran;
    public AudioClip zvuk;
    public AudioSource audioSource;
    private Transform tr;
    private bool zmensuj;
    private float aplitudaAnimace;
    private float velikost = 1;

    void Start()
	{
		tr = transform;
		aplitudaAnimace = UnityEngine.Random.Range (0.004f, 0.012f);
	}

	void Update()
	{
		// Animace tam a zpet
		tr.localPosition = new Vector3 (tr.localPosition.x, tr.localPosition.y + Mathf.Sin (Time.time) * aplitudaAnimace, tr.localPosition.z);
		tr.Rotate (0, 0, Time.deltaTime * -80);
		if (zmensuj) 
		{
			// Starting from 1 and shrinking at 3 per second, the scale reaches 0 after about 0.33
			// s. Clamp01 keeps it from going negative after that.
			velikost -= Time.deltaTime * 3;
			velikost = Mathf.Clamp01 (velikost);
			tr.localScale = new Vector3 (velikost, velikost, velikost);
		}
	}

    void OnTriggerEnter(Collider other)
    {
        // zmensuj also serves as the collected guard, so later trigger entries do not replay the
        // sound or restart the destroy timer.
        if (other.CompareTag("Player") && zmensuj == false)
        {
            audioSource.PlayOneShot(zvuk);
            zmensuj = true;
            Destroy(gameObject, 2f);
        }
    }
}
