// Stand-ins for the ad services adsController and customAds: their instance is never null and their
// calls show nothing. There is no exit ad to wait for, so customAds.exit is true.
public class adsController
{
    public static adsController instance = new adsController();

    public void init() { }
    public void showHideBanner(bool show) { }
    public void showInterstitial() { }
}

public class customAds
{
    public static customAds instance = new customAds();
    public bool exit = true;

    public void showCustomIconAds(bool show) { }
}
