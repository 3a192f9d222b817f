using UnityEngine;
using Debug = DebugUtility.Debug;

public class cXTester : MonoBehaviour {
    // Use this for initialization
    void Start()
    {

        TextAsset txt = Resources.Load("testasset") as TextAsset;
        if (txt == null) { 
            Debug.Log("Data not found");
            return;
        }
        // The reader is created from text already checked as non-null, so the null check that
        // follows never fires.
        System.IO.StringReader sr = new System.IO.StringReader(txt.text);
        if (sr == null)
        {
            Debug.Log("Data not readable");
            return;
        }
        string s;

        while ((s = sr.ReadLine()) != null)
        {
            Debug.Log("-->" + s);
        }
        // The asset is unloaded only after every line is logged; an early return leaves nothing to
        // unload.
        Resources.UnloadAsset(txt);
          
    }
	// Update is called once per frame
	void Update () {
	
	}
}
