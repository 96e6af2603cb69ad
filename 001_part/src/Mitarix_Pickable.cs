/*
 * Drives one pooled pickup from launch to collection. InsertIt launches it and names it after the
 * first character of its sprite's name. Names 1, 2 and 3 remove the matching helmet, armor or
 * shield from player one and mark the piece epic. CountDown makes the pickup collectable after 0.4
 * seconds and removes ordinary pieces after ten, while epic pieces wait for that player.
 * Collisions and timeouts both end in RemoveIt, which equips the sprite, gives back the shadow and
 * returns the pickup to its pool.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mitarix_Pickable : MonoBehaviour{
public Rigidbody2D myRigidbody;
public GameObject myGO;

public bool available; //to be used as a flag to know if pickup is free to use

float timer; float timer2;

GameObject collisionObject;
public Mitarix_Shadow myShadow;
public Transform myT;
public float timerr;
SpriteRenderer mySprite;
int uses;
bool hasShadow = false;

bool picked = false;
public Transform player;
public bool epicSomething;

	public virtual void Awake(){
		available = true;
		myT = transform;
		myRigidbody = GetComponent<Rigidbody2D>();
		myGO = gameObject;
		mySprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		uses = 3;
	}
	
	public virtual void Start(){
	}
	
	/// <summary>
	/// This is not an iterator, so its body runs as soon as it is called: it returns null while the
	/// pickup is in use and an empty enumerator otherwise.
	/// </summary>
	public virtual IEnumerator InsertIt(Vector3 p, Vector3 v, Sprite s){
		
		if(!available)return null;
		picked = false;
		myRigidbody.gravityScale = 1;
		myRigidbody.mass = 0.5f;
		epicSomething = false;
		myGO.layer = 31;
		// Example: a sprite whose name starts with 2 names the object 2, which selects the armor
		// branch below.
		myGO.name = string.Empty + s.name[0];
		myT.position = p;
		myRigidbody.AddForce((v * 1.1f + new Vector3(0,1000,0)));
		// The shadow is requested only once and kept until RemoveIt drops it.
		if(hasShadow == false){
			myShadow = Mitarix_ShadowGod.instance.Request(myT);
			hasShadow = true;
		}
		mySprite.sprite = s;
		available = false;
		if(myGO.name == "1" || myGO.name == "2" || myGO.name == "3"){
			myRigidbody.mass = 0.5f;
			player = ZalroTor.instance.player1;
			if(myGO.name =="1"){
				ZalroTor.instance.player1script.helmet.active = false;
				ZalroTor.instance.player1script.epicHelmet = false;
				
				ZalroTor.instance.player1script.helmetOn = false;
				} else if(myGO.name == "2"){
				ZalroTor.instance.player1script.armor.active = false;
				ZalroTor.instance.player1script.epicArmor = false;
				
				ZalroTor.instance.player1script.armorOn = false;
				} else if(myGO.name == "3"){
				ZalroTor.instance.player1script.shield.active = false;
				ZalroTor.instance.player1script.epicShield = false;
				
				ZalroTor.instance.player1script.shieldOn = false;
				}
			epicSomething = true;
		}
		
		StartCoroutine(CountDown());
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual IEnumerator EpicMagnet(){
		while(picked == false){
		myGO.layer = 12;
		yield return null;
		}
		
	}
	
	public virtual IEnumerator RemoveIt(){
		// Epic pieces stay until collected; the collision handler clears epicSomething first so
		// this proceeds. A piece already on its way back (available) is not removed twice.
		if(epicSomething == true || available)yield break;
		ZalroTor.instance.player1script.EpicEquip(mySprite.sprite);
		picked = true;
		Mitarix_ShadowGod.instance.Drop(myShadow);
		hasShadow = false;
		available = true;
		// One frame passes before the layer is reset and the object is deactivated.
		yield return null;
		myGO.layer = 31;
		Mitarix_PickableGod.instance.Drop(this);
		myGO.active = false;
	}
	
	public virtual IEnumerator CountDown(){
		timer = Time.time;
		while(Time.time - timer < 0.4f)yield return null;
		myGO.layer = 12;
		myRigidbody.mass = 0.1f;
		if(epicSomething == false){	
			// This is measured from the same start time, so an ordinary piece stays on layer 12
			// for about 9.6 more seconds.
			while(Time.time - timer < 10){
				myGO.layer = 12;
				yield return null;
			}
			if(!available)StartCoroutine(RemoveIt());
		} else 
		StartCoroutine(EpicMagnet());
	}
	
	public virtual IEnumerator CountDown2(){
		timerr = Time.time;
		myGO.layer = 31;
		// Uses the same pattern with longer timings: layer 31 for 0.7 seconds, then layer 12 until
		// 19 seconds after the start.
		while(Time.time - timerr < 0.7f)
		{
			myGO.layer = 31;
			yield return null;
		}
		myGO.layer = 12;
		while(Time.time - timerr < 19){
			
			myGO.layer = 12;
			yield return null;
		}
		if(!available)StartCoroutine(RemoveIt());
	}
	
	public virtual void OnCollisionEnter2D(Collision2D c){
		collisionObject = c.gameObject;
		if(collisionObject.layer == 10 || collisionObject.layer == 8 || collisionObject.layer == 13 || (collisionObject.layer == 31 && (collisionObject.name == "Hero" || collisionObject.name == "e"))){
			// Layers 10 and 13 count only for objects named Hero or e, while any object on layer 8
			// counts.
			if(collisionObject.layer == 10 || collisionObject.layer == 13)if(collisionObject.name != "Hero" && collisionObject.name != "e") return;
		if(epicSomething == true){
			// Only the stored player transform collects an epic piece; other contacts leave it in
			// place.
			if(collisionObject.transform == player){
			epicSomething = false;
			StartCoroutine(RemoveIt());	
			}
		}else StartCoroutine(RemoveIt());
			

		}
	}
	
}
