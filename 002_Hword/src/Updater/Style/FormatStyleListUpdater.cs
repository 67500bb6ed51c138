/*
 * Configures the owner-drawn style list. The constructor fixes the image size, and OnInit records
 * in ctrlID whether the list sits inside a ToolBoxGalleryDownButton. OnIsEnable limits the list
 * while shapes are selected, and OnGetSelectedIndex finds the list position of the current style.
 * Drawing the items is left to HwordListOwnerDrawUpdater.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Updater.Shape;
using HwordAppModule;

namespace Hword.Updater.Style
{
    internal class FormatStyleListUpdater : HwordListOwnerDrawUpdater
    {
        public FormatStyleListUpdater()
        {
            ImageWidth = 100;
            ImageHeight = 42;
            // Images are 100x42, or 100x36 when the framework culture is "my-MM".
            if(HwordApp.ControlEngine.Framework.GetCulture() == "my-MM")
			{
                ImageHeight = 36;
            }
            ApplyDPI = true;
        }

        protected override void OnInit(Talretec.Controls.Widgets.Widget widget)
        {
            // If the widget or its parent has no parent, OnInit returns before base.OnInit and
            // leaves ctrlID unchanged.
            if (widget.Parent == null) return;
            ITalretecView parent_view = widget.Parent;
            if (parent_view.Parent == null) return;
            // ctrlID is 0 and the expander is enabled when the grandparent is a
            // ToolBoxGalleryDownButton; any other grandparent gives 1.
            ToolBoxGalleryDownButton galleryButton = parent_view.Parent as ToolBoxGalleryDownButton;
            if (galleryButton != null)
            {
                ctrlID = 0;
                galleryButton.IsExpanderEnabled = true;
            }
            else
                ctrlID = 1;

            base.OnInit(widget);
        }

        protected override bool OnIsEnable()
        {
            HwordMarkerProxy Marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            SelectionType type = Marker.GetSelectionType();
            // With a shape, frame-shape or shape-in-multi selection, the list is enabled only for
            // an in-line wrap type or a selected shape that contains a text box. All other
            // selections use the base rule.
            if (Marker.GetSelectionType() == SelectionType.SELECTION_TYPE_SHAPE ||
                type == SelectionType.SELECTION_TYPE_FRAME_SHAPE ||
                type == SelectionType.SELECTION_TYPE_SHAPE_IN_MULTI )
            {
				if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
				{
                    return true;
                }
                if (Marker.HasTextboxInSeletedShape())
                {
                    return true;
                }

                return false;
            }

            return base.OnIsEnable();
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return (-1);

            int selIdx = HwordFrameManager.Instance.ActiveFrame.Marker.GetCurrentStyleIndex();
            int iCount = OnGetItemCount(id);
            // Each position is mapped with GetLocalStyleIndex(i, false) and the first match is
            // returned. Example: current style 12 found at position 3 returns 3. The result is -1
            // when nothing matches or there is no UI helper.
            for (int i = 0; i < iCount; i++)
            {
                int styleIdx = uiHelper.GetLocalStyleIndex(i, false);
                if (selIdx == styleIdx) 
                { 
                    return i;
                }
            }

            return (-1);
        }

        protected override void ForcedUpdate(Talretec.Controls.Widgets.Widget widget)
        {
            // With no active view the refresh is skipped. Otherwise the base OnUpdate runs with
            // flag -1.
            if (HwordFrameManager.Instance.ActiveFrame.ActiveView != null)
                base.OnUpdate(widget, -1);
        }

        protected override bool IsOwnerDrawItemClear()
        {
            return false;
        }
    }
}
