// Stand-in for the native ad bridge (NativeClass and its BannerLocation), whose SDK is not on these
// machines: a banner request is written to standard output.
public enum BannerLocation
{
    LocationNone,
    SelectCharacterBack
}

public static class NativeClass
{
    public static void ShowAd(BannerLocation location, bool show)
    {
        System.Console.WriteLine("Ad bridge: banner " + location + (show ? " shown" : " hidden"));
    }
}
