// Stand-in for Unity: objects, components, transforms and the script lifecycle. Own plain code,
// written from how the scripts use these types; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string jmeno = "";

        public virtual string name { get { return jmeno; } set { jmeno = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return this == (o as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Klonovani.Klonuj(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Klonovani.Klonuj(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineHost.znicit.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the hierarchy, even when given a child object. Unity keeps only
            // root objects and only warns for a child, keeping nothing.
            if (go != null) go.transform.root.gameObject.zachovat = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.AktivniKomponenty().OfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.AktivniKomponenty().OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool aktivni = true;
        internal bool prefab;
        internal bool zachovat;
        internal readonly List<Component> komponenty = new List<Component>();
        internal int sceneGenerace;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            Transform t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            komponenty.Add(t);
            sceneGenerace = EngineHost.generace;
            EngineHost.objekty.Add(this);
            foreach (Type c in components)
                if (c != typeof(RectTransform) && c != typeof(Transform)) AddComponent(c);
        }

        public Transform transform { get { return (Transform)komponenty[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return aktivni; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !aktivni) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        internal bool VeSvete { get { return !destroyed && !transform.root.gameObject.prefab; } }

        public void SetActive(bool value)
        {
            if (value == aktivni) return;
            bool predtim = activeInHierarchy;
            aktivni = value;
            bool ted = activeInHierarchy;
            if (!predtim && ted) EngineHost.Aktivuj(this);
            else if (predtim && !ted) EngineHost.Deaktivuj(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // Reads only the first type of each RequireComponent attribute. Unity also adds the
            // second and third types that the attribute can name.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                Transform stary = transform;
                RectTransform rt = new RectTransform();
                rt.gameObject = this;
                rt.PrevezmiOd(stary);
                komponenty[0] = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is MonoBehaviour) Klonovani.VychoziHodnoty(c);
            komponenty.Add(c);
            if (activeInHierarchy) EngineHost.AktivujKomponentu(c);
            return c;
        }

        public T GetComponent<T>() { return komponenty.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return komponenty.FirstOrDefault(c => type.IsInstanceOfType(c)); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> vysledek = new List<T>();
            SberKomponent(vysledek, includeInactive);
            return vysledek.ToArray();
        }

        void SberKomponent<T>(List<T> vysledek, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            vysledek.AddRange(komponenty.OfType<T>());
            foreach (Transform dite in transform.deti) dite.gameObject.SberKomponent(vysledek, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Compares the whole string with each name. Unity's Find treats a name containing '/'
            // as a path down the hierarchy, which this never does.
            return EngineHost.AktivniObjekty().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that was never defined just finds nothing here. Unity throws for an undefined
            // tag.
            return EngineHost.AktivniObjekty().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.AktivniObjekty().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return gameObject.tag == t; }
    }

    public class Behaviour : Component
    {
        internal bool zapnuto = true;
        public bool enabled
        {
            get { return zapnuto; }
            set
            {
                if (zapnuto == value) return;
                zapnuto = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) EngineHost.AktivujKomponentu(mb);
                else if (mb.povoleno) { mb.povoleno = false; mb.Zprava("OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return zapnuto && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool probuzeno, povoleno, spusteno;
        internal readonly List<Vyvolani> vyvolani = new List<Vyvolani>();
        internal readonly List<Coroutine> korutiny = new List<Coroutine>();

        internal class Vyvolani { public string metoda; public float cas; public float opakovani; }

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time)
        {
            vyvolani.Add(new Vyvolani { metoda = methodName, cas = Time.time + time, opakovani = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            vyvolani.Add(new Vyvolani { metoda = methodName, cas = Time.time + time, opakovani = repeatRate });
        }

        public void CancelInvoke() { vyvolani.Clear(); }
        public void CancelInvoke(string methodName) { vyvolani.RemoveAll(v => v.metoda == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { vlastnik = this, koren = routine };
            c.zasobnik.Push(routine);
            korutiny.Add(c);
            c.Pokracuj();
            return c;
        }

        /// <summary>Starts the named method's coroutine, with one argument if it takes one; only these stop by name.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = NajdiMetodu(GetType(), methodName);
            Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
            c.nazev = methodName;
            return c;
        }

        public void StopCoroutine(string methodName) { foreach (Coroutine c in korutiny.Where(k => k.nazev == methodName).ToList()) c.Zastav(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in korutiny.Where(k => k.koren == routine).ToList()) c.Zastav(); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Zastav(); }
        public void StopAllCoroutines() { foreach (Coroutine c in korutiny.ToList()) c.Zastav(); }

        static readonly Dictionary<(Type, string), MethodInfo> metody = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo NajdiMetodu(Type typ, string nazev)
        {
            MethodInfo m;
            if (metody.TryGetValue((typ, nazev), out m)) return m;
            for (Type t = typ; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == nazev).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            metody[(typ, nazev)] = m;
            return m;
        }

        /// <summary>Sends a Unity message; an exception is logged and the frame goes on, as in Unity.</summary>
        internal bool Zprava(string nazev, object argument = null)
        {
            MethodInfo m = NajdiMetodu(GetType(), nazev);
            if (m == null) return false;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { argument };
                object vysledek = m.Invoke(this, args);
                if (vysledek is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { EngineHost.Chyba(ex.InnerException ?? ex); }
            catch (Exception ex) { EngineHost.Chyba(ex); }
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float sekundy;
        public WaitForSeconds(float seconds) { sekundy = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour vlastnik;
        internal IEnumerator koren;
        internal string nazev;
        internal readonly Stack<IEnumerator> zasobnik = new Stack<IEnumerator>();
        internal bool hotovo;
        internal float cekejDo = -1;
        internal Func<bool> podminka;

        internal void Zastav() { hotovo = true; vlastnik.korutiny.Remove(this); }

        internal bool Pripravena()
        {
            if (cekejDo >= 0 && Time.time < cekejDo) return false;
            if (podminka != null && !podminka()) return false;
            return true;
        }

        internal void Pokracuj()
        {
            cekejDo = -1;
            podminka = null;
            while (!hotovo)
            {
                IEnumerator e = zasobnik.Peek();
                bool dalsi;
                try { dalsi = e.MoveNext(); }
                catch (Exception ex) { EngineHost.Chyba(ex); Zastav(); return; }
                if (!dalsi)
                {
                    zasobnik.Pop();
                    if (zasobnik.Count == 0) { Zastav(); return; }
                    continue;
                }
                object y = e.Current;
                if (y is WaitForSeconds w) { cekejDo = Time.time + w.sekundy; return; }
                if (y is WWW www) { podminka = () => www.isDone; return; }
                if (y is Coroutine c) { podminka = () => c.hotovo; return; }
                if (y is IEnumerator vnoreny) { zasobnik.Push(vnoreny); continue; }
                return;
            }
        }
    }

    public class Transform : Component
    {
        internal Vector3 lokalniPozice;
        internal Quaternion lokalniRotace = Quaternion.identity;
        internal Vector3 lokalniMeritko = Vector3.one;
        internal Transform rodic;
        internal readonly List<Transform> deti = new List<Transform>();

        internal void PrevezmiOd(Transform t)
        {
            lokalniPozice = t.lokalniPozice; lokalniRotace = t.lokalniRotace; lokalniMeritko = t.lokalniMeritko;
            rodic = t.rodic;
            if (rodic != null) rodic.deti[rodic.deti.IndexOf(t)] = this;
            deti.AddRange(t.deti);
            foreach (Transform d in deti) d.rodic = this;
        }

        public Transform parent { get { return rodic; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.rodic != null) t = t.rodic; return t; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, meritko = lossyScale;
            Quaternion rot = rotation;
            if (rodic != null) rodic.deti.Remove(this);
            rodic = p;
            if (p != null) p.deti.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 m = p == null ? Vector3.one : p.lossyScale;
                lokalniMeritko = new Vector3(Del(meritko.x, m.x), Del(meritko.y, m.y), Del(meritko.z, m.z));
            }
        }

        static float Del(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 localPosition { get { return lokalniPozice; } set { lokalniPozice = value; } }
        public Quaternion localRotation { get { return lokalniRotace; } set { lokalniRotace = value; } }
        public Vector3 localScale { get { return lokalniMeritko; } set { lokalniMeritko = value; } }

        public Vector3 lossyScale
        {
            get { return rodic == null ? lokalniMeritko : Vector3.Scale(rodic.lossyScale, lokalniMeritko); }
        }

        public Vector3 position
        {
            get { return rodic == null ? lokalniPozice : rodic.TransformPoint(lokalniPozice); }
            set { lokalniPozice = rodic == null ? value : rodic.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return rodic == null ? lokalniRotace : rodic.rotation * lokalniRotace; }
            set { lokalniRotace = rodic == null ? value : Quaternion.Inverse(rodic.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 p) { return rotation * Vector3.Scale(lossyScale, p) + position; }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 m = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Del(v.x, m.x), Del(v.y, m.y), Del(v.z, m.z));
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers) { lokalniRotace = lokalniRotace * Quaternion.Euler(eulers); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// A plain field that nothing else reads or updates. In Unity, offsetMin is derived from
        /// anchoredPosition, sizeDelta and pivot, and setting it changes them.
        /// </summary>
        public Vector2 offsetMin;
        /// <summary>
        /// Reads and writes the x and y of the local position. Unity measures anchoredPosition from
        /// the anchor reference point, so the two agree only when the anchors sit where the local
        /// origin is.
        /// </summary>
        public Vector2 anchoredPosition { get { return lokalniPozice; } set { lokalniPozice = new Vector3(value.x, value.y, lokalniPozice.z); } }
        public Vector3 anchoredPosition3D { get { return lokalniPozice; } set { lokalniPozice = value; } }
    }
}
