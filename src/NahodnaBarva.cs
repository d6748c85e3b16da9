/*
 * In Awake, unless inactive, picks one random color per group and applies it to every listed
 * renderer and material. Setting renderer.material gives that renderer its own material instance,
 * while the material array changes the assets themselves.
 */
using UnityEngine;

public class NahodnaBarva : MonoBehaviour
{
	[System.Serializable]
public	class MaterialBarva
	{	
		public MeshRenderer[] meshRenderer;
		

		[Header("Material")]
		[Tooltip("Materialy, ktere budou mit novou barvu")]
		public bool zmenMaterial; //change material
		public Material[] material;


		[Tooltip("Z jakych barev se vybira"), Header("Barvy"), Space(10)]
		public Color[] barva;
		
		[Header("Mesh Renderer"), Tooltip("Meshrenderer je unikatni")]
		public bool zmenMeshRenderer = true;
	}

	public MaterialBarva[] materialBarva;
	
	[Header("Nastaveni")]
	public bool aktivni = true; //is active

void Awake()
{
	if(!aktivni)
	return;
	foreach(var matba in materialBarva)
	{
		// Integer Random.Range excludes the upper bound, so the index is 0 to Length-1, shared by
		// both targets of the group.
		int cislo = Random.Range(0, matba.barva.Length);
		if(matba.zmenMeshRenderer)
		{

			foreach(var meshr in matba.meshRenderer)
			{
				meshr.material.color = matba.barva[cislo];
			}
		}

		if(matba.zmenMaterial)
		{
			foreach(var mat in matba.material)
			{
				mat.color = matba.barva[cislo];
			}
		}
	}
}
}
