/*
 * Shows a promo button for desktop or mobile and, when pressed, either opens a store or web page
 * or builds a scrolling list of other games. Awake schedules AutomatickeNacteni, which starts
 * NactiData to download a text list once per run. The list's lines are kept in static fields, so
 * every instance shares them. Opening the list starts ZobrazPanelIkonek, which waits for that
 * data, starts one VytvorIkonku per line and then NastavSpravneVelikost to stretch the panel.
 * Hiding stops those coroutines and either deactivates or destroys the icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelfPromoManager : MonoBehaviour {
	[Header("Mobilni")]
	public ChovaniProvedeni chovaniMobilni;
	[Tooltip("Nepovinne, slouzi pro schovani nepotrebneho")]
	public GameObject tlacitkoMobilni;
	[Header("Desktop")]
	public ChovaniProvedeni chovaniDesktop;
	[Tooltip("Nepovinne, slouzi pro schovani nepotrebneho")]
	public GameObject tlacitkoDesktop;
	[Tooltip("Kliknutim pravym je mozno pridat ze sceny")]
	[ContextMenuItem("Najdi ve scene", "NajdiVeSceneScaler")]
	[Header("Komponenty")]
	public CanvasScaler scaler;
	[Tooltip("Kliknutim pravym je mozno pridat ze sceny")]
	[ContextMenuItem("Najdi oznameni", "NajdiVeSceneOznameni")]
	public GameObject oznameni;
	[Header("Fonty")]
	public Font font;
	[Space(10)]
	public bool nadpisUpper;
	[Space(10)]
	public bool popisUpper;
	[Header("Systemove komponenty")]
	public Transform selfPromoIkonkaPrefab;
	public ScrollRect scrollRect;
	public Text textLoading;
	/// <summary>
	/// Set in AutomatickeNacteni and used as the parent of every created icon.
	/// </summary>
	private Transform tr;
	private List<Transform> ikonky = new List<Transform>();
	/// <summary>
	/// Counts lines accepted by VytvorIkonku and is incremented before each icon download finishes,
	/// so it can exceed ikonky.Count while downloads are pending; SchovejSeznamherButton compares
	/// the two.
	/// </summary>
	private int pocetZobrazenychPolozek;
	/// <summary>
	/// Reference height of the CanvasScaler; NastavSpravneVelikost divides it into quarters, one
	/// per icon row.
	/// </summary>
	private int referencniVyska;
	/// <summary>
	/// Set by NastavSpravneVelikost; while true, ZobrazSeznamHer only reactivates existing icons
	/// instead of downloading them again.
	/// </summary>
	private bool ikonkyNacteny;
	private RectTransform panelIkonek;
	[Header("Zobrazeni webu")]
	public string webAndroid = "http://play.google.com/store/apps/dev?id=0000000000000000000";
	public string webIphone = "http://itunes.apple.com/us/artist/example-developer/id000000000";
	public string webDesktop = "http://www.games.example/hry.html";
	[Header("Seznam her")]
	public string nezobrazujHru = "NINJA WARRIOR TEMPLE";
	public bool zvetsujPanelVertikalne = true;
	public int velikostOznameni = 40;
	public int velikostNadpisu = 30;
	public int velikostPopisku = 20;
	/// <summary>
	/// These fields are static, so a list downloaded in this run is shared by all instances, and
	/// NactiData is started only while dataNactena is false.
	/// </summary>
	public static int pocetPolozek;
	public static bool dataNactena;
	public string dataUrl = "http://www.games.example/selfpromo/selfpromo.txt";
	public static string dataTxt;
	public static string[] radky = null;
	/// <summary>
	/// Cleared on hide so an icon download that completes afterwards drops its result instead of
	/// adding an icon.
	/// </summary>
	private bool muzuNacitatIkonky = true;
	public enum ChovaniProvedeni { 
		SeznamHer, 
		ZobrazWeb 
	}

	/// <summary>
	/// Picks list or web by the platform check, using the desktop setting on desktop and the mobile
	/// setting otherwise.
	/// </summary>
	public void ProvedButton(){
		if (KonfigurujJoystickyNastaveni.MamDesktop()) {
			switch (chovaniDesktop) {
				case ChovaniProvedeni.SeznamHer:
					ZobrazSeznamHer();
					break;
				case ChovaniProvedeni.ZobrazWeb:
					ZobrazWeb();
					break;
			}
		} else {
			switch (chovaniMobilni) {
				case ChovaniProvedeni.SeznamHer:
					ZobrazSeznamHer();
					break;
				case ChovaniProvedeni.ZobrazWeb:
					ZobrazWeb();
					break;
			}
		}
	}

	/// <summary>
	/// Stops the loading coroutines, which are started by name for that. A fully built list is only
	/// hidden so reopening reuses it. A partial one, also one marked loaded while icons were still
	/// downloading, is destroyed and rebuilt on the next open.
	/// </summary>
	public void SchovejSeznamherButton(){
		muzuNacitatIkonky = false;
		StopCoroutine("ZobrazPanelIkonek");
		StopCoroutine("VytvorIkonku");
		StopCoroutine("NastavSpravneVelikost");
		// Example: 5 accepted lines but only 3 created icons fails the count check, so that
		// partial list is discarded.
		if (ikonkyNacteny && ikonky.Count == pocetZobrazenychPolozek) {
			foreach (Transform ikonka in ikonky) {
				ikonka.gameObject.SetActive(false);
			}
		} else {
			foreach (Transform ikonka in ikonky) {
				GameObject.Destroy(ikonka.gameObject);
			}
			ikonky.Clear();
			pocetZobrazenychPolozek = 0;
			ikonkyNacteny = false;
		}
		textLoading.text = string.Empty;
		textLoading.gameObject.SetActive(false);
	}	

	private void ZobrazSeznamHer(){
		muzuNacitatIkonky = true;
		// Without connectivity only a message is shown and ikonkyNacteny stays unchanged, so the
		// next open tries again.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (ikonkyNacteny == false) {
				textLoading.gameObject.SetActive(true);
				StartCoroutine("ZobrazPanelIkonek");
				// Opening the list counts as seeing the new-game notice: it is hidden and its
				// stored flag reset to 0, so NactiData does not show it again until the count
				// grows.
				if (oznameni != null) {
					oznameni.SetActive(false);
					PlayerPrefs.SetInt("selfPromoZobrazNovaHra", 0);
				}
			} else {
				foreach (var ikonka in ikonky) {
					ikonka.gameObject.SetActive(true);
				}
				print("Ikonky byly nacteny drive");
			}
		} else {
			textLoading.gameObject.SetActive(true);
			textLoading.text = "NO INTERNET CONNECTION";				
		}
	}

	private void ZobrazWeb(){
		if (KonfigurujJoystickyNastaveni.MamDesktop())
        {
			// Desktop builds open the page through a JavaScript window.open call in a new tab.
			Application.ExternalEval("window.open(" + "'" + webDesktop + "'" + ",'_blank');");
			print("Oteviram store Desktop");
		} else {
			// The editor is treated as Android; mobile platforms other than Android and iPhone
			// open nothing.
			if (Application.isEditor || Application.platform == RuntimePlatform.Android) {
				Application.OpenURL(webAndroid);
				print("Oteviram store Android");
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Application.OpenURL(webIphone);
				print("Oteviram store iPhone");
			}
		}
	}

	/// <summary>
	/// Shows only the button matching the platform, and either button may be unassigned.
	/// </summary>
	void Awake(){
		if (KonfigurujJoystickyNastaveni.MamDesktop()) {
			if (tlacitkoMobilni != null) tlacitkoMobilni.SetActive(false);
			if (tlacitkoDesktop != null) tlacitkoDesktop.SetActive(true);
		} else {
			if (tlacitkoMobilni != null) tlacitkoMobilni.SetActive(true);
			if (tlacitkoDesktop != null) tlacitkoDesktop.SetActive(false);
		}
		textLoading.font = font;
		textLoading.gameObject.SetActive(false);
		panelIkonek = GetComponent<RectTransform>();
		// Deferred with Invoke so it runs after Awake; in VR the list is never loaded
		// automatically.
		if (VR_System.MamVR() == false) Invoke("AutomatickeNacteni", 0);
	}

	private void AutomatickeNacteni(){
		if (oznameni != null) {
			var skript = oznameni.GetComponent<SelfPromoOznameni>();
			skript.text.font = font;
			skript.text.fontSize = velikostOznameni;
			oznameni.SetActive(false);
		}
		// Web player builds neither set tr nor download the list.
		if (Application.platform != RuntimePlatform.WindowsWebPlayer &&  Application.platform != RuntimePlatform.OSXWebPlayer){
			referencniVyska = (int)scaler.referenceResolution.y;
			tr = transform;
			if (Application.internetReachability != NetworkReachability.NotReachable && dataNactena == false) {
				StartCoroutine(NactiData());
			}
		}
	}

	IEnumerator NactiData(){
		WWW www = new WWW(dataUrl);
		yield return www;
		dataTxt = www.text;
		// A trailing newline yields an empty last line, which VytvorIkonku later skips because it
		// has too few columns.
		radky = dataTxt.Split("\n"[0]);

		pocetPolozek = radky.Length;
		// GetInt returns 0 for a key never saved, so the first run never flags new games.
		int predchoziPocetPolozek = PlayerPrefs.GetInt("selfPromoPocetPolozek");
		// Example: a stored 6 and a new count of 7 sets the flag, which stays set until
		// ZobrazSeznamHer clears it.
		if (predchoziPocetPolozek != 0 && pocetPolozek > predchoziPocetPolozek) {
			PlayerPrefs.SetInt("selfPromoZobrazNovaHra", 1);
			print("Pribyly nove hry");
		}
		if (PlayerPrefs.GetInt("selfPromoZobrazNovaHra") == 1) {
			if (oznameni != null) {
				oznameni.SetActive(true);
			}
		}
		// A count of 1, as an empty response gives, is not saved, so it does not reset the
		// baseline.
		if (pocetPolozek > 1) {
			PlayerPrefs.SetInt("selfPromoPocetPolozek", pocetPolozek);
		}
		// The text is parsed before this check; only dataNactena and the message depend on
		// success, so ZobrazPanelIkonek keeps waiting after an error.
		if (string.IsNullOrEmpty(www.error)){
			dataNactena = true;
			print("Self promo nacteno");
		} else {
			textLoading.text = "SERVER IS UNAVAILABLE";		
		}
	}

	IEnumerator ZobrazPanelIkonek(){ // txt soubor musi byt kodovan v UTF-8, jinak se nezobrazi diakritika
		// Waits in half-second steps until NactiData has the list, so the loop never builds from an
		// empty or old pocetPolozek.
		while (dataNactena == false) yield return new WaitForSeconds(0.5f);
		// Each line gets its own coroutine, which runs until its first yield at once, so the
		// accepted count is final before the resize starts; icons are parented in download order.
		for (int i = 0; i < pocetPolozek; i++){
			StartCoroutine("VytvorIkonku", i);
		}
		// Stopped first so a resize still waiting from an earlier open does not also run.
		StopCoroutine("NastavSpravneVelikost");
		StartCoroutine("NastavSpravneVelikost");
	}

	IEnumerator VytvorIkonku(int jakaPolozka){
		textLoading.text = "LOADING";
		// Columns: 0 icon image URL, 1 title, 2 description, 3 Android and default address, 4
		// iPhone address.
		string[] sloupce = radky[jakaPolozka].Split(";"[0]);
		// iPhone needs the fifth column, so a four-column line shows on Android but is skipped on
		// iPhone.
		int potrebnychSloupcu = Application.platform == RuntimePlatform.IPhonePlayer ? 5 : 4;
		if (sloupce.Length < potrebnychSloupcu || sloupce[1].ToUpper() == nezobrazujHru.ToUpper()) {
			yield return 0;
		} else {
			pocetZobrazenychPolozek += 1;
			
			WWW www = new WWW(sloupce[0]);
			yield return www;
			// Checked after the download because the list may be hidden while it is pending.
			if (muzuNacitatIkonky) {
				var instancovanaIkonka = Instantiate(selfPromoIkonkaPrefab);
				instancovanaIkonka.SetParent(tr);
				ikonky.Add(instancovanaIkonka);
				Texture ikonka = www.texture;

				var selfPromoIkonka = instancovanaIkonka.GetComponent<SelfPromoIkonka>();
				selfPromoIkonka.ikonka.texture = ikonka;
				selfPromoIkonka.text.font = font;
				if (nadpisUpper) {
					// Title and description share one Text with rich-text size tags, e.g. a size
					// 30 title, a newline, then a size 20 description.
					selfPromoIkonka.text.text = "<size=" + velikostNadpisu + ">" + sloupce[1].ToUpper() + "</size>" + "\n";
				} else {
					selfPromoIkonka.text.text = "<size=" + velikostNadpisu + ">" + sloupce[1] + "</size>" + "\n";
				}
				if (popisUpper) {
					selfPromoIkonka.text.text += "<size=" + velikostPopisku + ">" + sloupce[2].ToUpper() + "</size>";
				} else {
					selfPromoIkonka.text.text += "<size=" + velikostPopisku + ">" + sloupce[2] + "</size>";
				}
				selfPromoIkonka.animator.SetTrigger("Animuj");
				// The editor and every platform except iPhone use column 3.
				if (Application.isEditor || Application.platform == RuntimePlatform.Android) {
					selfPromoIkonka.webAdresa = sloupce[3];
					print("Nacitam " + selfPromoIkonka.webAdresa);
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					selfPromoIkonka.webAdresa = sloupce[4];
					print("Nacitam " + selfPromoIkonka.webAdresa);
				} else {
					selfPromoIkonka.webAdresa = sloupce[3];
					print("Nacitam " + selfPromoIkonka.webAdresa);
				}
			}
		}
	}

	IEnumerator NastavSpravneVelikost(){ // Musi se zvetsit panel, aby se zobrazily vsechny ikonky. Jeho zarazku musim pocitat podle aktualniho rozliseni obrazovky.
		// Waits half a second unless exactly one line was skipped, such as a trailing empty one;
		// it does not wait for the icon downloads themselves.
		if (pocetZobrazenychPolozek+1 != pocetPolozek) yield return new WaitForSeconds(0.5f);
		// Each row is a quarter of the reference height, so four icons fit the unstretched panel.
		int vyslednaVyska = referencniVyska / 4;
		int bottomRect = 0;
		// Example: a reference height of 1080 gives rows of 270. Six icons give a bottomRect of
		// 540 and an offsetMin.y of -540, stretching the panel down two rows. Two icons give -540,
		// which shrinks it instead.
		if (pocetZobrazenychPolozek == 2) {
			bottomRect = (referencniVyska/2) * -1;
		} else {
			bottomRect = (pocetZobrazenychPolozek - 4) * vyslednaVyska;
		}
		if (zvetsujPanelVertikalne) panelIkonek.offsetMin = new Vector2(panelIkonek.offsetMin.x,bottomRect*-1);
		// Marks the list complete, so later opens only reactivate the icons.
		ikonkyNacteny = true;
		if (dataNactena) {
			textLoading.text = string.Empty;
			textLoading.gameObject.SetActive(false);
		}
	}

}
