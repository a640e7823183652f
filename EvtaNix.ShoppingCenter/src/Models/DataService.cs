/*
 * Decides whether locally cached data needs refreshing, and builds the query string sent with
 * requests. DataStoredKeyShouldBeUpdateAsync reads the cached record stored under a preference
 * key. It first checks that record's age against a time-to-live from TSectionManager, then
 * compares its timestamp with the server's last-modified time for a section. GetRequiredParams
 * puts app, device and user values into one URL-encoded query string, so OS must be set before it
 * is called.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using EvtaNix.Libs.Core;

namespace EvtaNix.ShoppingCenter.Models
{
    public static class DataService
    {
        
        public const string KEY_MALL_ITEM = "mall_";

        /// <summary>
        /// Sent as the "so" request parameter. While it is null, WebUtility.UrlEncode returns null
        /// and the string concatenation turns that into an empty value.
        /// </summary>
        public static string OS { get; set; }

        public static async Task<bool> DataStoredKeyShouldBeUpdateAsync(string prefKey, string sectionKey, int idCentro = 0)
		{
			var dateFormat = "yyyy-MM-dd HH:mm:ss";
            var localData = DBManager.SharedInstance.GetLocalData(prefKey);
            // A missing record or a timestamp that does not match dateFormat falls to the else
            // branch and forces an update. The parsed value has an unspecified DateTimeKind and is
            // treated as UTC when subtracted below.
            if (localData != null && DateTime.TryParseExact(localData.LastModified, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTimeMemory))
			{
				var timeSpan = DateTime.Now.ToUniversalTime().Subtract(dateTimeMemory);
				// Fresh data skips the network call. For example, with a TTL of 30, a record saved
				// 20 minutes ago gives TotalMinutes 20 < 30, so the method returns false.
				if (timeSpan.TotalMinutes < TSectionManager.SharedInstance.StoredDataTTL)
				{
					return false;
				}
			}
			else
			{
				return true;
			}
			string lastModified = "";
			try
			{
				lastModified = await TSectionManager.SharedInstance.GetLastModifiedAsync(sectionKey);
			}
			catch
			{
				return true;
			}

			if (string.IsNullOrEmpty(lastModified))
			{
                return true;
			}

			if (DateTime.TryParseExact(lastModified, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTimeSection))
			{
                if (localData != null && DateTime.TryParseExact(localData.LastModified, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime datasaved))
                {
                    var compared = DateTime.Compare(dateTimeSection, datasaved);
                    // A section time equal to or later than the saved time means the server may
                    // hold newer data, so the method asks for an update.
                    if (compared == 1 || compared == 0)
                    {
                        return true;
                    }
                    else
                    {
                        // The server copy is older, so the current UTC time is saved under prefKey
                        // in the same format and the method returns false.
                        DBManager.SharedInstance.SaveLocalData(prefKey, DateTime.Now.ToUniversalTime().ToString(dateFormat));
                    }
                }
                else
                {
                     return true;
                }

			}
			else
			{
                return true;
			}
			return false;
		}

        /// <summary>
        /// Query string for requests, beginning with "?", each value URL-encoded. The deviceId sent
        /// is the token built from DeviceToken and Salt, not the raw token.
        /// </summary>
        public static string GetRequiredParams()
        {
            var tokenDevice = Libs.Utils.GenToken(ApplicationManager.SharedCallback.DeviceToken, ApplicationManager.SharedCallback.Salt);
            // id_kumulos comes from the "NotificationUserID" preference and is empty when that
            // preference is unset.
            return "?appId=" + WebUtility.UrlEncode(ApplicationManager.SharedCallback.AppIdentifier) + "&appSecret=" + WebUtility.UrlEncode(ApplicationManager.SharedCallback.AppSecret) + "&appVersione=" + WebUtility.UrlEncode(ApplicationManager.FullVersion) + "&so=" + WebUtility.UrlEncode(OS) + "&deviceId=" + WebUtility.UrlEncode(tokenDevice) + "&deviceInfo=" + WebUtility.UrlEncode(ApplicationManager.SharedCallback.DeviceInfo) + "&soVersione=" + WebUtility.UrlEncode(ApplicationManager.SharedCallback.DeviceVersion) + "&id_kumulos=" + WebUtility.UrlEncode(ApplicationManager.Preferences.GetPrefString("NotificationUserID", "")) + "&cellulare=" + WebUtility.UrlEncode(TUser.SharedInstance.Phone);
        }
    }
}
