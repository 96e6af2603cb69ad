/*
 * Forwards the action button's press and release events to the Mitarix_Hero component on the scene
 * object named Hero, which is looked up again each time this component is enabled.
 */
using UnityEngine;
using Rewired;

[System.Serializable]
public class HeroActionButtonHandler : MonoBehaviour {
private Mitarix_Hero hero;

public virtual void  OnEnable (){
hero = (Mitarix_Hero)GameObject.Find("Hero").GetComponent(typeof(Mitarix_Hero));
}

public virtual void  onActionPressed (){
hero.onActionButtonPressed();
}

public virtual void  onActionReleased (){
hero.onActionButtonReleased();
}

public virtual void Main() {
}

}
