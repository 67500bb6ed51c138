/*
 * Updaters for memo commands. Two buttons gate enablement on the current frame's action check and
 * name themselves through GetDRMCommandName. Two selectable lists take their selected index from
 * the frame's UI helper, and the rest inherit HslUpdater behaviour.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class InsertMemoUpdater : HslUpdater
    {
    }

    class EditMemoUpdater : HslUpdater
    {

    }

    class MemoStyleButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only when the base check passes and the current frame enables the action id
        /// below; no frame means disabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(33509, true);
        }
        protected override string GetDRMCommandName()
        {
            return "MemoStyleButton";
        }
    }

    class MemoBackgroundListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns -1 when there is no frame or helper, otherwise the helper's comment background
        /// colour index; the id argument is not consulted.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetCommentBGColorIndex();
        }
    }

    class MemoOpacityListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Same lookup as the colour list, but for the comment background alpha index.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetCommentBGAlphaIndex();
        }
    }

    class DeleteMemoButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Same three-step enablement check as the style button, using its own action id.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(33508, true);
        }
        protected override string GetDRMCommandName()
        {
            return "DeleteMemoButton";
        }
    }

    class DeleteMemoUpdater : HslUpdater
    {
    }

    class DeleteMemoAllUpdater : HslUpdater
    {
    }

    class PrevMemoUpdater : HslUpdater
    {
    }

    class NextMemoUpdater : HslUpdater
    {
    }

    class MemoShowAllUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Returns true, whereas the other updaters in this file keep the base answer.
        /// </summary>
        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }

    class SaveMemoToClipboardUpdater : HslUpdater
    {
    }

    class SaveMemoAllToClipboardUpdater : HslUpdater
    {
        
    }

    class SaveMemoAllToFileUpdater : HslUpdater
    {
        
    }

}
