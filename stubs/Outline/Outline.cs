// Stand-in for the outline asset: a component that keeps its outline settings (mode, overlay, colour,
// width, pulse frequency); nothing is drawn. ResetProperties puts the defaults back.
using System;
using UnityEngine;

public class Outline : MonoBehaviour
{
    public enum Mode { OutlineAll }

    [Serializable]
    public class Settings
    {
        public enum BasePropertyPreference { All, WidthOnly }

        public Color Color = Color.white;
        public float Width = 2f;
        public BasePropertyPreference BasePropertiesPreference;
    }

    public Mode OutlineMask { get; set; }
    public bool OverlayMode { get; set; }
    public float OutlineFrequency { get; set; }
    public Settings OutlineSettings { get; private set; } = new Settings();

    public void ResetProperties()
    {
        OutlineMask = Mode.OutlineAll;
        OverlayMode = false;
        OutlineFrequency = 0f;
        OutlineSettings = new Settings();
    }
}
