using UnityEngine;

/// <summary>
/// Nahrava hru pres Everyplay od startu letu do konce hry.
/// </summary>
public class EveryplayManager : MonoBehaviour
{
	public void Nahravej ()
	{
		// A recording still running from an earlier run is kept, not started twice.
		if (Everyplay.IsSupported () && !Everyplay.IsRecording ()) {
			Everyplay.StartRecording ();
			print ("Everyplay: Nahravam");
		}
	}

	public void Stop ()
	{
		if (Everyplay.IsRecording ()) {
			Everyplay.StopRecording ();
			print ("Everyplay: Nahravani zastaveno");
		}
	}
}
