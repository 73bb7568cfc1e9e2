// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), written from AdsScript's calls:
// no ads are fetched; every event comes on a later engine frame, never inside the call that caused it.
using System;
using UnityEngine;

#pragma warning disable 67 // no ad fails, or leaves the app, here: those events are never raised

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs { }

    static class Frames
    {
        // The first step runs on the next frame, each further one on the frame after.
        public static void Later(params Action[] steps) { Step(steps, 0); }

        static void Step(Action[] steps, int i)
        {
            Engine.NextFrame(() => { steps[i](); if (i + 1 < steps.Length) Step(steps, i + 1); });
        }
    }

    // Loads a blank ad on the next frame; Show opens it, and it closes on the frame after.
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Frames.Later(() => { loaded = !destroyed; Raise(OnAdLoaded); });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Frames.Later(() => Raise(OnAdOpening), () => Raise(OnAdClosed));
        }

        public void Destroy() { destroyed = true; loaded = false; }

        void Raise(EventHandler<EventArgs> e)
        {
            if (!destroyed && e != null) e(this, EventArgs.Empty);
        }
    }

    // Never fills: each load fails, unless a test called FillForTest before it; a failed load
    // leaves a loaded video loaded.
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        bool fill, loaded;

        // For tests only: the next LoadAd fills, so one video loads and rewards.
        public void FillForTest() { fill = true; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            bool fills = fill;
            fill = false;
            Frames.Later(() =>
            {
                loaded |= fills;
                if (fills) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Frames.Later(() => OnAdOpening?.Invoke(this, EventArgs.Empty),
                () => OnAdStarted?.Invoke(this, EventArgs.Empty),
                () => OnAdRewarded?.Invoke(this, new Reward()),
                () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
