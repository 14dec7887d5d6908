/*
 * Panel data whose only payload is a GameObject reference.
 */
using Modules.Core.Modules.Scripts.UI.Panels;
using UnityEngine;

namespace Raldetra.ResultScreen.UI.Data
{
  public class ModelData : UIPanelData
  {
    public GameObject Model3d { get; set; }
  }
}
