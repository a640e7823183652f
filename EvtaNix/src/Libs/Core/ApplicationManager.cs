/*
 * Holds app-wide static services that the host must assign before use: preferences, crypto and a
 * shared platform callback. Version numbers, bundle id, app name and the stored auth token are
 * read through these services. IsUpToDate compares a dotted version string with the running
 * version. SendCrashReport forwards to the shared callback. A lazily created shared instance
 * offers an overridable disposal hook.
 */
using System;
using System.Collections.Generic;
using EvtaNix.Http;
using EvtaNix.Http.Models;
using EvtaNix.Libs.Entities;

namespace EvtaNix.Libs.Core
{
    public class ApplicationManager
    {
        protected const string CryptoPassword = "<crypto-password>";
        private static ApplicationManager _sharedInstance;

        /// <summary>
        /// These static properties start as null; reading any version, bundle, name or token
        /// property before they are set throws NullReferenceException.
        /// </summary>
        public static IPreferencesCallback Preferences { get; set; }
        public static IApplicationManagerShared SharedCallback { get; set; }
        public static ICrypto Crypto { get; set; }

        /// <summary>
        /// Joins the four numbers from the shared callback, e.g. 1, 4, 2 and 10 give "1.4.2 (10)".
        /// </summary>
        public static string FullVersion
        {
            get
            {
                return MajorVersion.ToString() + "." + MinorVersion.ToString() + "." + BuildVersion.ToString() +
                       " (" + CodeVersion.ToString() + ")";
            }
        }

        public static int MajorVersion
        {
            get { return SharedCallback.MajorVersion; }
        }

        public static int MinorVersion
        {
            get { return SharedCallback.MinorVersion; }
        }

        public static int BuildVersion
        {
            get { return SharedCallback.BuildVersion; }
        }

        public static int CodeVersion
        {
            get { return SharedCallback.CodeVersion; }
        }

        public static string BundleId
        {
            get { return SharedCallback.BundleId; }
        }

        public static string AppName
        {
            get { return SharedCallback.AppName; }
        }

        /// <summary>
        /// Stored under the preference key "token"; a missing or empty value comes back as
        /// string.Empty, never null.
        /// </summary>
        public static string Token
        {
            get
            {
                var res = Preferences.GetPrefString("token", "");
                if (!string.IsNullOrEmpty(res))
                    return res;
                else return string.Empty;
            }

            set
            {
                Preferences.SetPrefString("token", value);
            }
        }
        /// <summary>
        /// Created on first access and reused afterwards; the instance carries no state of its own.
        /// </summary>
        public static ApplicationManager SharedInstance
        {
            get
            {
                if (_sharedInstance == null)
                {
                    _sharedInstance = new ApplicationManager();

                }

                return _sharedInstance;
            }
        }

        public virtual void DisposeEx()
        {

        }

        /// <summary>
        /// Returns false only when srcVersion is newer than the running version, true otherwise.
        /// Null, empty, or a string without 2 to 4 dot-separated parts counts as up to date.
        /// Non-numeric parts make int.Parse throw FormatException.
        /// </summary>
        public static bool IsUpToDate(string srcVersion)
        {

            if (string.IsNullOrEmpty(srcVersion)) return true;

            int Major = 0;
            int Minor = 0;
            int Build = 0;
            int Code = 0;


            // Parts that are not given stay at 0. Example: running version 1.4.2 (10), input "1.5"
            // gives Major 1 and Minor 5, and 5 > 4 returns false.
            var arr = srcVersion.Split('.');
            if (arr.Length == 2)
            {
                Major = int.Parse(arr[0]);
                Minor = int.Parse(arr[1]);
            }
            else if (arr.Length == 3)
            {
                Major = int.Parse(arr[0]);
                Minor = int.Parse(arr[1]);
                Build = int.Parse(arr[2]);
            }
            else if (arr.Length == 4)
            {
                Major = int.Parse(arr[0]);
                Minor = int.Parse(arr[1]);
                Build = int.Parse(arr[2]);
                Code = int.Parse(arr[3]);
            }
            else
            {
                return true;
            }

            if (Major > MajorVersion ||
                (Major == MajorVersion && Minor > MinorVersion) ||
                (Major == MajorVersion && Minor == MinorVersion && Build > BuildVersion) ||
                (Major == MajorVersion && Minor == MinorVersion && Build == BuildVersion && Code != 0 && Code > CodeVersion))
            {
                return false;
            }

            return true;
        
        }

        /// <summary>
        /// Does nothing when no shared callback has been assigned.
        /// </summary>
        public static void SendCrashReport(Exception e, IDictionary<string, string> data = null)
        {
            SharedCallback?.SendCrashReport(e, data);
        }
    }
}
