// Stand-in for the phone's ad, billing and analytics SDK bridge (Gravity.Platform.Android.WBServiceProvider).
// Nothing is sold and no ad is shown; it answers as the SDK would, with no store or ad network:
//   Billing: Setup keeps the listener and the products and reports the store initialized. Purchase
//     always ends in the listener's OnPurchaseFailed (unpaid); nothing is ever restored. Prices are the
//     product table's default prices in CNY. Rating, forum, restore and exit are only logged; there is
//     no recorder, so StartRecord and StopRecording report failure.
//   Ads: no ad is ready until a test calls ReadyAd(adSceneID, end); end says how that ad
//     will end. OpenAds uses the ad up and, at the next frame (UnityEngine.Engine.TweenStep), raises
//     the results in the SDK's order: Watched: open result 0, the ad coins of a rewarded video, then
//     the Closed status (9); Skipped: open result 9, then Closed; Failed (or an ad not ready): open
//     result 1 only. OpenAds and CloseAds are logged.
//   Analytics: SendEvent keeps each event in SentEvents.
// UnityEngine.Engine.Reset clears readiness, pending results and kept events; subscribers stay.
using System;
using System.Collections.Generic;
using Gravity.ShootArrow;
using UnityEngine;

namespace Gravity.Platform.Android
{
    public enum AdEnd { Watched, Skipped, Failed }

    public class WBServiceProvider : IServiceProvider
    {
        const int OpenSuccess = 0, OpenFail = 1, LoadFail = 4, Opened = 7, Closed = 9;

        public static WBServiceProvider Instance { get { return Nested.instance; } }

        class Nested
        {
            static Nested() { }
            internal static readonly WBServiceProvider instance = new WBServiceProvider();
        }

        public event Action<AdsStatusChanged> AdsStatusChangeEvent;
        public event Action<RequestAdsAddGameCoinResult> RequestAdsAddGameCoinEvent;
        public event Action<AdsOpenResult> AdsOpenResultEvent;

        /// <summary>The analytics events sent, oldest first.</summary>
        public readonly List<KeyValuePair<string, Dictionary<string, string>>> SentEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

        IServiceProviderListener listener;
        ProductDataCollection products;
        readonly Dictionary<string, AdEnd> readyAds = new Dictionary<string, AdEnd>();
        readonly List<Action> pending = new List<Action>();

        WBServiceProvider()
        {
            Engine.Resetting += Clear;
            Engine.TweenStep += Deliver;
        }

        void Clear()
        {
            listener = null;
            products = null;
            readyAds.Clear();
            pending.Clear();
            SentEvents.Clear();
        }

        #region billing

        public bool IsReady { get { return listener != null; } }

        public void Setup(IServiceProviderListener listener, ProductDataCollection products)
        {
            this.listener = listener;
            this.products = products;
            listener.OnInitialized();
        }

        public void Purchase(PurchaseArgs args)
        {
            if (listener != null) listener.OnPurchaseFailed(args, "unpaid");
        }

        public void RestorePurchases() { Debug.Log("WBServiceProvider: nothing to restore"); }

        public void RateGame() { Debug.Log("WBServiceProvider: rate game"); }

        public void ShowForum() { Debug.Log("WBServiceProvider: show forum"); }

        public void StartRecord() { if (listener != null) listener.OnStartRecord(false); }

        public void StopRecording() { if (listener != null) listener.OnStopRecord(false); }

        public string GetLocalizedPriceString(string productID)
        {
            var data = Product(productID);
            return data == null ? string.Empty : "¥" + data.defaultPrice.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }

        public string GetLocalizedCurrencyCode(string productID) { return "CNY"; }

        public decimal GetLocalizedPrice(string productID)
        {
            var data = Product(productID);
            return data == null ? 0 : data.defaultPrice;
        }

        public void ExitGame() { Debug.Log("WBServiceProvider: exit game"); }

        ProductData Product(string productID)
        {
            return products == null || productID == null ? null : products.GetProductDataByProductID(productID);
        }

        #endregion

        #region ads

        /// <summary>Makes the ad ready; it will end as end says when opened.</summary>
        public void ReadyAd(string adSceneID, AdEnd end) { readyAds[adSceneID] = end; }

        public bool CheckAdIsReady(string adSceneID, AdsType adsType)
        {
            return adSceneID != null && readyAds.ContainsKey(adSceneID);
        }

        public void OpenAds(string adSceneID, AdsType adsType)
        {
            Debug.LogFormat("WBServiceProvider: OpenAds {0} {1}", adSceneID, adsType);
            AdEnd end;
            if (adSceneID == null || !readyAds.TryGetValue(adSceneID, out end)) end = AdEnd.Failed;
            else readyAds.Remove(adSceneID);

            if (end == AdEnd.Failed)
            {
                pending.Add(() => Raise(AdsOpenResultEvent, new AdsOpenResult { result = OpenFail, status = LoadFail }));
                return;
            }
            bool watched = end == AdEnd.Watched;
            pending.Add(() => Raise(AdsOpenResultEvent, new AdsOpenResult { result = watched ? OpenSuccess : Closed, status = watched ? Opened : Closed }));
            if (watched && adsType == AdsType.RewardedVideo)
                pending.Add(() => Raise(RequestAdsAddGameCoinEvent, new RequestAdsAddGameCoinResult { result = OpenSuccess }));
            pending.Add(() => Raise(AdsStatusChangeEvent, new AdsStatusChanged { status = Closed }));
        }

        public void CloseAds(string adSceneID, AdsType adsType)
        {
            Debug.LogFormat("WBServiceProvider: CloseAds {0} {1}", adSceneID, adsType);
        }

        void Deliver(float deltaTime)
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var raise in now) raise();
        }

        // The SDK's answers arrive as Unity messages: an exception in a handler is logged.
        static void Raise<T>(Action<T> handler, T result)
        {
            try { if (handler != null) handler(result); }
            catch (Exception e) { Debug.LogError(e); }
        }

        #endregion

        #region analytics

        public void SendEvent(string category, Dictionary<string, string> fields)
        {
            SentEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(category, fields));
        }

        #endregion
    }
}
