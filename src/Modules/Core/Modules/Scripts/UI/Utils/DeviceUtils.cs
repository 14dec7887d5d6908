/*
 * Defines screen device types, numbered from 1, and a struct giving a safe area's name, size and
 * down-button flag.
 */
namespace Modules.Core.Modules.Scripts.UI.Utils
{
    public enum EScreenDeviceType
    {
        normal = 1,
        monobrow = 2,
        monobrow_and_down = 3
    }

    public struct SafeAreaSettings
    {
        public string Name;
        public int Height;
        public int Width;
        public bool IsDownButton;
    }
}
