/*
 * Picks a random clip from the array and plays it on the assigned AudioSource, as a one-shot at a
 * set volume or as the source's own clip after a delay, optionally run automatically from Awake or
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class PrehrejNahodnyZvuk : MonoBehaviour {

	public AutoProvadeni autoProvadeni;
	public bool playOneShot;
	public float hlasitostOneShot=1;
	public ulong zpozdeni;
	public AudioClip[] zvuk;
	public AudioSource audioSource;

	void Awake(){
		if(autoProvadeni==AutoProvadeni.Awake){
			Proved();
		}
	}


	void Start(){
		if(autoProvadeni==AutoProvadeni.Start){
			Proved();
		}
	}

	
	public void Proved(){
		// The integer overload excludes the upper bound, so the index runs 0 to Length-1; with an
		// empty array the access fails.
		AudioClip random = zvuk[Random.Range(0, zvuk.Length)];	
		if (playOneShot){
			audioSource.PlayOneShot (random, hlasitostOneShot);

		}else{
			audioSource.clip=random;
			// This overload takes the delay as a count of audio samples, not seconds.
			audioSource.Play (zpozdeni);
		}
		}
	


	public enum AutoProvadeni {
		Vypnuto,
		Awake,
		Start
	}

}
