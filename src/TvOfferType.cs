/// <summary>
/// Kinds of TV offer: coins is 0 and bucks is 1.
/// </summary>
public enum TvOfferType {
	coins,
	bucks
}
