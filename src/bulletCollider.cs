/*
 * Applies a bullet's hit when it enters a collider whose root tag matches the bullet's shootToTag.
 * Dogs die at once, are frozen and are removed after 15 seconds. Other targets take damage scaled
 * by hit zone and distance. A lethal hit credits the owner and the team count on the camera.
 */
using UnityEngine;

public class bulletCollider : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		float strenght;

		if (other.transform.root.tag == "Copter")
			print ("collider: " + other.transform.root.tag);

		// The root tag decides whether this bullet can hurt the target, while the child collider's
		// own tag picks the hit zone.
		if (other.transform.root.tag == GetComponent<bullet>().shootToTag) {	
		  if (other.transform.root.tag == "Dog") {
				print ("hit dog");
				// bDie stops a second hit from replaying the howl and the freeze.
				if (!other.transform.root.GetComponent<Dog>().bDie) {			
						other.transform.root.FindChild("Howl").audio.Play();
						other.transform.root.GetComponent<Dog>().bDie = true;
						other.transform.root.GetComponent<Dog>().stopNavigation();
						other.transform.root.transform.rigidbody.velocity = new Vector3(0, 0, 0);
						other.transform.root.transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					Destroy(other.transform.root.gameObject, 15.0f);
				}
				return;
			} else {
				strenght = GetComponent<bullet>().strenght;
				
				// A head hit sets damage to 100 before distance scaling, and the headshot sound
				// plays on the owner unless the owner is computer-controlled.
				if (other.tag == "Head") {
					strenght = 100;
					//for computer soldier in some time even for player, that he not hear computer
					if (!GetComponent<bullet>().bulletOwner.GetComponent<controller>().bComputer)
						GetComponent<bullet>().bulletOwner.transform.FindChild("HeadShot").audio.Play();
				} else if (other.tag == "Body") {
					// With strength 25, the body takes 18.75 and a hand or leg takes 6.25; any
					// other child tag keeps the full value.
					strenght = 0.75f * strenght;
					if (!other.transform.root.GetComponent<controller>().bComputer)
						other.transform.root.transform.FindChild("Bullet").audio.Play();
				} else if (other.tag == "Hand") {
					strenght = 0.25f * strenght;
					if (!other.transform.root.GetComponent<controller>().bComputer)
						other.transform.root.transform.FindChild("Bullet").audio.Play();
				} else if (other.tag == "Leg") {
					strenght = 0.25f * strenght;
					if (!other.transform.root.GetComponent<controller>().bComputer)
						other.transform.root.transform.FindChild("Bullet").audio.Play();
				}

				float efficientDistance = GetComponent<bullet>().efficientDistance;
				float fromDistance= Vector3.Distance(transform.position, GetComponent<bullet>().bulletOwner.transform.position);
				// Damage falls in proportion beyond efficientDistance, so 18.75 at 100 units with
				// a range of 50 becomes 9.375.
				if (fromDistance > efficientDistance) {
					strenght = strenght * efficientDistance / fromDistance;
				}

				if (other.transform.root.GetComponent<Health>().health < 0.1f)
					return; //already death

				
				if (other.transform.root.name == "MySoldier")
					strenght = strenght / 1.5f; // more life, for 100 life global

				// For MySoldier's shots, hits within the 2-second display window add to the shown
				// total val, and later hits restart it; val is set before the tripling within 10
				// units, so it shows a third of the applied damage.
				if (GetComponent<bullet>().bulletOwner.name == "MySoldier") {
					GetComponent<bullet>().bulletOwner.GetComponent<controller>().typ = 1;
					if (GetComponent<bullet>().bulletOwner.GetComponent<controller>().timeToDisplay > 0)
						GetComponent<bullet>().bulletOwner.GetComponent<controller>().val = GetComponent<bullet>().bulletOwner.GetComponent<controller>().val + strenght;
					else
						GetComponent<bullet>().bulletOwner.GetComponent<controller>().val = strenght;
					GetComponent<bullet>().bulletOwner.GetComponent<controller>().timeToDisplay = 2.0f;
					if (Vector3.Distance(GetComponent<bullet>().bulletOwner.transform.position, transform.position) < 10.0f)
						strenght = strenght * 3;
				}

					// On a kill the owner gains only the health that was left, and otherwise the
					// full damage.
					if (strenght >= other.transform.root.GetComponent<Health>().health) {
						//is death
						GetComponent<bullet>().bulletOwner.GetComponent<Info>().points = GetComponent<bullet>().bulletOwner.GetComponent<Info>().points + other.transform.root.GetComponent<Health>().health;

						GetComponent<bullet>().bulletOwner.GetComponent<Info>().kills++;		
                        
						GetComponent<bullet>().bulletOwner.GetComponent<controller>().killQue1++;
						GetComponent<bullet>().bulletOwner.GetComponent<controller>().killQue2++;
						GetComponent<bullet>().bulletOwner.GetComponent<controller>().killQue3++;

						other.transform.root.GetComponent<Info>().deaths++;
						// Any owner tag other than Swat counts toward terrorists.
						if (GetComponent<bullet>().bulletOwner.tag == "Swat") GameObject.Find("Main Camera").GetComponent<camera>().swat++;
						else GameObject.Find("Main Camera").GetComponent<camera>().terrorists++;
					} else {
				 		GetComponent<bullet>().bulletOwner.GetComponent<Info>().points = GetComponent<bullet>().bulletOwner.GetComponent<Info>().points + strenght;						
					}
					// Health is reduced on the lethal branch as well, so it can drop below zero.
					other.transform.root.GetComponent<Health>().health = other.transform.root.GetComponent<Health>().health - strenght; // subsctract health
					other.transform.root.GetComponent<Health>().lastTimeHit = Time.fixedTime;
			}
		}
	}
}
