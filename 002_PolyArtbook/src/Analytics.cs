/*
 * Sends custom Unity Analytics events for picture results, share attempts, VIP screen choices,
 * purchases, ad views and game rating. Each public method fills a parameter dictionary, usually
 * starting with the session count read from the persisted Player storage singleton, and passes it
 * to AnalyticsEvent.Custom. Picture result event names are built from the artwork type plus a
 * postfix. VipScreenIsUsed can chain into PurchaseHasCome, so one VIP choice may emit two events.
 */
using Hive.IO.StorageFiles;
using PolyArtbook.Serialization;
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace PolyArtbook.Tools;

public static class Analytics
{
    public enum SharingDestination { Instagram, Native, Local }

    /// <summary>
    /// Shared by both picture result methods; only the event name differs, and the parameters are
    /// always session number and picture name.
    /// </summary>
    static void PictureResult(string eventName, string pictureName)
    {

        var _params = new Dictionary<string, object>();
        _params.Add("Session Number", StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount);
        _params.Add("Picture Name", pictureName);

        AnalyticsEvent.Custom(eventName, _params);
    }

    /// <summary>
    /// Returns "_For_Video" when the artwork is locked (Locked above zero) or has a non-empty
    /// SocialLink, otherwise an empty string, so unlocked artworks without a link keep the plain
    /// event name.
    /// </summary>
    static string ArtworkForVideoOrSocialActionPostfix(ArtworkData artworkData)
    {
        return artworkData.Locked > 0 || !string.IsNullOrEmpty(artworkData.SocialLink) ? "_For_Video" : string.Empty;
    }

    public static void FailPictureResult(ArtworkData artworkData)
    {
        // With a Type that formats as X and Locked 1, the name is
        // "Fail_X_Picture_Result_For_Video"; with Locked 0 and no link it ends at "_Result".
        PictureResult(string.Format("Fail_{0}_Picture_Result{1}", artworkData.Type, ArtworkForVideoOrSocialActionPostfix(artworkData)), artworkData.Name);
    }

    public static void ComlitedPictureResult(ArtworkData artworkData)
    {
        PictureResult(string.Format("Comlited_{0}_Picture_Result{1}", artworkData.Type, ArtworkForVideoOrSocialActionPostfix(artworkData)), artworkData.Name);
    }

    public static void AttemtToShare(string pictureName, SharingDestination sharingDestination, bool hashtagUsed)
    {
        var _eventName = "Attemt_to_Share";

        var _params = new Dictionary<string, object>();
        _params.Add("Session Number", StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount);
        _params.Add("Picture Name", pictureName);
        _params.Add("Finished Count", StorageFileSingleton<Player>.Instance.FinishedCount);
        _params.Add("Shared Count", StorageFileSingleton<Player>.Instance.SharedCount);
        _params.Add("Sharing Destination", sharingDestination);
        _params.Add("Hashtag", hashtagUsed);

        AnalyticsEvent.Custom(_eventName, _params);
    }

    public enum SubscriptionSelect { Weekly, Monthly, Year, Closed}
    public enum SubscriberType { PR, Standart}

    public static void VipScreenIsUsed(string result, SubscriberType subscriberType)
    {
        // Any result string other than the three below, null included, is reported as Closed.
        SubscriptionSelect subscription = SubscriptionSelect.Closed;
        switch(result)
        {
            case "WEEK_SUBSCRIPTION": subscription = SubscriptionSelect.Weekly; break;
            case "MONTH_SUBSCRIPTION": subscription = SubscriptionSelect.Monthly; break;
            case "YEAR_SUBSCRIPTION": subscription = SubscriptionSelect.Year; break;
        }

        var _eventName = "Vip_Screen_is_Used";

        var _params = new Dictionary<string, object>();
        _params.Add("Session Number", StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount);
        _params.Add("Chose", subscription);

        AnalyticsEvent.Custom(_eventName, _params);

        // The VIP event is sent first; the purchase event follows only for a recognised
        // subscription.
        if (subscription != SubscriptionSelect.Closed)
        {
            PurchaseHasCome(subscriberType);
        }
    }

    public static void PurchaseHasCome(SubscriberType subscriberType)
    {
        var _eventName = "Purchase_has_come";

        var _params = new Dictionary<string, object>();
        _params.Add("Session Number", StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount);
        _params.Add("Vip Memvership", subscriberType);

        AnalyticsEvent.Custom(_eventName, _params);
    }

    public static void AdsIsWatch(string stuffName)
    {
        var _eventName = "Ads_is_watch";

        var _params = new Dictionary<string, object>();
        _params.Add("Element Name", stuffName);

        AnalyticsEvent.Custom(_eventName, _params);
    }

    public static void GameIsRated()
    {
        var _eventName = "Game_is_rated";

        AnalyticsEvent.Custom(_eventName, null);
    }
}
