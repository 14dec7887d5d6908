/*
 * Serializable pair of a string Id and its CountForFull integer.
 */
using System;

namespace AssetsContent.Scripts.Game.Skins
{
    [Serializable]
    public struct SkinProgressConfigStruct
    {
        public string Id;
        public int CountForFull;
    }
}
