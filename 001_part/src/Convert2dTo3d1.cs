/*
 * Builds a voxel sculpture from a texture over several frames. Start reads the size and launches a
 * coroutine. The coroutine samples pixels at xSkip/ySkip strides and instantiates a colored voxel
 * for each non-black one. The voxel is placed either as depth relief or around a cylinder, and the
 * coroutine pauses after every tilesPerFrame samples.
 */
using UnityEngine;
using System.Collections;

public class Convert2dTo3d1 : MonoBehaviour
{

	public Texture2D myTexture;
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
     
    public void Start ()
    { 
        texWidth = myTexture.width;
        texHeight = myTexture.height;
        StartCoroutine (MakeItHappen());
    }
     
    public IEnumerator MakeItHappen()
    {
        var pX = 0;
        var pY = 0;
        var n = 0;
        float thisAngle = 0;
        while (pY < texHeight)
        {
            // GetPixel needs the texture to be imported as readable.
            pDepth = myTexture.GetPixel(pX, pY).grayscale;
            if (pDepth != 0)
            {
                thisVoxel = Instantiate(voxel).transform;
                if (!goAround)
                {
                    thisVoxel.position = voxel.transform.position + new Vector3(pX, pY, -pDepth * zDepth);
                }
                else
                {
                    thisAngle =  Mathf.Lerp(0, 360, (pX / texWidth));
                    Vector3 angles = thisVoxel.eulerAngles;
                    angles.y = thisAngle;
                    thisVoxel.eulerAngles = angles;
                    thisVoxel.position = voxel.transform.position;
                    // The cylinder radius is 1000 plus brightness times zDepth, much wider than in
                    // the render-texture version.
                    thisVoxel.position += thisVoxel.TransformDirection(new Vector3(0, pY, 1000 + pDepth * zDepth));
                }
                var myRenderer = thisVoxel.gameObject.GetComponent<Renderer>();
                myRenderer.material.color = myTexture.GetPixel(pX, pY);
            }
            pX += xSkip;
            if (pX >= texWidth)
            {
                pX = 0;
                pY += ySkip;
            }
            n++;
            // With tilesPerFrame 100 and a 256x256 texture at stride 1, the 65536 samples yield
            // 655 times; a value of 0 or less yields after every sample.
            if (n >= tilesPerFrame)
            {
                n = 0;
                yield return null;
            }
        }
    }
}
