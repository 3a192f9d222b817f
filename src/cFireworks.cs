/*
 * Spawns random firework explosions for up to 12 seconds from static state shared by all callers.
 * Initialize must run first: it caches the scene's pFireworksReferences and loads the three
 * default prefabs. StartFireworks swaps in the quest or slot prefab set when that flag is set and
 * starts the clock. TickFireWorks, called repeatedly, spawns one explosion and plays a sound after
 * each random delay. StopFireworks restores the default set and clears both flags.
 */
using UnityEngine;

public static class cFireworks 
{
    /// <summary>
    /// The current prefab set; each spawn picks one of its three entries at random.
    /// </summary>
    private static GameObject[] explosions = new GameObject[3];

    private static bool doFireworks = false;
    /// <summary>
    /// Starting at 0 lets the first tick spawn as soon as Time.time passes lastStamp.
    /// </summary>
    private static float randDelay = 0;
    private static float lastStamp = 0;
    private static float startTime = 0;
    public static bool isQuestFireWork = false;
    public static bool isSlotFireWork = false;
    private static pFireworksReferences refs;

    public static void Initialize() 
    {
        refs = GameObject.Find("FireworksReferences").GetComponent<pFireworksReferences>();

        explosions[0] = refs.purpleFireworks;
        explosions[1] = refs.redFireworks;
        explosions[2] = refs.yellowFireworks;
    }

    public static void StartFireworks() 
    {
        if (isQuestFireWork) {
            explosions[0] = refs.purpleFireworksQuest;
            explosions[1] = refs.redFireworksQuest;
            explosions[2] = refs.yellowFireworksQuest;
        }

        // If both flags are set, the slot prefabs win because they are assigned last.
        // TickFireWorks still uses the quest positions, because it tests isQuestFireWork first.
        if (isSlotFireWork) {
            explosions[0] = refs.purpleFireworksSlot;
            explosions[1] = refs.redFireworksSlot;
            explosions[2] = refs.yellowFireworksSlot;
        }

        doFireworks = true;
        startTime = Time.time;
    }

    public static void StopFireworks() 
    {
        if (isQuestFireWork || isSlotFireWork) {
            explosions[0] = refs.purpleFireworks;
            explosions[1] = refs.redFireworks;
            explosions[2] = refs.yellowFireworks;
        }
        isQuestFireWork = false;
        isSlotFireWork = false;

        doFireworks = false;
    }

    public static void TickFireWorks() 
    {
        if (doFireworks) {
            // kill after 12 seconds
            if (Time.time - startTime > 12) {
                // The timeout only clears doFireworks, so the flags and any quest or slot prefabs
                // stay in place until StopFireworks is called.
                doFireworks = false;
                return;
            }

            // spawn firework at random times 
            if (Time.time - lastStamp > randDelay) {
                Vector3 pos;

                if (isQuestFireWork) {
                    pos = new Vector3(Random.Range(-1.8f, 1.8f), Random.Range(-3.5f, 1.4f), -1.5f);
                    GameObject.Instantiate(explosions[Random.Range(0, explosions.Length)], pos, Quaternion.Euler(0, 0, 0));
                } else if (isSlotFireWork) {
                    pos = new Vector3(Random.Range(-0.5f, 0.7f), Random.Range(-0.9f, 0.5f), -1.5f);
                    GameObject.Instantiate(explosions[Random.Range(0, explosions.Length)], pos, Quaternion.Euler(0, 0, 0));
                } else {
                    pos = new Vector3(Random.Range(-16f, -5f), Random.Range(-10f, 5f), 0);
                    GameObject.Instantiate(explosions[Random.Range(0, explosions.Length)], pos, Quaternion.Euler(0, 0, 0));
                }

                cAudio.PlaySound(cAudio.Sound.fireWork);
                
                // Example: a spawn at 3.0 s with a delay of 0.5 s means the next spawn comes on
                // the first tick after 3.5 s.
                randDelay = Random.Range(0.2f, 0.8f);
                lastStamp = Time.time;
            }
        }
    }
}
