/*
 * Holds a session's win flag, restart count and panel data, found by exact runtime type; every
 * lookup runs through the Type overload, which creates the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Modules.Core.Modules.Scripts.ReworkModules.BaseModule;

namespace Raldetra.GameCore.Gameplay
{
	public partial class SessionArgs : AbstractArgs
	{
		private List<UIPanelData> m_widgetArgs;
		public bool IsWin { get; set; }
		public int RestartsCount { get; set; }
		public IReadOnlyList<UIPanelData> WidgetArgs => m_widgetArgs;

		public UIPanelData GetWidgetArgs(Type targetType)
		{
			m_widgetArgs ??= new();
			// Exact type match, so a subclass instance is not returned for its base type.
			return m_widgetArgs.FirstOrDefault(wa => wa.GetType() == targetType);
		}

		public T GetWidgetArgs<T>() where T : UIPanelData
		{
			return (T) GetWidgetArgs(typeof(T));
		}

		public T GetOrCreateWidgetArgs<T>() where T : UIPanelData, new()
		{
			var args = GetWidgetArgs(typeof(T));
			// The lookup above created the list, so adding here cannot hit null.
			if (args is not T t) m_widgetArgs.Add(t = new T());

			return t;
		}

		public void Clear()
		{
			m_widgetArgs?.Clear();
		}
	}
}
