/*
 * Shows the result screen's widgets queue by queue, after dropping any widget whose data type has
 * no arguments in the current session. Within a queue, each widget is linked to the one before it
 * by subscribers; when a widget refuses one, the pair is handed to a shared SubscribersContainer
 * instead. Hiding releases those fallback links, then hides every serialized widget.
 */
using Raldetra.Core.Ui.Widgets;
using Raldetra.GameCore.Gameplay;
using Modules.Core.Modules.Scripts.UI.Panels;
using Modules.Core.Modules.Scripts.UI.Panels.Data;
using System;
using System.Collections.Generic;
using Raldetra.Core.Ui.Subscribers;
using Raldetra.ResultScreen.UI.Data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Raldetra.ResultScreen.UI.Panels
{
  public class ResultPanel : UiPanelWithArgs<ModuleWithArgsUiPanelData<ResultScreenModule, SessionArgs>, ResultScreenModule, SessionArgs>
  {
    /// <summary>
    /// Inspector group whose array order is the chaining order within one queue.
    /// </summary>
    [Serializable]
    public class ResultWidgetQueue
    {
      [SerializeField] private UiAnimatedWidget[] m_resultWidgetItems;

      public UiAnimatedWidget[] ResultWidgetItems => m_resultWidgetItems;
    }

    [SerializeField]               [Header("Units")] RectTransform m_raysRectTransform;
    [SerializeField]               [Header("Queues")] ResultWidgetQueue[] m_resultWidgetQueues;

    /// <summary>
    /// Collects fallback links made by Exchange; UnSubscribeAll in HidePanel releases them.
    /// </summary>
    private SubscribersContainer Subscribers { get; } = new SubscribersContainer();

    public override void ShowPanel(bool showInstance = false)
    {
      base.ShowPanel(showInstance);
      
      // Queues are handled independently, so no link is made from one queue's last widget to the
      // next queue's first.
      for (int i = 0; i < m_resultWidgetQueues.Length; i++)
        ShowWidgetsFromQueue(m_resultWidgetQueues[i].ResultWidgetItems);
    }

    private void ShowWidgetsFromQueue(UiAnimatedWidget[] uiAnimatedWidgets)
    {
      List<UiAnimatedWidget> uiAnimatedWidgetsList = new List<UiAnimatedWidget>(uiAnimatedWidgets);
      FilteringWidgetsByArgs(uiAnimatedWidgetsList);
      
      // Null for the first remaining widget, so it is shown with no link to a predecessor; for a
      // queue [A, B, C] where B was filtered out, C gets linked to A.
      UiAnimatedWidget lastWidget     = null;
      
      for (int i = 0; i < uiAnimatedWidgetsList.Count; i++)
      {
        TryShowWidget(uiAnimatedWidgetsList[i], lastWidget);
        lastWidget = uiAnimatedWidgetsList[i];
      }
    }

    private bool TryShowWidget(UiAnimatedWidget uiAnimatedWidget, UiAnimatedWidget lastWidget)
    {
      if (lastWidget != null)
        SubscribeWidgets(uiAnimatedWidget, lastWidget);
        
      // Every widget in the queue is shown within the same loop; any sequencing between them comes
      // from the subscribers attached above.
      FactShowWidget(uiAnimatedWidget, Args.GetWidgetArgs(uiAnimatedWidget.DataType));

      return false;
    }
    
    private void FilteringWidgetsByArgs(List<UiAnimatedWidget> uiAnimatedWidgetsList)
    {
      SessionArgs args = Args;
      
      // Widgets without a DataType always stay; typed widgets are removed when the session returns
      // no args for their type.
      uiAnimatedWidgetsList.RemoveAll(widget => widget.DataType != null && args.GetWidgetArgs(widget.DataType) == null);
    }

    private void SubscribeWidgets(UiAnimatedWidget uiAnimatedWidget, UiAnimatedWidget lastWidget)
    {
      // Three subscribers are tried in order: a show-start delay and an animation-finish link on
      // the current widget tied to the previous one, then a hide-start delay on the previous
      // widget tied to the current. The first refusal sends the pair to Subscribers.Exchange and
      // skips the rest.
      if (uiAnimatedWidget.TryAddSubscriber(new AnimatedWidgetShowStartWithDelay(0.0f, lastWidget)))
      {
        if (uiAnimatedWidget.TryAddSubscriber(new AnimatedWidgetAnimationFinish(lastWidget)))
        {
          if (lastWidget.TryAddSubscriber(new AnimatedWidgetHideStartWithDelay(0.0f, uiAnimatedWidget)) == false)
            Subscribers.Exchange(uiAnimatedWidget, lastWidget);
        }
        else
          Subscribers.Exchange(uiAnimatedWidget, lastWidget);
      }
      else
        Subscribers.Exchange(uiAnimatedWidget, lastWidget);
    }

    private void FactShowWidget(UiAnimatedWidget widget, UIPanelData data = null) => 
      widget.ShowWidget(data);

    public override void HidePanel(bool hideInstance = false)
    {
      Subscribers.UnSubscribeAll();
      
      HideAllWidgets();

      base.HidePanel(hideInstance);
    }

    private void HideAllWidgets()
    {
      // Walks the full serialized arrays, so widgets filtered out during show are hidden as well.
      for (int i = 0; i < m_resultWidgetQueues.Length; i++)
      {
        for (int i1 = 0; i1 < m_resultWidgetQueues[i].ResultWidgetItems.Length; i1++)
          m_resultWidgetQueues[i].ResultWidgetItems[i1].HideWidget(true);
      }
    }
  }
}
