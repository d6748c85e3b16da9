// Shared start of every test: the stand-in reset, PlayerPrefs cleared, and the static fields of the
// scripts and of the services' stand-ins set back to their values before the first test ran.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Zaklad : IDisposable
{
	static List<(FieldInfo pole, object hodnota)> puvodni;

	protected Zaklad ()
	{
		if (puvodni == null)
			puvodni = StatickaPole ().Select (p => (p, Kopie (p.GetValue (null)))).ToList ();
		foreach ((FieldInfo pole, object hodnota) in puvodni) {
			if (!pole.IsInitOnly)
				pole.SetValue (null, Kopie (hodnota));
			else if (pole.GetValue (null) is Array pevne)
				Array.Copy ((Array)hodnota, pevne, pevne.Length);
			else if (pole.GetValue (null) is IList seznam) {
				seznam.Clear ();
				foreach (object x in (IList)hodnota)
					seznam.Add (x);
			} else if (pole.GetValue (null) is IDictionary slovnik)
				slovnik.Clear ();
		}
		EngineHost.Reset ();
		UnityEngine.Random.InitState (1);
	}

	static IEnumerable<FieldInfo> StatickaPole ()
	{
		Type[] jadro = { typeof(EngineHost), typeof(MonoBehaviour), typeof(Time), typeof(Input), typeof(Application), typeof(Screen), typeof(PlayerPrefs) };
		return new[] { typeof(Engine).Assembly, typeof(GameObject).Assembly }
			.SelectMany (a => a.GetTypes ())
			.Where (t => !t.IsGenericTypeDefinition && !jadro.Contains (t) && !t.Name.Contains ("<"))
			.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where (f => !f.IsLiteral);
	}

	static object Kopie (object v)
	{
		if (v is Array a)
			return a.Clone ();
		if (v is IList || v is IDictionary)
			return Activator.CreateInstance (v.GetType (), v);
		return v;
	}

	public void Dispose ()
	{
		Assert.Empty (EngineHost.Chyby);
	}

	/// <summary>The game as the start plays it: "Init" loaded, then "Hra" from it.</summary>
	protected static void SpustHru ()
	{
		Sceny.Registruj ();
		EngineHost.LoadFirstScene ();
		Snimky (3);
	}

	/// <summary>A small scene built in code, as a Unity scene would hold a component.</summary>
	protected static void Scena (Action postav)
	{
		EngineHost.RegisterScene ("Test", postav);
		EngineHost.LoadFirstScene ();
	}

	protected static void Snimky (int n)
	{
		EngineHost.Step (n, 1f / 60f);
	}

	protected static GameObject Objekt (string jmeno)
	{
		return EngineHost.ActiveObjects ().FirstOrDefault (g => g.name == jmeno);
	}

	protected static void Klik (string jmeno)
	{
		GameObject g = Objekt (jmeno);
		Assert.True (g != null, jmeno + " is not active");
		EngineHost.Click (g);
	}

	protected static string Text (string jmeno)
	{
		return Objekt (jmeno).GetComponent<Text> ().text;
	}

	protected static T Najdi<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static bool Zalogovano (string cast)
	{
		return EngineHost.Log.Any (l => l.Contains (cast));
	}
}
