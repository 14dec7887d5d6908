/*
 * Serializable pairing of a ToggleableItemController with a desired enabled flag.
 */
using UnityEngine;

[System.Serializable]
public class ItemToToggle
{
    public ToggleableItemController toggleableItem;
    public bool isEnabled;
}
