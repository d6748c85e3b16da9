using UnityEngine;
using Xunit;

public class HraTest : Zaklad
{
	[Fact]
	public void StartNactiHruAHrajeKDokonceni ()
	{
		SpustHru ();
		Assert.Equal ("Hra", Application.loadedLevelName);
		Klik ("Play");
		Snimky (60);
		EngineHost.PressKey (KeyCode.Escape);
		Snimky (60);
		Assert.StartsWith ("YOUR SCORE", Text ("Skore"));
	}
}
