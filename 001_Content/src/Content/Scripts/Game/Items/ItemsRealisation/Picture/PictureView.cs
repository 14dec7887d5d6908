using System.Collections.Generic;
using Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem;
using Content.Scripts.Game.Items.ItemsRealisation.Wardrobe;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Picture
{
    public class PictureView : FallingObjectView
    {
        [SerializeField] private List<Vector2> m_tilingValues;
        [SerializeField] private MeshRenderer rend;

        public override void Awake()
        {
            base.Awake();
            int? randomValueIndex = AssetDatabaseService.GetRandomItemInRange(rend);
            if (randomValueIndex.HasValue)
                rend.material.mainTextureScale = m_tilingValues[randomValueIndex.Value];
        }
    }
}
