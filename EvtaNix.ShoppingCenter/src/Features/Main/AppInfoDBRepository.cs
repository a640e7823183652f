using System.Threading.Tasks;
using EvtaNix.ShoppingCenter.Http;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Models;

using Newtonsoft.Json;

using SQLite;
using EvtaNix.Libs.DataLayer;

namespace EvtaNix.ShoppingCenter.Features.Main
{
    /// <summary>
    /// Keeps the last app info read from the service in the local database, as JSON.
    /// </summary>
    public class AppInfoDBRepository : DataSource
    {
        [Table("TbAppInfo")]
        public class TbAppInfo
        {
            [PrimaryKey]
            public int Id { get; set; }
            public string Json { get; set; }
        }

        public AppInfoDBRepository()
        {
            DBManager.SharedInstance.Connection.CreateTable<TbAppInfo>();
        }

        /// <summary>
        /// The stored copy, or null when none was stored.
        /// </summary>
        public override Task<T> GetData<T>()
        {
            var row = DBManager.SharedInstance.Connection.FindWithQuery<TbAppInfo>("SELECT * FROM TbAppInfo WHERE Id = ?", 1);
            return Task.FromResult(row == null ? default(T) : JsonConvert.DeserializeObject<T>(row.Json));
        }

        public void Save(IDataModel data)
        {
            DBManager.SharedInstance.Connection.InsertOrReplace(new TbAppInfo { Id = 1, Json = JsonConvert.SerializeObject(data) });
        }
    }
}
