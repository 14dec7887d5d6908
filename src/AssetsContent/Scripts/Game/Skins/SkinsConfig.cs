/*
 * The skins of each type with their icons and meshes; "Empty" is the mesh that hides the model.
 */
using System;
using System.Linq;
using UnityEngine;

namespace AssetsContent.Scripts.Game.Skins
{
    [CreateAssetMenu(fileName = "SkinsConfig", menuName = "Configs/SkinsConfig")]
    public class SkinsConfig : ScriptableObject
    {
        [SerializeField] private SkinTypeConfigs[] data;
        [SerializeField] private Mesh m_emptyMesh;

        public SkinConfig[] GetSkins(ESkinType type) => data.Where(d => d.SkinType == type).SelectMany(d => d.Data).ToArray();

        public bool TryGetActiveMesh(string id, out Mesh mesh)
        {
            var skin = data.SelectMany(d => d.Data).FirstOrDefault(s => s.Id == id);
            mesh = id == "Empty" ? m_emptyMesh : skin.Info?.SkinMesh;
            return mesh != null;
        }
    }
}
