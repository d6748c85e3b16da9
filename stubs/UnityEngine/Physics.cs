// Stand-in for Unity: plain physics. Box colliders are axis-aligned boxes (rotation ignored),
// rigidbodies move by their velocity each fixed step, and trigger messages go to both sides.
// Own code, not Unity's.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual void Hranice(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Hranice(out Vector3 min, out Vector3 max)
        {
            Vector3 m = transform.lossyScale;
            Vector3 stred = transform.position + Vector3.Scale(m, center);
            Vector3 pul = Vector3.Scale(m, size) * 0.5f;
            pul = new Vector3(Mathf.Abs(pul.x), Mathf.Abs(pul.y), Mathf.Abs(pul.z));
            min = stred - pul;
            max = stred + pul;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>Pushes the body away from the point, less the further its collider is, none beyond the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 bod = transform.position;
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                Vector3 min, max;
                c.Hranice(out min, out max);
                bod = Vector3.Max(min, Vector3.Min(max, explosionPosition));
            }
            Vector3 smer = transform.position - explosionPosition;
            float vzdalenost = (bod - explosionPosition).magnitude;
            if (explosionRadius > 0 && vzdalenost > explosionRadius) return;
            float podil = explosionRadius > 0 ? 1f - vzdalenost / explosionRadius : 1f;
            // Mass plays no part here: velocity changes by force times falloff times
            // Time.fixedDeltaTime. Unity's default ForceMode.Force divides by the body's mass and
            // leaves kinematic bodies untouched, whereas a kinematic body here still gets the
            // velocity (Krok just never moves it).
            velocity += smer.normalized * (explosionForce * podil * Time.fixedDeltaTime);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform
        {
            get
            {
                if (collider == null) return null;
                Rigidbody rb = collider.attachedRigidbody;
                return rb != null ? rb.transform : collider.transform;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> dotyky = new HashSet<(Collider, Collider)>();

        internal static void Reset() { dotyky.Clear(); }

        static List<Collider> Aktivni()
        {
            return EngineHost.AktivniKomponenty().OfType<Collider>().Where(c => c.enabled).ToList();
        }

        static bool Prekryv(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Hranice(out amin, out amax);
            b.Hranice(out bmin, out bmax);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        internal static void Krok(float dt)
        {
            List<Component> komponenty = EngineHost.AktivniKomponenty().ToList();
            foreach (Rigidbody rb in komponenty.OfType<Rigidbody>())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
            }

            // A pair counts once: a body's collider against every collider, but against another
            // body's collider only from the earlier of the two.
            List<Collider> vse = komponenty.OfType<Collider>().Where(c => c.enabled).ToList();
            List<Rigidbody> telesa = vse.Select(c => c.attachedRigidbody).ToList();
            HashSet<(Collider, Collider)> nove = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < vse.Count; i++)
            {
                if (telesa[i] == null) continue;
                for (int j = 0; j < vse.Count; j++)
                {
                    if (i == j || (telesa[j] != null && j < i) || telesa[i] == telesa[j]) continue;
                    if ((vse[i].isTrigger || vse[j].isTrigger) && Prekryv(vse[i], vse[j])) nove.Add((vse[i], vse[j]));
                }
            }

            foreach ((Collider, Collider) p in nove)
            {
                string zprava = dotyky.Contains(p) || dotyky.Contains((p.Item2, p.Item1)) ? "OnTriggerStay" : "OnTriggerEnter";
                Posli(p.Item1, p.Item2, zprava);
                Posli(p.Item2, p.Item1, zprava);
            }
            foreach ((Collider, Collider) p in dotyky)
            {
                if (nove.Contains(p) || nove.Contains((p.Item2, p.Item1))) continue;
                if (p.Item1 == null || p.Item2 == null || !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy) continue;
                Posli(p.Item1, p.Item2, "OnTriggerExit");
                Posli(p.Item2, p.Item1, "OnTriggerExit");
            }
            dotyky = nove;
        }

        static void Posli(Collider komu, Collider other, string zprava)
        {
            if (komu == null || other == null) return;
            List<GameObject> prijemci = new List<GameObject> { komu.gameObject };
            Rigidbody rb = komu.attachedRigidbody;
            if (rb != null && rb.gameObject != komu.gameObject) prijemci.Add(rb.gameObject);
            foreach (GameObject g in prijemci)
                foreach (MonoBehaviour mb in g.komponenty.OfType<MonoBehaviour>().ToList()) mb.Zprava(zprava, other);
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit);
        }

        /// <summary>The nearest collider that the segment crosses, triggers included.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nejblizsi = float.MaxValue;
            Vector3 d = end - start;
            foreach (Collider c in Aktivni())
            {
                Vector3 min, max;
                c.Hranice(out min, out max);
                float t0 = 0f, t1 = 1f;
                if (!Osa(start.x, d.x, min.x, max.x, ref t0, ref t1) || !Osa(start.y, d.y, min.y, max.y, ref t0, ref t1) ||
                    !Osa(start.z, d.z, min.z, max.z, ref t0, ref t1)) continue;
                // A start point inside a box leaves t0 at 0, so that box counts as the nearest
                // hit. Unity's casts do not report colliders that contain the start point.
                if (t0 < nejblizsi)
                {
                    nejblizsi = t0;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Osa(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Mathf.Abs(d) < 1e-9f) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            if (a > b) { float x = a; a = b; b = x; }
            t0 = Mathf.Max(t0, a);
            t1 = Mathf.Min(t1, b);
            return t0 <= t1;
        }
    }
}
