/*
 * Sets up the Android application when the process starts. OnCreate registers this object as the
 * shared callback and installs the preferences, then initializes the mall manager with the
 * connectivity check, the service host and the database path. The properties supply app and device
 * facts read from resources, the assembly version, the package and Build. DeviceToken creates a
 * persistent installation id the first time it is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using EvtaNix.Http;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.Droid;
using EvtaNix.Libs.Entities;
using EvtaNix.ShoppingCenter.Models;
using Resource = EvtaNix.ShoppingCenter.Droid.Resource;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// The Android application: on create it wires preferences, the platform callbacks, the
    /// database and the mall web service that the shared part uses.
    /// </summary>
    [Application]
    public class App : Application, IApplicationManagerShared
    {
        public App()
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime when it creates the managed object for an existing Java
        /// instance.
        /// </summary>
        public App(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Set before anything reads them; DeviceToken, for example, depends on
            // ApplicationManager.Preferences.
            ApplicationManager.SharedCallback = this;
            ApplicationManager.Preferences = new PreferencesCallback(GetSharedPreferences(PackageName, FileCreationMode.Private));
            DataService.OS = "Android";

            // The database file lies in the app's private files folder, for example
            // FilesDir/evtanix.db3.
            TMallManager.Init(new Reachability(ApplicationContext), WsHost, Path.Combine(FolderPath, DbName));
        }

        /// <summary>
        /// The mall web service's address, a setting among the string resources.
        /// </summary>
        protected virtual string WsHost => GetString(Resource.String.ws_host);

        /// <summary>
        /// Read from the assembly version; version 1.2.3 gives 1, 2 and 3. When the version has no
        /// build part, Build is -1.
        /// </summary>
        public int MajorVersion => typeof(App).Assembly.GetName().Version.Major;
        public int MinorVersion => typeof(App).Assembly.GetName().Version.Minor;
        public int BuildVersion => typeof(App).Assembly.GetName().Version.Build;
        public int CodeVersion => 1;
        public string FolderPath => FilesDir.AbsolutePath;
        public string BundleId => PackageName;
        public string AppName => GetString(Resource.String.app_name);
        public string AppIdentifier => GetString(Resource.String.app_identifier);
        public string AppSecret => GetString(Resource.String.app_secret);
        public string NotifyBroadcastName => PackageName + ".NOTIFY";
        public string DbName => "evtanix.db3";
        public string Salt => GetString(Resource.String.app_salt);
        public string RadioStreamUrl => "";
        public string DeviceInfo => Build.Manufacturer + " " + Build.Model;
        public string DeviceVersion => Build.VERSION.Release;
        public string BuildProjectPath => "";

        /// <summary>
        /// An id for this installation, made on the first start and kept in the preferences.
        /// </summary>
        public string DeviceToken
        {
            get
            {
                string token = ApplicationManager.Preferences.GetPrefString("DeviceToken", "");
                if (string.IsNullOrEmpty(token))
                {
                    // The "N" format gives 32 hex digits without hyphens. The id is stored so that
                    // later reads return the same value.
                    token = Guid.NewGuid().ToString("N");
                    ApplicationManager.Preferences.SetPrefString("DeviceToken", token);
                }
                return token;
            }
        }

        public void SubscriptionMarketingNotification(bool isOn)
        {
        }

        public void OnBeaconFound(string Uuid, ushort major, ushort minor, int proximity)
        {
        }

        public void OnGPSFound(double lat, double lon)
        {
            // The last known position is kept on TUser for use by other code.
            TUser.Latitude = lat;
            TUser.Longitude = lon;
        }

        public void SendCrashReport(Exception e, IDictionary<string, string> data = null)
        {
            // Writes to the Android log at error level, with the app name as the tag.
            Log.Error(AppName, e.ToString());
        }
    }
}
