/*
 * Contract for a beacon manager that callers start and stop. Beacon, geofence, denied location
 * permission, disabled Bluetooth and successful init are reported through settable handler
 * properties, alongside a OneTimeShot flag.
 */
using System;

namespace EvtaNix.ShoppingCenter.Libs
{
    public interface IBeaconAppManager
    {

		void Start();

		void Stop();


		EventHandler<BeaconAppManagerBase.Beacon_OnBeaconEventArgs> OnBeacon { get; set; }
		EventHandler<BeaconAppManagerBase.Beacon_OnGeofenceEventArgs> OnGeofence { get; set; }
		EventHandler OnLocationPermissionDenied { get; set; }
		EventHandler<BeaconAppManagerBase.Beacon_OnBluetoothEventArgs> OnBluetoothDisabled { get; set; }

		EventHandler OnInitSuccessEvent { get; set; }

		bool OneTimeShot { get; set; }

	}
}
