// Stand-in for the MoPub mediation ad service: each call prints one line; no ad is shown.
using System.Runtime.CompilerServices;
using UnityEngine;

public class MopubMediation
{
    public static MopubMediation Instance = new MopubMediation();

    public void RequestBanner() => Log();
    public void ShowBanner() => Log();
    public void DestroyBanner() => Log();
    public void requestMainMenuInterstitial() => Log();
    public void requestlevelselInterstitial() => Log();
    public void requestgameplayInterstitial() => Log();
    public void ShowMainMenuInterstitial() => Log();
    public void ShowLevelSelectionInterstitial() => Log();
    public void ShowGamePlayInterstitial() => Log();

    static void Log([CallerMemberName] string call = null) => Debug.Log("Ads: " + call);
}
