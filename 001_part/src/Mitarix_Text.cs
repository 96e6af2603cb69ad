/*
 * Sets this object's TextMesh text or color, and plays its Animation component.
 */
using UnityEngine;

[System.Serializable]
public class Mitarix_Text : MonoBehaviour
{

	public virtual void Write(string s){
		((TextMesh)GetComponent(typeof(TextMesh))).text = s;
	}

	public virtual void SetColor(Color c){
		((TextMesh)GetComponent(typeof(TextMesh))).color = c;
	}

	public virtual void Animate(){
		GetComponent<Animation>().Play();
	}
}
