// Stand-in for the iOS App Tracking Transparency plugin (Balaso.AppTrackingTransparency): the request is
// logged and answered at once as authorized.
using System;
using UnityEngine;

namespace Balaso
{
    public static class AppTrackingTransparency
    {
        public enum AuthorizationStatus { NOT_DETERMINED, RESTRICTED, DENIED, AUTHORIZED }

        public static event Action<AuthorizationStatus> OnAuthorizationRequestDone;

        public static void RequestTrackingAuthorization()
        {
            Debug.Log("[ATT] RequestTrackingAuthorization: the tracking permission prompt is shown, answered AUTHORIZED");
            OnAuthorizationRequestDone?.Invoke(AuthorizationStatus.AUTHORIZED);
        }
    }
}
