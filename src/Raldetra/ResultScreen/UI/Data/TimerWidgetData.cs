/*
 * Widget data with a duration in seconds and a finished callback that receives a TimerWidget.
 */
using System;
namespace Raldetra.ResultScreen.UI.Data
{
    public class TimerWidgetData : UIPanelData
    {
        public Action<Raldetra.ResultScreen.UI.Widgets.TimerWidget> EventTimerFinished;
        public float Seconds { get; set; }
    }
}
