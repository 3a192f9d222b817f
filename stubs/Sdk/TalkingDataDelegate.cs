// Plain stand-in of the analytics SDK: events are not sent anywhere.
public class TalkingDataDelegate
{
	static readonly TalkingDataDelegate instance = new TalkingDataDelegate();

	public static TalkingDataDelegate getInstance() { return instance; }

	public void onOnlyChargeSuccess(string orderId, string productId, string price, string currency, string amount) { }
}
