/*
 * Layout actors reuse the select-editable flow with SLIDE_LAYOUT parameters and return focus to
 * the editor view after each run. The fixed-group subclasses each always use one group from 0 to
 * 3. The change and insert actors instead map the widget id to a group, fall back to group 0 for
 * unknown ids, and take the item index from a List sender's ExecuteIndex.
 */
using Talretec.Controls;
using System.Collections.Generic;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Workspace
{
    class ChangeLayoutBaseActor : HslSelectEditableActor
    {
        public ChangeLayoutBaseActor()
        {
            ParameterType = ParameterType.SLIDE_LAYOUT;
        }

        /// <summary>
        /// Focus returns to the editor view whenever a frame exists, even when the base run failed
        /// or was deferred to the dispatcher.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = base.OnRun(args);
            HslFrame frame = HslApp.Instance.Current;
            if (frame != null)
                frame.SetFocusEditorView();

            return result;
        }
    }

    class LayoutBodyActor : ChangeLayoutBaseActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
    }

    class LayoutContentsActor : ChangeLayoutBaseActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            return 1;
        }
    }

    class LayoutBodyContentsActor : ChangeLayoutBaseActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            return 2;
        }
    }

    class LayoutEtcActor : ChangeLayoutBaseActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            return 3;
        }
    }

    class ChangeSlideLayoutActor : ChangeLayoutBaseActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // Example: "IDC_LayoutEtc" gives group 3. Any unlisted id gives 0, the same as
            // "IDC_LayoutBody".
            switch (id)
            {
                case "IDC_LayoutBody":
                    return 0;
                case "IDC_LayoutContents":
                    return 1;
                case "IDC_LayoutBodyContents":
                    return 2;
                case "IDC_LayoutEtc":
                    return 3;
            }
            return 0;
        }

        /// <summary>
        /// Replaces the selected index with the list's execute index. Senders that are not a List
        /// keep the base index, and the group index is never changed.
        /// </summary>
        protected override void OnModifyIndex(Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
            if (list == null)
                return;

            itemIndex = list.ExecuteIndex;
        }
    }

    /// <summary>
    /// Its code matches ChangeSlideLayoutActor line for line: the same id-to-group mapping and the
    /// same execute-index rule.
    /// </summary>
    class InsertSlideLayoutActor : ChangeLayoutBaseActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            switch(id)
            {
                case "IDC_LayoutBody":
                    return 0;
                case "IDC_LayoutContents":
                    return 1;
                case "IDC_LayoutBodyContents":
                    return 2;
                case "IDC_LayoutEtc":
                    return 3;
            }
            return 0;
        }

        protected override void OnModifyIndex(Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
            if (list == null)
                return;

            itemIndex = list.ExecuteIndex;
        }
    }
}
