/*
 * Acts as buoyancy while colliders stay in this trigger. Each one's parent rigidbody is pushed
 * along this object's up axis, at the collider's position. The push grows with how far the
 * collider sits below this object's y plus lossyScaleY.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	Transform[] waterPoints;
	GameObject thisGO;
    SkinnedMeshRenderer thisMR;
    MeshFilter thisMF;
    Transform thisTransform;
    int i;
    RaycastHit hit;
    float waterY;
    public float lossyScaleY;
    Vector3 forceToAdd;
    public void Awake ()
    {
    	thisGO = gameObject;

    	thisTransform = thisGO.transform;
    	// An unset value defaults to twice the world y scale, so a scale of 3 gives 6.
    	if (lossyScaleY == 0)
    	lossyScaleY = thisTransform.lossyScale.y/0.5f;
    }

    public void OnTriggerStay (Collider c)
    {
            thisGO = c.gameObject;

            print(Time.time);
            // A collider 2 units below the surface gets a force of 8 to 10 along up; the random
            // factor varies it each physics step.
            forceToAdd = thisTransform.TransformDirection(Vector3.up) * (thisTransform.position.y + lossyScaleY - thisGO.transform.position.y) * Random.Range(4f, 5f);
            thisGO.transform.parent.GetComponent<Rigidbody>().AddForceAtPosition(forceToAdd, thisGO.transform.position);
    }
}
