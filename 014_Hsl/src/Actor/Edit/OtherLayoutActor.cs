/*
 * Replaces initialisation with simply marking the actor ready, and on execute shows workspace
 * 53259 in the current frame's workspace site.
 */
using System.Windows;
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class OtherLayoutActor : HslActor
    {
        protected override bool OnInit(HslCommand command)
        {
            // OnInit does not call the base initialisation; it only sets IsInit and reports
            // success, so nothing else is prepared here.
            IsInit = true;

            return true;
        }
        protected override bool OnExecute(TalretecParameterSet set)
        {
            // Execution fails when there is no current frame or the frame has no workspace site;
            // the incoming set is not read.
            var frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return false;
            }

            if (frame.WorkspaceSite == null)
                return false;

            // The second argument is passed as true; the run reports success regardless of what
            // Show does.
            frame.WorkspaceSite.Show(53259, true);
            return true;
        }

    }
}
