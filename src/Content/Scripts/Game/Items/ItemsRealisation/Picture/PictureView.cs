/*
 * Picture view that, after the falling-object setup, sets its renderer's material tiling to a
 * value picked at random from an inspector list.
 */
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
            // An empty list gives null and leaves the tiling as it was. The int Range excludes its
            // upper bound, so the index is always valid.
            int? randomValueIndex = m_tilingValues.Count > 0 ? Random.Range(0, m_tilingValues.Count) : null;
            if (randomValueIndex.HasValue)
                rend.material.mainTextureScale = m_tilingValues[randomValueIndex.Value];
        }
    }
}
