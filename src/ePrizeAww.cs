/*
 * Plays the aww sound when a prize, coin25 or potion enters this trigger, except while portal
 * coins are collected.
 */
using UnityEngine;

public class ePrizeAww : MonoBehaviour {
    void OnTriggerEnter(Collider other)
    {
        if (gSimulation.collectPortalCoins) return; // no sounds on portal prizes

        if (other.gameObject.tag == "prize" || other.gameObject.tag == "coin25" || other.gameObject.tag == "potion") {
			cAudio.PlaySound(cAudio.Sound.aww);
		}
     }
}
