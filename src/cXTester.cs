/*
 * Loads the text asset "testasset" from Resources when the component starts, and logs each of its
 * lines prefixed with an arrow.
 */
using UnityEngine;
using Debug = DebugUtility.Debug;

public class cXTester : MonoBehaviour {
    // Use this for initialization
    void Start()
    {

        TextAsset textAsset = Resources.Load("testasset") as TextAsset;
        // A missing asset, or one that is not a TextAsset, makes the as cast yield null, so the
        // method logs that and stops early.
        if (textAsset == null) { 
            Debug.Log("Data not found");
            return;
        }
        System.IO.StringReader reader = new System.IO.StringReader(textAsset.text);
        if (reader == null)
        {
            Debug.Log("Data not readable");
            return;
        }
        string line;

        while ((line = reader.ReadLine()) != null)
        {
            Debug.Log("-->" + line);
        }
        Resources.UnloadAsset(textAsset);
          
    }
	// Update is called once per frame
	void Update () {
	
	}
}
