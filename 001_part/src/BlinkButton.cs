using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching this component adds no behaviour.
/// </summary>
public class BlinkButton : MonoBehaviour
{
	// Use this for initialization
	public void Start ()
	{
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
