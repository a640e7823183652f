/*
 * Contract the host platform implements to supply app version numbers, identifiers, paths, device
 * data and secrets. It also receives marketing opt-in changes, beacon and GPS detections, and
 * crash reports. ApplicationManager reads its version, bundle id and app name through this
 * contract and forwards crash reports to it.
 */
using System;
using System.Collections.Generic;

namespace EvtaNix.Libs.Entities
{
    public interface IApplicationManagerShared
    {
        int MajorVersion { get; }
        int MinorVersion { get; }
        int BuildVersion { get; }
        int CodeVersion { get; }
        string FolderPath { get; }
        string BundleId { get; }
        string AppName { get; }
        string AppIdentifier { get; }
        string AppSecret { get; }
        [Obsolete]
        string NotifyBroadcastName { get; }
        string DbName { get; }
        string DeviceToken { get; }
        string Salt { get; }
        [Obsolete]
        string RadioStreamUrl { get; }
        string DeviceInfo { get; }
        string DeviceVersion { get; }
        string BuildProjectPath { get; }

        void SubscriptionMarketingNotification(bool isOn);
        void OnBeaconFound(string Uuid, ushort major, ushort minor, int proximity);
        void OnGPSFound(double lat, double lon);
        /// <summary>
        /// The extra data dictionary is optional and defaults to null.
        /// </summary>
        void SendCrashReport(Exception e, IDictionary<string, string> data = null);
    }
}
