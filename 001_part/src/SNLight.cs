/*
 * Every frame, renders the attached camera again with all objects drawn by shadowShader, since the
 * replacement tag is null.
 */
using UnityEngine;

public class SNLight : MonoBehaviour {

    public Camera myCam;
    public Shader shadowShader;
    public void Start()
    {
    	myCam = gameObject.GetComponent<Camera>();
    }
    
    public void Update()
    {
        myCam.SetReplacementShader(shadowShader, null);
  myCam.Render();
    }
}
