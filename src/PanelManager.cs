/*
 * Shows one panel of a set at a time and turns the others off, at once or after a delay, with an
 * optional fade. When fading is on, Awake first records every panel's graphics and their original
 * alphas, then shows prvniPanel. A delayed or faded change fades the current panel out in Update,
 * waits in a coroutine, swaps panels, fades in, and ends with a VypniPrechod Invoke that restores
 * the stored alphas. The current index also picks the Escape button and the EventSystem highlight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class PanelManager : MonoBehaviour

{
	[System.Serializable]
	public class Panely
	{
		public GameObject panel;
		[Space(10), Tooltip("Co bude vybrane pro joysticky")]
		public GameObject highlight;
		[Tooltip("Co bude vybrane po opusteni panelu")]
		public GameObject highlightExit;
		[Tooltip("Jake tlacitko se provadi navrat (ESC)")]
		public Button escapeButton;
		[HideInInspector]
		public List<MaskableGraphic> maskable;
		[HideInInspector]
		public List<float> elementyAlfa;
		[HideInInspector]
		public GameObject prvniPanel;

		public void NastavMaskable()
		{
			// The caller activates the panel first so its children are returned. elementyAlfa
			// keeps each graphic's original alpha at the same index as maskable and later caps
			// that graphic's fade. Every panel except the first starts transparent.
			maskable.AddRange(panel.GetComponentsInChildren<MaskableGraphic>());
			foreach(var mg in maskable)
			{

				elementyAlfa.Add(mg.color.a);
				if(panel != prvniPanel)
				mg.color = new Color(mg.color.r,mg.color.g,mg.color.b,0);
			}
		}
	}



	[Header("Nastaveni")]
	public GameObject prvniPanel;
	[Tooltip("0 zobrazi okamzite, globalni nastaveni. Kazde volani muze mit sve nastaveni"),Range(0,3)]
	public float casZobrazeniPanelu;


	


	[Header("Animovany prechod")]
	public bool animovanyPrechod;	
	[Range(0,3)]
	public float delkaPrechodu = 0.4f;

	
	[Header("Panely")]
	public Panely[] panely; 



	int soucasnyPanelIndex = 0;
	bool prechodAnimuj;
	float alfa = 1;
	bool prechodMizeni;

	public void ZobrazPanel(GameObject jakyPanel)
	{
		// Cancels any pending delayed switch, so the latest request wins.
		StopAllCoroutines();

		if(animovanyPrechod)
		{
			// With fading, even this call waits delkaPrechodu so the fade-out ends before the
			// switch.
			ZobrazPanel(jakyPanel, delkaPrechodu);		
		}
		else
		{
			if(casZobrazeniPanelu > 0)
			ZobrazPanel(jakyPanel, casZobrazeniPanelu);
			else
			{
				//zobrazeni okamzitiho panelu, bez prechodu
				ProvedZobrazeniPanelu(jakyPanel);
			}
		}
	}


	public void ZobrazPanel(GameObject jakyPanel, float zaJakDlouhoZobrazit)
	{
		if(animovanyPrechod)
		{
			//pro pripad, ze se to vola prilis brzo - prerusim invoke
			CancelInvoke("VypniPrechod");

			// Update now lowers alfa on the current panel; the coroutine later flips prechodMizeni
			// to fade back in.
			prechodAnimuj=true;
			prechodMizeni = true;
		}
		StopAllCoroutines();
		StartCoroutine(ProvedZobrazeniPaneluCekej(jakyPanel, zaJakDlouhoZobrazit));


	}

//pokud panel z inspectoru je na jinem panelu, staci tohle volat:
	public void ZobrazPanel(string jakyPanel)
	{
		ZobrazPanel(NajdiPanelPodleJmena(jakyPanel));
	}

	
//pokud panel z inspectoru je na jinem panelu, staci tohle volat:
	public void ZobrazPanel(string jakyPanel, float zaJakDlouhoZobrazit)
	{
		ZobrazPanel(NajdiPanelPodleJmena(jakyPanel), zaJakDlouhoZobrazit);
	}

	public void ZobrazEscapePanel()
	{
		// Escape does nothing while an active DialogOkno exists.
		if(FindObjectOfType<DialogOkno>() != null)
		return;

		if(panely[soucasnyPanelIndex].escapeButton != null)
		panely[soucasnyPanelIndex].escapeButton.onClick.Invoke();
	}

	void Awake()
	{
		NastavAnimovanyPrechod();
		if(prvniPanel != null)
		ProvedZobrazeniPanelu(prvniPanel);
	}

	void Update()
	{
		if(prechodAnimuj)
		{

			if(prechodMizeni)
			alfa -= Time.deltaTime / delkaPrechodu;
			else
			alfa += Time.deltaTime / delkaPrechodu;


			alfa = Mathf.Clamp01(alfa);
			
			// alfa is shared, but each graphic is capped at its stored alpha, so one stored at 0.5
			// stays at 0.5 while alfa rises past it.
			for(int i = 0; i < panely[soucasnyPanelIndex].maskable.Count; i++)
			NastavAlfu(panely[soucasnyPanelIndex].maskable[i], alfa, panely[soucasnyPanelIndex].elementyAlfa[i]);
		
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		ZobrazEscapePanel();			

	}


void NastavAnimovanyPrechod()
{
	if(animovanyPrechod)
	{
		foreach(var p in panely)
		{
			p.panel.SetActive(true);
			p.prvniPanel = prvniPanel;
			
			p.NastavMaskable();
			p.panel.SetActive(false);
		}
	}
}


	IEnumerator ProvedZobrazeniPaneluCekej(GameObject jakyPanel, float zaJakDlouhoZobrazit)
	{	

		yield return new WaitForSeconds(zaJakDlouhoZobrazit);

		if(animovanyPrechod)
		{
			prechodMizeni = false;
			// VypniPrechod runs after the fade-in time, stops the fading in Update and restores
			// every stored alpha.
			Invoke("VypniPrechod", delkaPrechodu);
		}

		// The fade-in then applies to the new panel, because this call updates soucasnyPanelIndex.
		ProvedZobrazeniPanelu(jakyPanel);

	}

	GameObject NajdiPanelPodleJmena(string jmenoPanelu)
	{
		foreach(var panel in panely)
		{
			if(panel.panel.name == jmenoPanelu)
			return panel.panel;
		}

		Debug.Log("<color=red>" +  "Panel " + jmenoPanelu + "nebyl nalezen" + "</color>");
		// The null result reaches ZobrazPanel; no panel matches it, so every panel gets turned
		// off.
		return null;
	}

	void ProvedZobrazeniPanelu(GameObject jakyPanel)
	{

		//zapnu vybrany panel, ostatni vypnu
		int i = 0;
		foreach(var panel in panely)
		{

			if(panel.panel == jakyPanel)
			{
			panel.panel.SetActive(true);
			
			//nastaveni vybraneho elementu pro joysticky - zvyrazneni
			if(panely[soucasnyPanelIndex].highlightExit != null)
			EventSystem.current.SetSelectedGameObject(panely[soucasnyPanelIndex].highlightExit);

			soucasnyPanelIndex = i;

			//nastaveni vybraneho elementu pro joysticky - zvyrazneni
			if(panel.highlight != null)
			EventSystem.current.SetSelectedGameObject(panel.highlight);
				
			}
			else
			{
				
				panel.panel.SetActive(false);

			}

			i++;
		}
	}

	void VypniPrechod()
	{
		prechodAnimuj = false;

		for(int i = 0; i < panely[soucasnyPanelIndex].maskable.Count; i++)
		NastavAlfu(panely[soucasnyPanelIndex].maskable[i], panely[soucasnyPanelIndex].elementyAlfa[i], 
						panely[soucasnyPanelIndex].elementyAlfa[i]);
	}

	void NastavAlfu(MaskableGraphic mg, float hodnota, float maxAlfa)
	{
		hodnota = Mathf.Clamp(hodnota, 0, maxAlfa);
		mg.color = new Color(mg.color.r, mg.color.g, mg.color.b, hodnota);	
	}

}
