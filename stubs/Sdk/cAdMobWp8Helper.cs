// Plain stand-in of the ad SDK's Windows Phone helper. The game only declares a field of this type.
public class cAdMobWp8Helper
{
}
