using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dissolves zombie coins one by one with smoke, and allows only one batch at a time.
/// </summary>
public class ZombieHelper : MonoBehaviour {
	public GameObject pfx_zombie_smoke;
	public GameObject pfx_zombie_grab;
	public GameObject zombieWarning;
    public static bool busy = false;
	private List<GameObject> zombieCoins;

	public void Zombify (List<GameObject> inputZombieCoins) {

		// busy is static, so one batch in progress blocks every ZombieHelper.
		if (busy) return; // we ignore all zombie actions while zombification resolving

		cAudio.PlaySound (cAudio.Sound.zombies);
		Object.Instantiate (pfx_zombie_grab, new Vector3 (-2.82f, -0.66f, 2.77f), Quaternion.Euler (0f, 0f, 0f)); // spawn grab effect
		zombieCoins = inputZombieCoins;
		// An empty list plays the grab effect and sound but never sets busy and never shows the
		// dialog.
		if (zombieCoins.Count > 0) {
			StartCoroutine("HandleZombieCoins");
		}
	}

	IEnumerator HandleZombieCoins() {
		busy = true; // this lock will end when last zombie coin destroyed, all zombie handling ignored while busy==true
		foreach (GameObject zombieCoin in zombieCoins) { // animate disintegration of all zombie coins

			if (zombieCoin == null) {
				// very rarely, some zombie coins really equal to null, we ignore them
			} else {
				zombieCoin.GetComponent<MeshCollider>().enabled = false; // instantly prohibit collider, preventing coins from collecting into pouch
				GameObject smokefx = (GameObject) Instantiate(pfx_zombie_smoke, zombieCoin.transform.position, Quaternion.Euler(0f, 0f, 0f));
				smokefx.transform.parent = zombieCoin.transform; // this makes the smoke effect follow the zombie coin
				Destroy(zombieCoin, 1.5f);
				// The 0.1 s stagger only applies to coins that exist. Null entries are skipped
				// without waiting.
				yield return new WaitForSeconds(0.1f);
			}
		}
		busy = false; // this unlocks zombie handling ignore lock, zombie handling can resume
         // The dialog is skipped once if a tap already showed it. The flag is then cleared for the
         // next batch.
         if (!gSimulation.isZombiedlgShownOnTap)
         {
             cHudDialogs.ShowZombieDialog();
         }
          gSimulation.isZombiedlgShownOnTap = false;
    }

	// Disabling or destroying the helper stops its coroutine, so the batch's lock is released here.
	void OnDisable () {
		busy = false;
	}
}
