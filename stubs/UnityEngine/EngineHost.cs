// Stand-in for Unity: the engine loop, scenes, time, application, screen, input, PlayerPrefs and the
// log, plus EngineHost, the one class through which the host part (the start program and the tests)
// registers scenes, steps frames and sets the device's state. Own plain code, not Unity's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objekty = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> znicit = new List<KeyValuePair<Object, float>>();
        internal static int generace;
        internal static int potlaceni;
        static readonly List<KeyValuePair<string, Action>> sceny = new List<KeyValuePair<string, Action>>();
        static string cekajiciScena;
        static readonly List<string> cekajiciPridane = new List<string>();
        static float fixniAkumulator;

        /// <summary>Every line that Debug.Log and print wrote, and every exception a script threw.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Chyby = new List<string>();
        public static bool QuitRequested { get; internal set; }

        public static void Reset()
        {
            foreach (GameObject g in objekty) g.destroyed = true;
            objekty.Clear(); znicit.Clear(); sceny.Clear(); cekajiciPridane.Clear();
            cekajiciScena = null; generace = 0; potlaceni = 0; fixniAkumulator = 0;
            Log.Clear(); Chyby.Clear(); QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Application.Reset(); Screen.Reset();
            Physics.Reset(); RenderSettings.fogColor = Color.gray; QualitySettings.Reset();
            EventSystem.current = null;
        }

        public static void RegisterScene(string name, Action build) { sceny.Add(new KeyValuePair<string, Action>(name, build)); }

        internal static int IndexSceny(string name) { return sceny.FindIndex(s => s.Key == name); }
        internal static string NazevSceny(int index) { return index >= 0 && index < sceny.Count ? sceny[index].Key : null; }
        internal static int PocetScen { get { return sceny.Count; } }

        /// <summary>Loads the first scene as a player starts the game: no OnLevelWasLoaded.</summary>
        public static void LoadFirstScene() { NactiScenu(sceny[0].Key, false, false); }

        internal static void PozadujScenu(string name, bool pridat)
        {
            if (IndexSceny(name) < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            if (pridat) cekajiciPridane.Add(name); else cekajiciScena = name;
        }

        static void NactiScenu(string name, bool pridat, bool oznam)
        {
            if (!pridat)
            {
                foreach (GameObject g in objekty.ToList())
                    if (g.VeSvete && g.transform.parent == null && !g.zachovat) ZnicHned(g);
                Application.loadedLevel = IndexSceny(name);
            }
            generace++;
            int od = objekty.Count;
            potlaceni++;
            try { sceny[IndexSceny(name)].Value(); }
            finally { potlaceni--; }
            foreach (MonoBehaviour mb in objekty.Skip(od).SelectMany(g => g.komponenty).OfType<MonoBehaviour>().ToList())
                Klonovani.VychoziHodnoty(mb);
            foreach (GameObject g in objekty.Skip(od).ToList())
                if (g.VeSvete && g.activeInHierarchy) foreach (Component c in g.komponenty.ToList()) AktivujKomponentu(c);
            if (oznam)
                foreach (MonoBehaviour mb in AktivniKomponenty().OfType<MonoBehaviour>().ToList())
                    mb.Zprava("OnLevelWasLoaded", Application.loadedLevel);
        }

        /// <summary>Runs frames of dt seconds each (scaled by Time.timeScale).</summary>
        public static void Step(int frames = 1, float dt = 1f / 60f)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Snimek(dt);
        }

        static void Snimek(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NovySnimek();

            foreach (MonoBehaviour mb in Skripty())
                if (!mb.spusteno && mb.povoleno) { mb.spusteno = true; mb.Zprava("Start"); }

            float dtSnimku = Time.deltaTime;
            fixniAkumulator += dtSnimku;
            // Nothing like Unity's Time.maximumDeltaTime caps the catch-up here, so one long frame
            // runs every fixed step it spans. For example, dt 1 at the default 0.02 gives about 50
            // FixedUpdate and physics steps in that one frame.
            while (fixniAkumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixniAkumulator -= Time.fixedDeltaTime;
                // Only deltaTime changes for the fixed steps, and Time.time keeps the frame's
                // value. In Unity, Time.time read inside FixedUpdate gives fixedTime instead.
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Skripty()) if (mb.povoleno) mb.Zprava("FixedUpdate");
                Physics.Krok(Time.fixedDeltaTime);
            }
            Time.deltaTime = dtSnimku;

            foreach (MonoBehaviour mb in Skripty()) if (mb.povoleno && mb.spusteno) mb.Zprava("Update");

            foreach (MonoBehaviour mb in VsechnySkripty())
                foreach (MonoBehaviour.Vyvolani v in mb.vyvolani.ToList())
                {
                    int pojistka = 0;
                    while (!mb.destroyed && v.cas <= Time.time && mb.vyvolani.Contains(v) && pojistka++ < 100)
                    {
                        if (v.opakovani < 0) mb.vyvolani.Remove(v); else v.cas += Math.Max(v.opakovani, 1e-4f);
                        if (mb.gameObject.activeInHierarchy) mb.Zprava(v.metoda);
                    }
                }

            foreach (MonoBehaviour mb in VsechnySkripty())
                foreach (Coroutine c in mb.korutiny.ToList())
                    if (!c.hotovo && mb.gameObject.activeInHierarchy && c.Pripravena()) c.Pokracuj();

            foreach (MonoBehaviour mb in Skripty()) if (mb.povoleno && mb.spusteno) mb.Zprava("LateUpdate");

            foreach (KeyValuePair<Object, float> z in znicit.ToList())
                if (z.Value <= Time.time) { znicit.Remove(z); ZnicHned(z.Key); }

            if (cekajiciScena != null)
            {
                string s = cekajiciScena;
                cekajiciScena = null;
                NactiScenu(s, false, true);
            }
            foreach (string s in cekajiciPridane.ToList()) { cekajiciPridane.Remove(s); NactiScenu(s, true, false); }
        }

        internal static IEnumerable<GameObject> AktivniObjekty()
        {
            return objekty.Where(g => g.VeSvete && g.activeInHierarchy).ToList();
        }

        internal static IEnumerable<Component> AktivniKomponenty()
        {
            return AktivniObjekty().SelectMany(g => g.komponenty).ToList();
        }

        static List<MonoBehaviour> Skripty() { return AktivniKomponenty().OfType<MonoBehaviour>().ToList(); }

        static List<MonoBehaviour> VsechnySkripty()
        {
            return objekty.Where(g => g.VeSvete).SelectMany(g => g.komponenty).OfType<MonoBehaviour>().ToList();
        }

        internal static void AktivujKomponentu(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || potlaceni > 0 || !c.gameObject.VeSvete || !c.gameObject.activeInHierarchy) return;
            if (!mb.probuzeno) { mb.probuzeno = true; mb.Zprava("Awake"); }
            if (mb.enabled && !mb.povoleno && !mb.destroyed && c.gameObject.activeInHierarchy) { mb.povoleno = true; mb.Zprava("OnEnable"); }
        }

        internal static void Aktivuj(GameObject g)
        {
            if (potlaceni > 0 || !g.VeSvete || !g.activeInHierarchy) return;
            foreach (Component c in g.komponenty.ToList()) AktivujKomponentu(c);
            foreach (Transform d in g.transform.deti.ToList()) Aktivuj(d.gameObject);
        }

        internal static void Deaktivuj(GameObject g)
        {
            foreach (MonoBehaviour mb in g.komponenty.OfType<MonoBehaviour>().ToList())
            {
                if (mb.povoleno) { mb.povoleno = false; mb.Zprava("OnDisable"); }
                mb.StopAllCoroutines();
            }
            foreach (Transform d in g.transform.deti.ToList()) if (d.gameObject.aktivni) Deaktivuj(d.gameObject);
        }

        static void ZnicHned(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy) Deaktivuj(g);
                foreach (Transform d in g.transform.deti.ToList()) ZnicHned(d.gameObject);
                foreach (MonoBehaviour mb in g.komponenty.OfType<MonoBehaviour>()) if (mb.probuzeno) mb.Zprava("OnDestroy");
                if (g.transform.rodic != null) g.transform.rodic.deti.Remove(g.transform);
                objekty.Remove(g);
                foreach (Component c in g.komponenty) c.destroyed = true;
                g.destroyed = true;
                return;
            }
            Component k = (Component)o;
            MonoBehaviour m = k as MonoBehaviour;
            if (m != null && m.povoleno) { m.povoleno = false; m.Zprava("OnDisable"); }
            if (m != null && m.probuzeno) m.Zprava("OnDestroy");
            k.gameObject.komponenty.Remove(k);
            k.destroyed = true;
        }

        internal static void Chyba(Exception ex)
        {
            string text = ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace;
            Chyby.Add(text);
            Console.Error.WriteLine(text);
        }

        /// <summary>A root object outside the scenes, the host part's prefab: never awakened or updated.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            potlaceni++;
            try
            {
                GameObject g = new GameObject(name, components);
                g.prefab = true;
                return g;
            }
            finally { potlaceni--; }
        }

        public static string PlayerPrefsFile { get { return PlayerPrefs.soubor; } set { PlayerPrefs.NastavSoubor(value); } }

        public static void PressKey(KeyCode key) { Input.stisknuto.Add(key); }
        public static void SetAxis(string name, float value) { Input.osy[name] = value; }
        public static void SetButton(string name, bool down) { if (down) Input.tlacitka.Add(name); else Input.tlacitka.Remove(name); }
        public static void SetAcceleration(Vector3 a) { Input.acceleration = a; }
        public static void SetMousePosition(Vector3 p) { Input.mousePosition = p; }
        public static void SetJoystickNames(params string[] names) { Input.joysticky = names; }
        public static void Touch(Vector2 position) { Input.dotyk = position; Input.dotykDrzen = true; }
        public static void Untouch() { Input.dotykDrzen = false; }
        public static void SetPlatform(RuntimePlatform p) { Application.platform = p; }
        public static void SetInternet(NetworkReachability r) { Application.internetReachability = r; }
        public static void SetLanguage(SystemLanguage l) { Application.systemLanguage = l; }

        /// <summary>A click on a UI object: its components' IPointerClickHandler in order.</summary>
        public static void Click(GameObject g)
        {
            PointerEventData data = new PointerEventData(EventSystem.current) { position = g.transform.position, pressPosition = g.transform.position };
            // Only the clicked object's own handlers run, with no raycast and no pointer down or
            // up events. Unity's event system would also search the object's parents for a handler
            // when the object has none.
            foreach (IPointerClickHandler h in g.komponenty.OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(data);
        }

        /// <summary>A horizontal drag of dx pixels on a UI object: begin drag, then end drag.</summary>
        public static void Drag(GameObject g, float dx)
        {
            Vector2 start = g.transform.position;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start };
            // Unity also sends IDragHandler.OnDrag while the pointer moves. Here the drag goes
            // straight from begin to end, with the end position dx pixels to the right of the
            // start.
            foreach (IBeginDragHandler h in g.komponenty.OfType<IBeginDragHandler>().ToList()) h.OnBeginDrag(data);
            data.position = start + new Vector2(dx, 0);
            foreach (IEndDragHandler h in g.komponenty.OfType<IEndDragHandler>().ToList()) h.OnEndDrag(data);
        }

        /// <summary>Active UI objects, for a look at the screen.</summary>
        public static IEnumerable<GameObject> ActiveObjects() { return AktivniObjekty(); }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, unscaledTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string s = message == null ? "Null" : message.ToString();
            EngineHost.Log.Add(s);
            Console.WriteLine(s);
        }
        public static void LogWarning(object message) { Log(message); }
        /// <summary>
        /// Warnings and errors land in the same log as plain lines, with no level to tell them
        /// apart as Unity's console has.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static NetworkReachability internetReachability;
        public static SystemLanguage systemLanguage;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get { return EngineHost.NazevSceny(loadedLevel); } }
        public static int levelCount { get { return EngineHost.PocetScen; } }
        /// <summary>What OpenURL and ExternalEval were asked, in order.</summary>
        public static readonly List<string> otevrene = new List<string>();
        static Application() { Reset(); }

        internal static void Reset()
        {
            platform = RuntimePlatform.Android; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English; loadedLevel = -1; otevrene.Clear();
        }

        public static void LoadLevel(string name) { EngineHost.PozadujScenu(name, false); }
        public static void LoadLevel(int index) { EngineHost.PozadujScenu(EngineHost.NazevSceny(index), false); }
        public static void LoadLevelAdditive(string name) { EngineHost.PozadujScenu(name, true); }
        /// <summary>
        /// Neither call opens or runs anything: the URL or script is only recorded in otevrene and
        /// logged.
        /// </summary>
        public static void OpenURL(string url) { otevrene.Add(url); Debug.Log("Application.OpenURL: " + url); }
        public static void ExternalEval(string script) { otevrene.Add(script); Debug.Log("Application.ExternalEval: " + script); }
        /// <summary>
        /// Nothing exits here. The flag only makes Step stop running frames, after PlayerPrefs have
        /// been written to the file, if one is set.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width, height, sleepTimeout;
        public static ScreenOrientation orientation;
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
        static Screen() { Reset(); }
        internal static void Reset()
        {
            // These are fixed values, not a real display's. Writing these fields changes nothing
            // except what later reads of them return.
            width = 1920; height = 1080; sleepTimeout = SleepTimeout.SystemSetting; orientation = ScreenOrientation.LandscapeLeft;
            autorotateToLandscapeLeft = autorotateToLandscapeRight = true; autorotateToPortrait = autorotateToPortraitUpsideDown = false;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> hodnoty = new Dictionary<string, object>();
        internal static string soubor;

        internal static void Reset() { hodnoty.Clear(); soubor = null; }

        internal static void NastavSoubor(string cesta)
        {
            soubor = cesta;
            hodnoty.Clear();
            if (cesta == null || !File.Exists(cesta)) return;
            foreach (KeyValuePair<string, string[]> p in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(cesta)))
            {
                string v = p.Value[1];
                hodnoty[p.Key] = p.Value[0] == "i" ? int.Parse(v) : p.Value[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
            }
        }

        /// <summary>
        /// Unity keeps prefs in platform storage, but here they persist only in the JSON file named
        /// by PlayerPrefsFile. Each key maps to a type letter (i, f or s) and the value as text,
        /// and with no file set Save does nothing.
        /// </summary>
        public static void Save()
        {
            if (soubor == null) return;
            Dictionary<string, string[]> data = hodnoty.ToDictionary(p => p.Key, p => new[] {
                p.Value is int ? "i" : p.Value is float ? "f" : "s",
                p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString() });
            File.WriteAllText(soubor, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue = 0) { object v; return hodnoty.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return hodnoty.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return hodnoty.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { hodnoty[key] = value; }
        public static void SetFloat(string key, float value) { hodnoty[key] = value; }
        public static void SetString(string key, string value) { hodnoty[key] = value ?? ""; }
        public static bool HasKey(string key) { return hodnoty.ContainsKey(key); }
        public static void DeleteKey(string key) { hodnoty.Remove(key); }
        public static void DeleteAll() { hodnoty.Clear(); }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> osy = new Dictionary<string, float>();
        internal static readonly HashSet<string> tlacitka = new HashSet<string>();
        internal static readonly HashSet<KeyCode> stisknuto = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> dole = new HashSet<KeyCode>();
        internal static string[] joysticky = new string[0];
        internal static Vector2 dotyk;
        internal static bool dotykDrzen;
        static Touch? posledniDotyk;
        static Vector3 predchoziMys;
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// Only keys from PressKey count here, and only for the one frame after the press. Unity's
        /// anyKeyDown also turns true for mouse buttons.
        /// </summary>
        public static bool anyKeyDown { get { return dole.Count > 0; } }
        static Input() { Reset(); }

        internal static void Reset()
        {
            osy.Clear(); tlacitka.Clear(); stisknuto.Clear(); dole.Clear(); joysticky = new string[0];
            dotykDrzen = false; posledniDotyk = null; touches = new Touch[0];
            acceleration = new Vector3(0, 0, -1); mousePosition = predchoziMys = Vector3.zero;
        }

        internal static void NovySnimek()
        {
            dole.Clear();
            dole.UnionWith(stisknuto);
            stisknuto.Clear();
            Vector3 posun = mousePosition - predchoziMys;
            predchoziMys = mousePosition;
            osy["Mouse X"] = posun.x * 0.1f;
            osy["Mouse Y"] = posun.y * 0.1f;

            // There is at most one finger here, unlike Unity, which reports every finger on the
            // screen. Touch and Untouch give fingerId 0, which passes Began, then Moved or
            // Stationary by its delta, then one frame of Ended.
            if (dotykDrzen)
            {
                Touch t = new Touch { fingerId = 0, position = dotyk };
                if (posledniDotyk == null) t.phase = TouchPhase.Began;
                else
                {
                    t.deltaPosition = dotyk - posledniDotyk.Value.position;
                    t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                }
                posledniDotyk = t;
                touches = new[] { t };
            }
            else if (posledniDotyk != null)
            {
                Touch t = posledniDotyk.Value;
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
                touches = new[] { t };
                posledniDotyk = null;
            }
            else touches = new Touch[0];
        }

        public static float GetAxis(string axisName) { float v; return osy.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// No smoothing is applied to either axis call: both return the value last set. Unity's
        /// GetAxis smooths keyboard and joystick input, while GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return tlacitka.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return dole.Contains(key); }
        public static string[] GetJoystickNames() { return joysticky; }
    }
}
