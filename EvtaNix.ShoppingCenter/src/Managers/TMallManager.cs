using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.ShoppingCenter.Models;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// The mall and its campaigns, fetched from the service and kept in the local database.
    /// </summary>
    public static class TMallManager
    {
        /// <summary>
        /// Set-up the app makes once at start: reachability, the service's host and the database file.
        /// </summary>
        public static void Init(IReachability reachability, string host, string databasePath)
        {
            DBManager.SharedInstance.DatabasePath = databasePath;
            TUser.SharedInstance = null;
            foreach (ShoppingCenterWebClientManager manager in new ShoppingCenterWebClientManager[] { TSectionManager.SharedInstance, TLoginManager.SharedInstance })
            {
                manager.Init(reachability);
                manager.AddOrReplaceHost(ShoppingCenterWebClientManager.HOST_NAME, host);
            }
        }

        public static TMall StoredMall => DBManager.SharedInstance.GetMall();

        public static int MallId => StoredMall?.Id ?? 0;

        private static string Now => DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>
        /// The stored mall while it is current, else the service's one (stored); the stored one when
        /// the service cannot be reached.
        /// </summary>
        public static async Task<TMall> MallAsync()
        {
            TMall stored = StoredMall;
            if (stored != null && !await DataService.DataStoredKeyShouldBeUpdateAsync(DataService.KEY_MALL_ITEM + stored.Id, "centro", stored.Id))
                return stored;

            var response = await TSectionManager.SharedInstance.RequestMall();
            if (!response.Success || response.Data.Length == 0)
                return stored;

            TMall mall = response.Data[0];
            DBManager.SharedInstance.SaveMall(mall);
            DBManager.SharedInstance.SaveLocalData(DataService.KEY_MALL_ITEM + mall.Id, Now);
            return mall;
        }

        /// <summary>
        /// Fetches a section of the mall again when forced or when DataService finds it out of date.
        /// Returns true when the section was refreshed.
        /// </summary>
        public static async Task<bool> UpdateMallSection(TMall mall, SectionType section, bool force)
        {
            if (mall == null || section != SectionType.Campagne)
                return false;

            string key = DataService.KEY_MALL_ITEM + mall.Id + "_" + section;
            if (!force && !await DataService.DataStoredKeyShouldBeUpdateAsync(key, "concorso", mall.Id))
                return false;

            var response = await TSectionManager.SharedInstance.RequestCampagne();
            if (!response.Success)
                return false;

            var campaigns = new List<TCampaign>();
            foreach (var info in response.Data)
                campaigns.Add(new TCampaign(mall.Id, info));
            DBManager.SharedInstance.SaveCampaigns(mall.Id, campaigns);
            DBManager.SharedInstance.SaveLocalData(key, Now);
            return true;
        }

        public static TCampaign GetStoredCampaignForMall(int mallId, TCampaign.TipoCampagnaEnum tipo)
        {
            return DBManager.SharedInstance.GetCampaign(mallId, tipo);
        }
    }
}
