/*
 * Runs application startup from Start as one coroutine. It first initializes the loading screen
 * and waits for the startup waiters to report ready. Next it runs the app sub-loaders and forwards
 * their averaged progress to the screen. It then forces progress to 1 and waits for the bar to
 * fill, hides the loading and splash screens, and unloads the startup scene by name. Each step
 * yields until the previous one finishes.
 */
using System.Collections;
using Raldetra.Core.Commands;
using Raldetra.Core.Interfaces;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Raldetra.Modules.Core.Loading
{
    public class CoreLoader : MonoBehaviour
    {
        [SerializeField] private bool m_useDratenexLoadings;
        [Inject] private IWaitersController m_waitersController;
        [Inject] private AppSubLoadersController m_appSubLoadersController; 
        
        private static CoreLoader s_instance;

        [SerializeField] private SplashScreenController m_splashScreenController;
        [SerializeField] private LoadingScreenController m_loadingScreenController;
        [SerializeField] private Camera m_camera;
        
        public bool UseDratenexLoadings
        {
            get => m_useDratenexLoadings;
            set => m_useDratenexLoadings = value;
        }

        private void Start()
        {
            StartCoroutine(LoadCoroutine());
        }

        protected virtual IEnumerator LoadCoroutine()
        {
            m_loadingScreenController.Initialize(m_useDratenexLoadings);

            // Blocks loading until every startup waiter reports ready; the check repeats each
            // frame.
            yield return new WaitUntil(m_waitersController.AreReady);
            Debug.Log("Startup waiters ready");

            m_loadingScreenController.SetBackgroundCamera(m_camera);

            yield return LoadApp();

            yield return LoadingComplete();

            yield return UnloadStartScene();
        }
        IEnumerator LoadApp()
        {
            AbstractCommand loadingCommands = m_appSubLoadersController.GetLoader();

            // Subscribed before Execute so progress reported during execution reaches the screen.
            var progressSubscription = m_appSubLoadersController.LoadingProgress
                .Subscribe(value => m_loadingScreenController.ChangeProgress(value));

            loadingCommands.Execute();

            // The command is polled once per frame rather than awaited.
            while (!loadingCommands.IsCompleted)
                yield return null;

            Debug.Log("App sub-loaders finished");
            progressSubscription.Dispose();
            // Releases the per-sub-loader progress subscriptions after the screen subscription is
            // gone.
            m_appSubLoadersController.Dispose();
        }
        IEnumerator LoadingComplete()
        {
            // Forces the bar to full even if the sub-loaders' average stopped short, for example
            // when no sub-loaders exist.
            m_loadingScreenController.ChangeProgress(1f);
            yield return new WaitUntil(() => m_loadingScreenController.IsProgressFilled);
            HideLoading();
        }

        Scene GetSceneByIndex(int sceneIndex)
        {
            return SceneManager.GetSceneByBuildIndex(sceneIndex);
        }
        
        IEnumerator UnloadStartScene()
        {
            // Yielding the async operation waits until the scene finishes unloading.
            yield return SceneManager.UnloadSceneAsync("Core.DevCommon.AssetLoaderTest");
            yield return null;
        }
        void HideLoading()
        {
            m_loadingScreenController.DeInitialize();
            m_splashScreenController.DeInitialize();
        }
    }
}
