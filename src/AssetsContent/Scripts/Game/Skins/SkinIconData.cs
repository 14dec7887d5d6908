/*
 * Serializable holder for the icon sprite that SkinInfo references through IconData.
 */
using System;
using UnityEngine;
using AssetsContent.Scripts.Game.Skins;

namespace AssetsContent.Scripts.Game.Skins
{
    [Serializable]
    public class SkinIconData
    {
        public Sprite Icon;
    }
}
