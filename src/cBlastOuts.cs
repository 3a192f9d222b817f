using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Blast-out effects left on the table; the HUD clears them when it opens.
/// </summary>
public static class cBlastOuts {

	public static List<GameObject> blastOuts = new List<GameObject>();

	public static void ResetAll() {
		foreach (GameObject blastOut in blastOuts) {
			Object.Destroy(blastOut);
		}
		blastOuts.Clear();
	}
}
