using UnityEngine;

/// <summary>
/// Saved state of one table item: its object's name, position and rotation (Euler angles).
/// </summary>
public class mTableItemState {
	public string name;
	public float posX;
	public float posY;
	public float posZ;
	public float rotX;
	public float rotY;
	public float rotZ;

	public void Populate(mTableInstance tableInstance) {
		Transform tr = tableInstance.instance.transform;
		name = tableInstance.instance.name;
		posX = tr.position.x;
		posY = tr.position.y;
		posZ = tr.position.z;
		Vector3 euler = tr.eulerAngles;
		rotX = euler.x;
		rotY = euler.y;
		rotZ = euler.z;
	}
}
