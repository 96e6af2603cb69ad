/*
 * Component whose Start and Main methods both have empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class PauseButtonController : MonoBehaviour {

public virtual void  Start (){
}

public virtual void Main() {
}

}
