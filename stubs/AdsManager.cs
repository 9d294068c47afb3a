// Stand-in for the ad service, which can't run here: no ad is shown, each call writes one line
// naming itself.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void Nativealargedestroy() { Say(nameof(Nativealargedestroy)); }
    public void ShowBannerAtTop() { Say(nameof(ShowBannerAtTop)); }
    public void ShowInterstitial() { Say(nameof(ShowInterstitial)); }
    public void ShowUnityHeyzappApplovin() { Say(nameof(ShowUnityHeyzappApplovin)); }
    public void nativeaddLarge() { Say(nameof(nativeaddLarge)); }
    public void ShowHeyzappadd() { Say(nameof(ShowHeyzappadd)); }
    public void ShowUnityAdd() { Say(nameof(ShowUnityAdd)); }

    static void Say(string call)
    {
        Console.WriteLine("AdsManager." + call);
    }
}
