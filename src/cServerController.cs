using UnityEngine;

/// <summary>
/// The game's link to its server. Bad player data found on the device is reported there.
/// </summary>
public class cServerController : MonoBehaviour {

	public void SendBadData(gConstants.ErrorCodes errorCode, string data) {
		GameServer.SendBadData(errorCode.ToString(), data);
	}
}
