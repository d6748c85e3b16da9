using UnityEngine;

/// <summary>
/// Pulses the scale of its object around the original scale while animuj is set, e.g. the "new
/// record" labels after Engine.KonecHry.
/// </summary>
public class GUIAnimace : MonoBehaviour {

	[HideInInspector]
	public bool animuj;

	[Header("Pulzovani")]
	public float rychlost = 5f;
	public float rozsah = 0.1f;

	Transform tr;
	Vector3 puvodniMeritko;
	bool meritkoZmeneno;

	void Awake()
	{
		tr = transform;
		puvodniMeritko = tr.localScale;
	}

	void Update()
	{
		if(animuj)
		{
			tr.localScale = puvodniMeritko * (1f + Mathf.Sin(Time.time * rychlost) * rozsah);
			meritkoZmeneno = true;
		}
		else if(meritkoZmeneno)
		{
			// Once switched off the object returns to its original size.
			tr.localScale = puvodniMeritko;
			meritkoZmeneno = false;
		}
	}
}
