/*
 * Creates the UI (the UIManager prefab with its canvas) in the project context and binds it.
 */
using Raldetra.Core.Installers;

public class UIManagerInstaller : PrefabInstaller<UIManager>
{
}
