using System;

namespace EvtaNix.ShoppingCenter.Libs
{
    /// <summary>
    /// Base of the platform beacon managers: the arguments of their events.
    /// </summary>
    public abstract class BeaconAppManagerBase
    {
        public class Beacon_OnBeaconEventArgs : EventArgs
        {
        }

        public class Beacon_OnGeofenceEventArgs : EventArgs
        {
        }

        public class Beacon_OnBluetoothEventArgs : EventArgs
        {
        }
    }
}
