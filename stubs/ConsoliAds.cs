// Stand-in for the ConsoliAds ad service (not the service): it shows no ad, and prints which
// placement would show.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int placement)
    {
        Debug.Log("ConsoliAds: interstitial at placement " + placement);
    }
}
