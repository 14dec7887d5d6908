/*
 * Puts the current skin's mesh from SkinsConfig onto a skinned renderer, can follow every skin
 * change, and can swap in the mesh stored under "Empty" to hide the model.
 */
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using Zenject;
using UnityEngine;

namespace AssetsContent.Scripts.UI
{
    public class SkinApplier : MonoBehaviour
    {
        [SerializeField] private SkinnedMeshRenderer skinRenderer;
        [SerializeField] private bool m_needSubscribeSkinChanged;
        [Inject] private SkinsConfig m_skinsConfig;
        [Inject] private SkinData m_skinData;

        void Awake()
        {
            // Without a renderer it never subscribes, so skin changes cannot reach a missing
            // renderer.
            if (!skinRenderer)
                return;
            if (m_needSubscribeSkinChanged)
                m_skinData.OnSkinChanged += SkinDataOnOnSkinChanged;
        }

        private void SkinDataOnOnSkinChanged(string obj)
        {
            Show(obj);
        }

        private void OnDestroy()
        {
            // Removing a handler that was never added to a C# event does nothing, so this runs
            // whether or not Awake subscribed.
            m_skinData.OnSkinChanged -= SkinDataOnOnSkinChanged;
        }

        /// <summary>
        /// The argument is ignored; both overloads read the current skin from SkinData and change
        /// nothing when there is no skin or no mesh is found.
        /// </summary>
        public void Show(string obj)
        {
            if (m_skinData.CurrentSkin != null && m_skinsConfig.TryGetActiveMesh(m_skinData.CurrentSkin, out var mesh))
                skinRenderer.sharedMesh = mesh;
        }
        public void Show()
        {
            if (m_skinData.CurrentSkin != null && m_skinsConfig.TryGetActiveMesh(m_skinData.CurrentSkin, out var mesh))
                skinRenderer.sharedMesh = mesh;
        }

        public void Hide()
        {
            if (m_skinsConfig.TryGetActiveMesh("Empty", out var mesh))
                skinRenderer.sharedMesh = mesh;
        }
    }
}
