/*
 * Keeps one persistent object that signs the player in to the Social platform through Play Games
 * and uploads stored best scores to leaderboards. Sign-in sets the static prihlasen flag, which
 * both coroutines poll for up to 20 seconds before they act. PosliSkoreCekej reads each table's
 * value from EncryptedPlayerPrefs, scales it to an integer and reports the tables one at a time,
 * guarded by muzuDalsiTabulku. Sending is gated by a PlayerPrefs trigger that is cleared once the
 * last table succeeds. ZobrazTabulkyCekej signs in if needed, can resend scores and then opens the
 * leaderboard UI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkoreManager : MonoBehaviour {


	[Header ("Tabulky")]
	public NejlepsiSkore[] nejlepsiSkore;

	[Serializable]
	public class NejlepsiSkore {
		[Space (10)]
		public PocetDesetinnychMist pocetDesetinnychMist;
		public enum PocetDesetinnychMist {Zadne, Jedno, Dve, Tri, CasFloatAndroid, CasIntAndroid}
		/// <summary>
		/// Upload is skipped when the scaled value exceeds this cap, unless the cap is 0.
		/// </summary>
		[Tooltip ("0 je deaktivace")]
		public int maximalniSkore = 0;

		[Tooltip("Pouze jako orientacni popis")]
		public string popisTabulky = "Jak daleko doletel";

		// ID tabulek
		[Space (10)]
		public string idTabulkyAndroid = "id tabulky android";
		public string idTabulkyIphone = "id tabulky iphone";

		// Nutne pro odeslani

		[Space (10)]
		public string encryptedPlayerPrefsSkore = "nejlepsiSkore";
	}

	[Header ("Nastaveni")]
	[Tooltip ("Po prihlaseni posila skore, probiha v OnLevelWasLoaded")]
	public bool autoPrihlaseni = true;

	[Space (10)]
	public bool autoPoslani = true;
	public string[] autoPoslaniScena = new string[]{"Menu"};


	[Tooltip ("Pri zobrazeni tabulky se znova posle skore")]
	public bool vynutPoslaniPriZobrazeni = true;

	[Tooltip ("PlayerPrefs int, ktery musi byt na 1, aby bylo neco poslano. NejlepsiSKoreManager ho nastavi")]
	[Header ("Spoustec poslani")]
	public bool pouzijSpoustecPoslani = true;
	/// <summary>
	/// PlayerPrefs key of the send trigger; SkoreUspesnePoslano sets it back to 0.
	/// </summary>
	string spoustecPoslani = "nejlepsiSkore_odesli";

	/// <summary>
	/// Instance flag shared by every running send coroutine on this component, so their uploads
	/// never overlap.
	/// </summary>
	bool muzuDalsiTabulku = true;



	// Callbacky ---------------------
	static Action<bool> AuthCallback = null;

	static Dictionary<string, int> EncryptedPlayerPrefsIds = null;

	/// <summary>
	/// Static, so it is shared by all instances; only Prihlaseni's callback or the editor branch
	/// set it.
	/// </summary>
	public static bool prihlasen = false;



	/// <summary>
	/// Does nothing when offline. On iPhone it always signs in; on Android it signs in when an
	/// earlier success stored autologinGPlus, or once on the very first launch.
	/// </summary>
	public void AutomatickePrihlaseni () {

		if (Application.internetReachability != NetworkReachability.NotReachable) {

			switch (Application.platform) {

				case RuntimePlatform.IPhonePlayer:

					print ("SM Iphone: Automaticke prihlaseni");

					Prihlaseni ();

				break;

				case RuntimePlatform.Android:

					if (PlayerPrefs.GetInt ("autologinGPlus") == 1) {

						print ("SM Android: Automaticke prihlaseni");

						Prihlaseni ();

					} else {

						if (PlayerPrefs.GetInt ("prvniloginGPlus") != 1) {
							
							print ("SM Android: Prvni prihlaseni");

							PlayerPrefs.SetInt ("prvniloginGPlus", 1);

							Prihlaseni ();
								
						}
					}

				break;

				// Pro unity editor :
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
					
					// The editor has no sign-in service, so it is only marked as signed in.
					print ("SM: Prihlaseni hotovo: Quarilin");
					prihlasen = true;

				break;



			}

		} else {
			print ("SM: Internet neni dostupny");	
		}
	}


	/// <summary>
	/// Keeping the object across scene loads lets OnLevelWasLoaded fire and keeps running
	/// coroutines alive.
	/// </summary>
	void Awake () {

		DontDestroyOnLoad (gameObject);

	}


	void Start () {

		if (autoPrihlaseni) {

			AutomatickePrihlaseni ();

		}
			

	}


	/// <summary>
	/// Sends scores only when the loaded scene's name is listed in autoPoslaniScena; the loop stops
	/// at the first match so one load starts at most one send.
	/// </summary>
	void OnLevelWasLoaded () {

		if (autoPoslani) {

			string levelNazev = Application.loadedLevelName;

			foreach (string scena in autoPoslaniScena) {

				if (scena == levelNazev) {  

					PosliSkore ();
					break;

				}

			}


		}

	}




	public void Prihlaseni () {

		// Pro play games

		GooglePlayGames.PlayGamesPlatform.Activate ();

		// The result arrives later in the callback, which is why the coroutines poll prihlasen
		// instead of calling this and reading it at once.
		Social.localUser.Authenticate ((bool prihlaseniUspesne) => {

			prihlasen = prihlaseniUspesne;
			if (prihlasen) {

				PlayerPrefs.SetInt ("autologinGPlus", 1); 

				string jmeno = Social.localUser.userName;

				print ("SM: Prihlaseni hotovo: " + jmeno);

			} else {

				print ("SM: Prihlaseni se nezdarilo");

			}
		}
		);

	}


	public void PosliSkore () {

		StartCoroutine (PosliSkoreCekej ());

	}


	/// <summary>
	/// In a build it waits up to 40 polls of 0.5 s, about 20 seconds, for sign-in and gives up
	/// quietly after that.
	/// </summary>
	IEnumerator PosliSkoreCekej (){

		// Nepotrebne v editoru
		if (!Application.isEditor) {

			int pocetPokusu = 0;

			while (prihlasen == false) {

				pocetPokusu++;

				yield return new WaitForSeconds (0.5f);

				if (pocetPokusu >= 40) {

					print ("SM: Nemohl jsem se dlouho prihlasit, prerusuji ...");

					yield break;

				}

			}


		}



		// Only one table is reported at a time, also across two sends running at once. The flag is
		// taken before each upload and released by every branch below, so a branch that kept it
		// would stall the loop.

		for (int i=0; i < nejlepsiSkore.Length; i++) {
			
			while (!muzuDalsiTabulku) {

				yield return new WaitForSeconds (0.5f);

			}



			muzuDalsiTabulku = false;

			// The for variable i is shared across iterations, so this per-iteration copy keeps the
			// index fixed for the ReportScore callback that runs later.
			int indexTabulky = i;

			float nejlepsiSkoreHodnota = 0;

			switch (nejlepsiSkore [indexTabulky].pocetDesetinnychMist) {

				case NejlepsiSkore.PocetDesetinnychMist.Zadne:

					// Example: with Jedno and a stored 12.5 the value becomes 125; a stored int 42
					// under CasIntAndroid becomes 42000.
					nejlepsiSkoreHodnota =
						EncryptedPlayerPrefs.GetInt (
							nejlepsiSkore [indexTabulky].
							encryptedPlayerPrefsSkore);

				break;

				case NejlepsiSkore.PocetDesetinnychMist.Jedno:

					nejlepsiSkoreHodnota =
						EncryptedPlayerPrefs.GetFloat (
							nejlepsiSkore [indexTabulky].
							encryptedPlayerPrefsSkore) * 10;

				break;

				case NejlepsiSkore.PocetDesetinnychMist.Dve:

					nejlepsiSkoreHodnota =
						EncryptedPlayerPrefs.GetFloat (
							nejlepsiSkore [indexTabulky].
							encryptedPlayerPrefsSkore) * 100;

				break;

				case NejlepsiSkore.PocetDesetinnychMist.Tri:

					nejlepsiSkoreHodnota =
						EncryptedPlayerPrefs.GetFloat (
							nejlepsiSkore [indexTabulky].
							encryptedPlayerPrefsSkore) * 1000;

				break;
					
				case NejlepsiSkore.PocetDesetinnychMist.CasFloatAndroid :
						
					nejlepsiSkoreHodnota =
						EncryptedPlayerPrefs.GetFloat (
							nejlepsiSkore [indexTabulky].
							encryptedPlayerPrefsSkore) * 1000;

				break;

				case NejlepsiSkore.PocetDesetinnychMist.CasIntAndroid :

					nejlepsiSkoreHodnota =
						EncryptedPlayerPrefs.GetInt (
							nejlepsiSkore [indexTabulky].
							encryptedPlayerPrefsSkore) * 1000;

				break;


			}

			// Stays empty on other platforms; the editor branch never uses it.
			string idTabulky = string.Empty;

			// Podle androidu nebo iphonu ---------------
			if (Application.platform == RuntimePlatform.Android) {

				idTabulky = nejlepsiSkore [indexTabulky].idTabulkyAndroid;

			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {

				idTabulky = nejlepsiSkore [indexTabulky].idTabulkyIphone;

			}


			// Without the trigger set to 1, and with the trigger in use, the loop is left at once,
			// so no table is sent.
			if (PlayerPrefs.GetInt (spoustecPoslani) == 1 || !pouzijSpoustecPoslani) {

				// A value of 0 is treated as no stored score and skipped.
				if (nejlepsiSkoreHodnota != 0) {

					// Example: a cap of 500 rejects 620 and accepts 480.
					if (nejlepsiSkoreHodnota <= nejlepsiSkore [indexTabulky].maximalniSkore ||
					    nejlepsiSkore [indexTabulky].maximalniSkore == 0) {

						if (Application.isEditor) {

							SkoreUspesnePoslano (nejlepsiSkoreHodnota, indexTabulky);

						} else {

							// The cast to long drops any fraction left after scaling; on failure
							// the flag is released so the next table can go.
							Social.ReportScore ((long)nejlepsiSkoreHodnota, idTabulky, (bool skoreUspesnePoslano) => {

								if (skoreUspesnePoslano) {

									SkoreUspesnePoslano (nejlepsiSkoreHodnota, indexTabulky);

								} else {

									muzuDalsiTabulku = true;

									print ("SM: Chyba, skore nebylo poslano");

								}
							});

						}


					} else {
						print ("SM: Zadna hodnota pro: " + nejlepsiSkore [indexTabulky].popisTabulky);
						muzuDalsiTabulku = true;
					}


				} else {
					print ("SM: Zadna hodnota pro: " + nejlepsiSkore [indexTabulky].popisTabulky);
					muzuDalsiTabulku = true;
				}
			}	else {
				
				print ("SM: Zadny rekord nebyl prekonan, nic neposilam");
				muzuDalsiTabulku = true;
				break;

			}



		}



	}// konec coroutiny PosliSkore

	/// <summary>
	/// Only success on the last table clears the trigger, so a failed earlier table leaves it at 1
	/// and the next send retries every table.
	/// </summary>
	void SkoreUspesnePoslano (float hodnota, int jakaTabulka) {

		if (jakaTabulka == nejlepsiSkore.Length - 1) {

			PlayerPrefs.SetInt (spoustecPoslani, 0);

		}

		muzuDalsiTabulku = true;

		print ("SM: Nove skore poslano: " + nejlepsiSkore [jakaTabulka].popisTabulky + ": "
		+ hodnota.ToString ());

	}


	public void ZobrazSkore (int indexTabulky) {

		print ("SM: Zobrazuji: "		+ nejlepsiSkore [indexTabulky].popisTabulky);

		StartCoroutine (ZobrazTabulkyCekej ("skore", indexTabulky));

	}

	public void ZobrazSkoreVsechna () {

		print ("SM: Zobrazuji vsechna skore");

		StartCoroutine (ZobrazTabulkyCekej ("skoreVsechna", 0));

	}


	/// <summary>
	/// In the editor it only waits one frame and shows nothing.
	/// </summary>
	IEnumerator ZobrazTabulkyCekej (string typTabulky, int indexTabulky) {

		if (Application.isEditor) {

			yield return new WaitForSeconds (0);

		} else {


			if (!prihlasen) {
				print ("SM: Nebylo prihlaseno, prihlasuji");
				Prihlaseni ();
			}


			int pocetPokusu = 0;

			while (!prihlasen) {

				pocetPokusu++;

				yield return new WaitForSeconds (0.5f);


				if (pocetPokusu >= 40) {

					print ("SM: Nemohl jsem se dlouho prihlasit, prerusuji ...");

					yield break;

				}

			}

			// PosliSkore starts a separate coroutine and is not awaited, so the UI may open before
			// the upload finishes.
			if (vynutPoslaniPriZobrazeni) {
				PosliSkore ();
			}

			switch (typTabulky) {	

				// The cast relies on Prihlaseni having made Play Games the active Social platform.
				case "skore":

					// The same table id that PosliSkoreCekej reports to on this platform.
					((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI (
						Application.platform == RuntimePlatform.IPhonePlayer ? nejlepsiSkore [indexTabulky].idTabulkyIphone : nejlepsiSkore [indexTabulky].idTabulkyAndroid
					);

					break;
				case "skoreVsechna":
					// Opens the list of all leaderboards; the index passed by ZobrazSkoreVsechna
					// is unused here.
					Social.ShowLeaderboardUI ();
					break;

			}
		}
	}








}
