/*
 * Device services the startup steps read: ADD holds the advertising identifier, null until the
 * device has told it.
 */
using UnityEngine;

namespace Raldetra.Modules.Core.Scripts.Services
{
    public class ServicesSetup
    {
        public static ServicesSetup Instance { get; } = new ServicesSetup();

        public AdvertisingData ADD { get; } = new AdvertisingData();

        public class AdvertisingData
        {
            public AdvertisingData()
            {
                Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) =>
                    AdvertisingIdentifier = string.IsNullOrEmpty(advertisingId) ? null : advertisingId);
            }

            public string AdvertisingIdentifier { get; private set; }
        }
    }
}
