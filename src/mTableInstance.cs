using UnityEngine;

/// <summary>
/// An item lying on a table (gSimulation.tableItems_Ocean / tableItems_Jungle); instance is its
/// object in the scene, null once it has gone.
/// </summary>
public class mTableInstance {
	public GameObject instance;
}
