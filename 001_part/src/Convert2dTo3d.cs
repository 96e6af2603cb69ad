/*
 * Turns a render texture's image into colored voxel copies. Awake creates a CPU texture of the
 * same size and a pool with one voxel per texel. After each camera render, OnPostRender copies the
 * screen into that texture, lifts every voxel 1000 units, then samples pixels at xSkip/ySkip
 * strides. Each non-black sample places a voxel either as depth relief or wrapped onto a cylinder.
 * MakeItHappen samples once more and creates new voxels instead of reusing the pool.
 */
using UnityEngine;
using System.Collections;

public class Convert2dTo3d : MonoBehaviour {

	public RenderTexture myTexture;
    public GameObject voxel;
    public int xSkip;
    public int ySkip;
    public int zDepth;
    public bool goAround;
     
    public int tilesPerFrame;
    private float texWidth;
    private int texHeight;
    private float pDepth;
    private Transform thisVoxel;
    private bool didIt;

    public Transform[] myVoxels;
    public Vector3 myScale;
     
    public Texture2D tex;
    public void Awake ()
    { 
    	tex = new Texture2D (myTexture.width, myTexture.height);
    	print("entrou");
        texWidth = tex.width;
        texHeight = tex.height;
        // Strides of at least 1 visit at most width*height positions, so the sampling never
        // indexes past this array.
        myVoxels = new Transform[tex.width * tex.height];

        myScale = voxel.transform.localScale;
        for (var i = 0; i < myVoxels.Length; i++)
        {
            thisVoxel = Instantiate(voxel).transform;
         
             
            myVoxels[i] = thisVoxel;
        }
    }
    
    public void OnPostRender ()
    {
        tex.ReadPixels (new Rect (0, 0, tex.width, tex.height),0,0); // Grab the current screen
        tex.Apply();


        for (int i = 0; i < myVoxels.Length; i++)

    	{
    		Vector3 raised = myVoxels[i].position;
    		// Only voxels reused for a non-black sample are placed back below, so the rest keep
    		// climbing 1000 units each frame.
    		raised.y += 1000;
    		myVoxels[i].position = raised;
    	}




        // The index advances for every sampled position, black ones too, so each pixel keeps the
        // same pooled voxel from frame to frame.
        var voxelIndex = 0;
        var pX = 0;
        var pY = 0;
        var n = 0;
        // xSkip and ySkip must be positive, or pX or pY never advances and the loop does not end.
        while (pY < texHeight)
        {
            pDepth = tex.GetPixel(pX, pY).grayscale;
            if (pDepth != 0)
            {
                thisVoxel = myVoxels[voxelIndex];
                
                if (!goAround)
                {
                    thisVoxel.position = voxel.transform.position + new Vector3(pX, pY, -pDepth * zDepth);
                    // Scale grows with the cube of brightness times 5: grayscale 0.5 gives 0.625
                    // of the base scale, and white gives 5 times.
                    thisVoxel.localScale = myScale * pDepth*pDepth*pDepth*5  ;
                    
                }
                else
                {
                    // Because texWidth is a float, the division keeps its fraction: column 64 of a
                    // 256-wide texture maps to 90 degrees.
                    var thisAngle =  Mathf.Lerp(0, 360, (pX / texWidth));
                    Vector3 angles = thisVoxel.eulerAngles;
                    angles.y = thisAngle;
                    thisVoxel.eulerAngles = angles;
                    thisVoxel.position = voxel.transform.position;
                    // Pushes the voxel out along its rotated forward by 10 plus depth and up by
                    // the row, placing the image on a cylinder.
                    thisVoxel.position += thisVoxel.TransformDirection(new Vector3(0, pY, 10 + pDepth * zDepth));
                }
                var myRenderer = thisVoxel.gameObject.GetComponent<Renderer>();
                // Renderer.material gives each voxel its own material instance, so one voxel's
                // color does not affect the others.
                myRenderer.material.color = tex.GetPixel(pX, pY);
            }
            pX += xSkip;
            if (pX >= texWidth)
            {
                pX = 0;
                pY += ySkip;
            }
            n++;
            if (n >= tilesPerFrame)
            {
                n = 0;
            }
            voxelIndex++;
        }
    }
     
     
     
    /// <summary>
    /// Runs its loop only on the first call, guarded by didIt. It builds all voxels before
    /// returning an enumerator with no items, and later calls return null.
    /// </summary>
    public IEnumerator MakeItHappen()
    {
    	if (!didIt)
    	{
	    	didIt = true;
	    	var pX = 0;
	        var pY = 0;
	        var n = 0;
	        while (pY < texHeight)
	        {
	            pDepth = tex.GetPixel(pX, pY).grayscale;
	            if (pDepth != 2000)
	            {
	                thisVoxel = Instantiate(voxel).transform;
	                
	                
	                if (!goAround)
	                {
	                    thisVoxel.position = voxel.transform.position + new Vector3(pX, pY, -pDepth * zDepth);
	                    // With a base scale of 1 and grayscale 0.5, each axis becomes 1.1 + 0.5 =
	                    // 1.6.
	                    thisVoxel.localScale = thisVoxel.localScale*1.1f + new Vector3 (pDepth,pDepth,pDepth);
	                }
	                else
	                {
	                    var thisAngle =  Mathf.Lerp(0, 360, (pX / texWidth));
	                    Vector3 angles = thisVoxel.eulerAngles;
	                    angles.y = thisAngle;
	                    thisVoxel.eulerAngles = angles;
	                    thisVoxel.position = voxel.transform.position;
	                    thisVoxel.position += thisVoxel.TransformDirection(new Vector3(0, pY, 10 + pDepth * zDepth));
	                }
	                var myRenderer = thisVoxel.gameObject.GetComponent<Renderer>();
	                myRenderer.material.color = tex.GetPixel(pX, pY);
	            }
	            pX += xSkip;
	            if (pX >= texWidth)
	            {
	                pX = 0;
	                pY += ySkip;
	            }
	            n++;
	            if (n >= tilesPerFrame)
	            {
	                n = 0;
	            }
	        }
	        return new object[0].GetEnumerator();
    	}  
    	return null;
    }
}
