using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using UnityEngine;

namespace Raldetra.Ads.Applovin
{
    public partial class ApplovinAdManager
    {
        public class DebugApplovin : INotifyPropertyChanged
        {
            [System.ComponentModel.Category("Applovin")]
            public void ApplovinSDKInformation()
            {
            #if UNITY_EDITOR
                MaxSdk.ShowMediationDebugger();
            #endif
            }

            private bool CreativeDebuggerEnabled { get; set;  }

            [System.ComponentModel.Category("Applovin")]
            public bool IsCreativeDebuggerEnabled
            {
                get => CreativeDebuggerEnabled;
                set
                {
                #if UNITY_EDITOR
                    if(Application.isEditor && Time.realtimeSinceStartup > 0)
                        MaxSdk.SetCreativeDebuggerEnabled(value);
                #endif
                    if (value != IsCreativeDebuggerEnabled)
                    {
                        CreativeDebuggerEnabled = value;
                        OnPropertyChanged();
                    }
                }
            }
            
            public event PropertyChangedEventHandler PropertyChanged;
            
            [NotifyPropertyChangedInvocator]
            protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
