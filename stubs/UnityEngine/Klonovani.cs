// Stand-in for Unity: Instantiate. Clones an object's whole hierarchy and, as Unity does, points every
// reference in the clone's components that pointed into the original at the clone's counterpart.
// Own code, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Klonovani
    {
        static readonly Type[] zaklady = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Klonuj(Object original, Vector3? pozice, Quaternion? rotace)
        {
            GameObject zdroj = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> mapa = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject klon;
            EngineHost.potlaceni++;
            try
            {
                klon = KlonujObjekt(zdroj, mapa);
                klon.name = zdroj.name + "(Clone)";
                foreach (KeyValuePair<object, object> p in mapa.ToList())
                    if (p.Key is Component k && !(k is Transform)) KopirujPole(k, (Component)p.Value, mapa);
                klon.transform.position = pozice ?? zdroj.transform.position;
                klon.transform.rotation = rotace ?? zdroj.transform.rotation;
            }
            finally { EngineHost.potlaceni--; }
            EngineHost.Aktivuj(klon);
            return (Object)mapa[original];
        }

        static GameObject KlonujObjekt(GameObject zdroj, Dictionary<object, object> mapa)
        {
            GameObject g = zdroj.transform is RectTransform ? new GameObject(zdroj.name, typeof(RectTransform)) : new GameObject(zdroj.name);
            g.tag = zdroj.tag;
            g.aktivni = zdroj.aktivni;
            mapa[zdroj] = g;
            mapa[zdroj.transform] = g.transform;
            g.transform.localScale = zdroj.transform.localScale;
            // Of the RectTransform's layout, only sizeDelta and offsetMin are carried over,
            // whereas Unity's Instantiate copies the whole RectTransform.
            if (zdroj.transform is RectTransform rz)
            {
                RectTransform rk = (RectTransform)g.transform;
                rk.sizeDelta = rz.sizeDelta; rk.offsetMin = rz.offsetMin;
            }
            foreach (Component c in zdroj.komponenty.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                if (c is Behaviour b) ((Behaviour)n).zapnuto = b.zapnuto;
                g.komponenty.Add(n);
                mapa[c] = n;
            }
            foreach (Transform d in zdroj.transform.deti)
            {
                GameObject dg = KlonujObjekt(d.gameObject, mapa);
                dg.transform.rodic = g.transform;
                g.transform.deti.Add(dg.transform);
                dg.transform.lokalniPozice = d.lokalniPozice;
                dg.transform.lokalniRotace = d.lokalniRotace;
            }
            return g;
        }

        internal static IEnumerable<FieldInfo> Pole(Type typ)
        {
            for (Type t = typ; t != null && !zaklady.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serializovane(f)) yield return f;
        }

        /// <summary>The stand-in's own state is all kept; a script keeps what Unity serializes.</summary>
        static bool Serializovane(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            Type t = f.FieldType;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            // Any struct passes here, while Unity serializes a custom struct only when it is
            // marked [Serializable]. So such a field is copied by Instantiate here but left at its
            // default in Unity.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute));
        }

        /// <summary>As Unity's serialization does, a new script's serialized arrays, lists, strings and
        /// [Serializable] classes start empty rather than null.</summary>
        internal static void VychoziHodnoty(object o, int hloubka = 0)
        {
            // Nesting stops past depth 7, sooner than Unity's serialization depth limit of 10.
            if (hloubka > 7) return;
            foreach (FieldInfo f in Pole(o.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v is Array a) { foreach (object x in a) if (TridaDat(x?.GetType())) VychoziHodnoty(x, hloubka + 1); continue; }
                if (v != null) { if (TridaDat(t)) VychoziHodnoty(v, hloubka + 1); continue; }
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (TridaDat(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object n = Activator.CreateInstance(t);
                    VychoziHodnoty(n, hloubka + 1);
                    f.SetValue(o, n);
                }
            }
        }

        static bool TridaDat(Type t)
        {
            return t != null && t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute)) && t.Assembly != typeof(Object).Assembly;
        }

        static void KopirujPole(object zdroj, object cil, Dictionary<object, object> mapa)
        {
            foreach (FieldInfo f in Pole(zdroj.GetType())) f.SetValue(cil, Hodnota(f.GetValue(zdroj), mapa));
        }

        static object Hodnota(object v, Dictionary<object, object> mapa)
        {
            if (v == null) return null;
            if (v is Object o) { object m; return mapa.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            object hotovy;
            if (!t.IsValueType && mapa.TryGetValue(v, out hotovy)) return hotovy;
            if (v is Delegate d)
            {
                Delegate vysledek = null;
                foreach (Delegate cast in d.GetInvocationList())
                {
                    object cilMapa;
                    Delegate nova = cast.Target != null && mapa.TryGetValue(cast.Target, out cilMapa)
                        ? Delegate.CreateDelegate(cast.GetType(), cilMapa, cast.Method) : cast;
                    vysledek = Delegate.Combine(vysledek, nova);
                }
                return vysledek;
            }
            if (v is Array a)
            {
                Array kopie = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) kopie.SetValue(Hodnota(a.GetValue(i), mapa), i);
                return kopie;
            }
            if (v is IList seznam && t.IsGenericType)
            {
                IList kopie = (IList)Activator.CreateInstance(t);
                foreach (object x in seznam) kopie.Add(Hodnota(x, mapa));
                return kopie;
            }
            if (v is IDictionary slovnik)
            {
                IDictionary kopie = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in slovnik) kopie[e.Key] = Hodnota(e.Value, mapa);
                return kopie;
            }
            if (t.IsValueType && t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).All(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum))
                return v;
            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute)) || t.Assembly == typeof(Object).Assembly)
            {
                object kopie = RuntimeHelpers.GetUninitializedObject(t);
                // The copy is registered before its fields are copied, so cycles end. It also
                // means two fields sharing one [Serializable] object share one copy in the clone,
                // where Unity's serializer gives each field its own copy.
                if (!t.IsValueType) mapa[v] = kopie;
                for (Type z = t; z != null && z != typeof(object) && z != typeof(ValueType); z = z.BaseType)
                    foreach (FieldInfo f in z.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(kopie, Hodnota(f.GetValue(v), mapa));
                return kopie;
            }
            return v;
        }
    }
}
