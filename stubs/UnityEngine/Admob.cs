// Stand-in for the AdMob ads plugin (AdmobAd, AdmobAdAgent); no ad network is reached and nothing is
// drawn. Loading an interstitial reports it received; showing one presents it and closes it at once.
using System;
using UnityEngine;

public class AdmobAd
{
    private static AdmobAd instance;
    public static AdmobAd Instance() => instance ?? (instance = new AdmobAd());
    public void LoadInterstitialAd(bool testMode) => AdmobAdAgent.Raise(AdmobAdAgent.Event.ReceiveInterstitial);
    public void ShowInterstitialAd()
    {
        AdmobAdAgent.Raise(AdmobAdAgent.Event.PresentInterstitial);
        AdmobAdAgent.Raise(AdmobAdAgent.Event.DismissInterstitial);
    }
}

public static class AdmobAdAgent
{
    internal enum Event { ReceiveInterstitial, PresentInterstitial, DismissInterstitial }

    public static event Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication;
    public static event Action OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial;
    public static event Action OnAdShown, OnAdHidden;
    public static event Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

    /// <summary>Marks the listener object as found.</summary>
    public static void RetainGameObject(ref bool found, GameObject gameObject, object unused) => found = true;

    internal static void Raise(Event e)
    {
        var handler = e == Event.ReceiveInterstitial ? OnReceiveAdInterstitial : e == Event.PresentInterstitial ? OnPresentScreenInterstitial : OnDismissScreenInterstitial;
        handler?.Invoke();
    }
}
