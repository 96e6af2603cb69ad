/*
 * Relays animation events to the boss's handlers, and PlayGravel starts the gravel sound and its
 * particles together.
 */
using UnityEngine;


[System.Serializable]
public class Mitarix_MinoAnim : MonoBehaviour
{

public Mitarix_Boss2 boss;
public AudioSource gravel;
public ParticleSystem gravelP;

public virtual void HitFloor(){
boss.FloorHit();
}
public virtual void BackToNormal(){
boss.NormalAgain();
}
public virtual void GoDizzy(){
boss.Dizzy();
}
public virtual void StartRunning(){
boss.StartRunning();
}
public virtual void PlayGravel(){
gravel.Play();
gravelP.Play();
}
}
