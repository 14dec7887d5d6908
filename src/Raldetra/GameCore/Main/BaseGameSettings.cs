/*
 * Keeps a registry of game-state handlers and a data model that remembers the last session's
 * arguments. BaseGameStateEvent maps a state type to a list of handlers. Subscribe and Unsubscribe
 * edit the list for that type, and CallEvent runs every list whose key type matches the state
 * passed in. DataModel extends a shared generic data model with one extra property,
 * LastSessionData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Raldetra.Core.Modules;
using Raldetra.Core.UI;
using Raldetra.GameCore.Configs;
using Raldetra.GameCore.Gameplay;
using Zenject;
using Raldetra.Core;
using Raldetra.Core.RemoteConfigs;
using Raldetra.GameCore.Model;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.States;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using ModulesController = Modules.Core.Modules.Scripts.ReworkModules.ModulesController;

namespace Raldetra.GameCore.Main
{
    public class BaseGameStateEvent : Dictionary<Type, List<Action<BaseGameState>>>
    {
        public void Subscribe<T>(Action<BaseGameState> action) where T : BaseGameState
        {
            Subscribe(typeof(T), action);
        }

        /// <summary>
        /// Handlers added without a type argument go under BaseGameState, so they run for every
        /// state passed to CallEvent.
        /// </summary>
        public void Subscribe(Action<BaseGameState> action) => Subscribe(typeof(BaseGameState), action);

        private void Subscribe(Type type, Action<BaseGameState> action)
        {
            if (TryGetValue(type, out List<Action<BaseGameState>> list))
            {
                // Delegate equality means adding the same delegate a second time does nothing.
                Action<BaseGameState> alreadyExist = list.FirstOrDefault(x => x == action);
            
                if (alreadyExist != null)
                    return;
                
                list.Add(action);
                return;
            }
            // The first handler for a type creates that type's list.
            Add(type, new List<Action<BaseGameState>>{action});
        }

        public bool Unsubscribe<T>(Action<BaseGameState> action) where T : BaseGameState => Unsubscribe(typeof(T), action);
        public bool Unsubscribe(Action<BaseGameState> action) => Unsubscribe(typeof(BaseGameState), action);


        private bool Unsubscribe(Type type, Action<BaseGameState> action)
        {
            if (!TryGetValue(type, out List<Action<BaseGameState>> list))
                return false;
            
            // Returns false when the type has no list or the handler is not in it.
            Action<BaseGameState> alreadyExist = list.FirstOrDefault(x => x == action);
            
            if (alreadyExist == null)
                return false;

            return list.Remove(action);
        }
        
        internal void CallEvent(BaseGameState state)
        {
            foreach (KeyValuePair<Type, List<Action<BaseGameState>>> keyValuePair in this)
            {
                // The match uses IsInstanceOfType, so a derived state also runs the handlers of
                // its base types. For example, a state deriving from BaseGameState runs both its
                // own handlers and those under BaseGameState, in dictionary enumeration order.
                if (!keyValuePair.Key.IsInstanceOfType(state))
                    continue;
                
                // A null entry in a list is skipped by the null-conditional call.
                keyValuePair.Value.ForEach(action => action?.Invoke(state));
            }
        }
    }

    public class DataModel : global::Modules.Core.Modules.Scripts.Model.Common.DataModel<Data>
    {
        public SessionArgs LastSessionData {get; set;}
    }
}
