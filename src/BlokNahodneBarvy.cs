/*
 * Gives the renderer one material picked at random from the array when the object starts.
 */
using UnityEngine;

public class BlokNahodneBarvy : MonoBehaviour 
{
	public Material[] material;
	public Renderer render;

    void Start(){
        render.material = material[Random.Range(0, material.Length)];
    }
}
