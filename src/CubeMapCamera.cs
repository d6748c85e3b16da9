using UnityEngine;

public class CubeMapCamera : MonoBehaviour {
	
	public Cubemap cubemap;
	
	// Update is called once per frame
	void Update () {
	
		// Rebakes only on the frame R goes down, so holding the key renders once; needs a Camera
		// on this object and an assigned cubemap.
		if (Input.GetKeyDown(KeyCode.R))
			this.GetComponent<Camera>().RenderToCubemap(cubemap);

	}
	
}
