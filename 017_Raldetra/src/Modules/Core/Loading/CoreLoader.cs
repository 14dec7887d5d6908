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
            yield return new WaitUntil(m_waitersController.AreReady);

            m_loadingScreenController.SetBackgroundCamera(m_camera);

            yield return LoadApp();

            yield return LoadingComplete();

            yield return UnloadStartScene();
        }
        IEnumerator LoadApp()
        {
            AbstractCommand loadingCommands = m_appSubLoadersController.GetLoader();

            var progressSubscription = m_appSubLoadersController.LoadingProgress
                .Subscribe(value => m_loadingScreenController.SetProgress(value));

            loadingCommands.Execute();

            while (loadingCommands.IsExecuting)
                yield return null;

            progressSubscription.Dispose();
            m_appSubLoadersController.Dispose();
        }
        IEnumerator LoadingComplete()
        {
            yield return null;
        }

        Scene GetSceneByIndex(int sceneIndex)
        {
            return SceneManager.GetSceneByBuildIndex(sceneIndex);
        }
        
        IEnumerator UnloadStartScene()
        {
            yield return SceneManager.UnloadSceneAsync("Core.DevCommon.AssetLoaderTest");
            yield return null;
        }
        void HideLoading()
        {
        }
    }
}
