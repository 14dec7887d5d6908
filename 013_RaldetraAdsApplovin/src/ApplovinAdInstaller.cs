/*
 * A Zenject MonoInstaller that holds an ad config assigned in the Inspector.
 */
using Raldetra.Core.Ads;
using UnityEngine;
using Zenject;

namespace Raldetra.Ads.Applovin
{
    public class ApplovinAdInstaller : MonoInstaller
    {
        [SerializeField] private AbstractAdConfig m_adConfig;

        public override void InstallBindings()
        {
        }
    }
}
