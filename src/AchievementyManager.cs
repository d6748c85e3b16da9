using UnityEngine;
using System;

/// <summary>
/// Keeps unlocked achievements in PlayerPrefs and reports each to the service once.
/// </summary>
public class AchievementyManager : MonoBehaviour {


	[Header ("Achievementy")]
	public Achievement[] achievementy = new Achievement[0];

	[Serializable]
	public class Achievement {
		[Tooltip ("Nazev, se kterym vola EngineAchievementy")]
		public string nazev = "nazev achievementu";

		// ID achievementu
		[Space (10)]
		public string idAndroid = "id achievementu android";
		public string idIphone = "id achievementu iphone";
	}

	// PlayerPrefs: 0 nesplnen, 1 splnen, 2 splnen a poslan
	const string prefixKlice = "ach_";
	const int splnen = 1;
	const int poslan = 2;



	void Awake () {

		// Kept across scenes like the other managers, so a report in flight is not cut off.
		DontDestroyOnLoad (gameObject);

	}


	public void AchievementSplnen (string nazev) {

		// Only the first unlock is written, so an achievement already sent stays at 2.
		if (PlayerPrefs.GetInt (prefixKlice + nazev) == 0) {

			PlayerPrefs.SetInt (prefixKlice + nazev, splnen);

			print ("AM: Achievement splnen: " + nazev);

		}

	}


	public void PosliAchievementyNaServer () {

		if (!SkoreManager.prihlasen && !Social.localUser.authenticated) {

			print ("AM: Neni prihlaseno, achievementy se poslou priste");

			return;

		}

		foreach (Achievement achievement in achievementy) {

			string klic = prefixKlice + achievement.nazev;

			if (PlayerPrefs.GetInt (klic) == splnen) {

				string idAchievementu = VratId (achievement);

				if (string.IsNullOrEmpty (idAchievementu)) {

					print ("AM: Chybi id pro: " + achievement.nazev);
					continue;

				}

				string nazev = achievement.nazev;

				// A failed report leaves the achievement at 1, so the next call tries again.
				Social.ReportProgress (idAchievementu, 100.0, (bool uspesnePoslano) => {

					if (uspesnePoslano) {

						PlayerPrefs.SetInt (klic, poslan);

						print ("AM: Achievement poslan: " + nazev);

					} else {

						print ("AM: Chyba, achievement nebyl poslan: " + nazev);

					}
				});

			}

		}

	}


	string VratId (Achievement achievement) {

		// Play Games is the service everywhere but on iPhone.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {

			return achievement.idIphone;

		}

		return achievement.idAndroid;

	}


}
