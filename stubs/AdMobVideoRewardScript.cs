// Stand-in for the AdMob rewarded-video plug-in: no ad service is reached; a video "loads" when the
// phone is online, and showing it prints so and pays the listener.
using System;
using UnityEngine;

public class AdMobVideoRewardScript : MonoBehaviour
{
    public interface IAdMobVideoRewardListener
    {
        void OnAdReceiveReward();
        void OnAdCloseReward();
        void onErrorReward(string err);
    }

    public IAdMobVideoRewardListener Listener;

    bool cargado;

    void Start()
    {
        cargado = AndroidNativeFunctions.isConnectInternet();
    }

    public bool isVideoLoaded()
    {
        return cargado;
    }

    /// <summary>Plays the loaded video once; the listener gets the reward, then the close.</summary>
    public void ShowAd()
    {
        cargado = false;
        Console.WriteLine("ad: a rewarded video plays");
        Listener.OnAdReceiveReward();
        Listener.OnAdCloseReward();
    }
}
