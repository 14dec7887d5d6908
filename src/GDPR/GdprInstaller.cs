/*
 * Registers the GDPR services with Zenject: one GdprModel backed by PlayerPrefs, a single GdprRoot
 * created from the prefab, and GdprWaiter bound by its interfaces.
 */
using UnityEngine;
using Zenject;

namespace GDPR
{
    public class GdprInstaller : MonoInstaller
    {
        [SerializeField] private GdprRoot m_gdprRootPrefab;

        public override void InstallBindings()
        {
            Container.BindInstance(new GdprModel(new PlayerPrefsDataStorage()));
            Container.Bind<GdprRoot>().FromComponentInNewPrefab(m_gdprRootPrefab).AsSingle();
            Container.BindInterfacesTo<Raldetra.Core.GdprWaiter>().AsCached();
        }
    }
}
