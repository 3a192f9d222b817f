// Plain stand-in of the billing SDK. No purchase is ever made here, so there is no order id; the SDK has no exit
// flow of its own, so the game shows its exit dialog.
public class mmSDKDelegate
{
	static readonly mmSDKDelegate instance = new mmSDKDelegate();

	public static mmSDKDelegate getInstance() { return instance; }

	public string getOrderId() { return string.Empty; }
	public bool isSupportExit() { return false; }
	public void exit() { }
}
