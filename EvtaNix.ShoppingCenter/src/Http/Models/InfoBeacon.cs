/*
 * Beacon data shapes: InfoBeacon carries a uuid, its own major and minor pair, and in versioni an
 * array of further major and minor pairs.
 */
namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoBeaconIdentifier
    {
        #region Properties

        public int major { get; set; }
        public int minor { get; set; }

        #endregion
    }

    public class InfoBeacon
    {
        #region Properties

        public string uuid { get; set; }
        public InfoBeaconIdentifier[] versioni { get; set; }
        public int major { get; set; }
        public int minor { get; set; }

        #endregion
    }
}
