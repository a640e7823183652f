using EvtaNix.DBManager;
using EvtaNix.ShoppingCenter.Applications;
using EvtaNix.ShoppingCenter.Http;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Models;

using Newtonsoft.Json;

using SQLite;
using EvtaNix.Libs.DataLayer;

namespace EvtaNix.ShoppingCenter.Features.Main
{
    /// <summary>
    /// Has no state or behaviour of its own.
    /// </summary>
    public class AppInfoDBRepository
    {
        public AppInfoDBRepository()
        {

        }
    }
}
