/*
 * Passes a fixed OLE command number to the current frame's ProcessOleCmdMsg and returns its
 * result.
 */
using Talretec.Controls;
using HslAppModule;
using System.Windows;

namespace Hsl.Actor.Edit
{
    internal class LinkOleDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // HslApp.Instance.Current is used directly here, without a null check before the call.
            return HslApp.Instance.Current.ProcessOleCmdMsg(
                24073);
        }
    }
}
