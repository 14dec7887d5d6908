/*
 * Starts the Facebook SDK from Start, but only if the library check reported success and no
 * initialization is pending or finished. FB.Init gets two callbacks: one records whether Unity is
 * shown, the other clears the pending flag, activates the app when the SDK reports itself
 * initialized, and marks initialization complete. Both states are exposed read-only as reactive
 * properties.
 */
using Raldetra.Core.Constants;
using Raldetra.Core.Utils;
using UniRx;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;

namespace Raldetra.Analytics.Facebook
{
    public class FacebookManager : RootSingletonManager<FacebookManager>
    {
        private bool m_underInitialization = false;

        private BoolReactiveProperty m_isInitialized = new BoolReactiveProperty(false);
        public IReadOnlyReactiveProperty<bool> IsInitialized => m_isInitialized;
        private BoolReactiveProperty m_isUnityShown = new BoolReactiveProperty(false);
        public IReadOnlyReactiveProperty<bool> IsUnityShown => m_isUnityShown;

        private void Start()
        {
            TryInit();
        }

        private void TryInit()
        {
            if (FacebookLibraryExistenceChecker.Status != MethodInvokationStatus.Successful
                || m_underInitialization
                || m_isInitialized.Value)
            {
                return;
            }

            // Set before FB.Init so that a second call made while initialization is pending
            // returns early.
            m_underInitialization = true;

            FB.Init(InitCallback, OnHideUnity);
        }

        private void OnHideUnity(bool isUnityShown)
        {
            m_isUnityShown.Value = isUnityShown;
        }

        private void InitCallback()
        {
            m_underInitialization = false;
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }

            // Set even when FB.IsInitialized is false, so this signals that the attempt finished,
            // not that it succeeded.
            m_isInitialized.Value = true;
        }
    }
}
