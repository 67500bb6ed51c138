/*
 * Supplies checked and enabled state for the view commands. The layout-view toggles share
 * ViewLayoutTypeUpdater.IsChecked. It reads the current frame's active layout type and compares it
 * with the one HslLayoutManager constant that each subclass passes in. The color type and text
 * direction dropdowns are enabled only when the base check passes, a current frame exists and the
 * frame enables a given action. The workspaces button disables a chat bot entry as a side effect
 * of its enablement query. Many classes add no members and take all their behaviour from their
 * base updater.
 */
using System;
using System.Windows;
using Hsl.Layout;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using TalretecOfficeModule;
using HslAppModule;

namespace Hsl.Updater.View
{
    /// <summary>
    /// Shared base for the layout-view toggles. It does not override OnIsChecked, so each subclass
    /// chooses the layout constant that IsChecked compares against.
    /// </summary>
    class ViewLayoutTypeUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Returns true only when a current frame exists, it has a layout manager, and the active
        /// layout type equals viewType. A missing frame or manager yields false, so the toggle
        /// shows unchecked while no frame is open.
        /// </summary>
        protected bool IsChecked(int viewType)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslLayoutManager layout = frame.LayoutManager;
            if (layout == null)
            {
                return false;
            }

            if (layout.GetActiveLayoutType() == viewType)
            {
                return true;
            }

            return false;
        }
    }

    class ViewNormalShowUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_NORMAL);
        }
    }

    class ViewOutlineUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_OUTLINE);
        }
    }
   
    /// <summary>
    /// Checked state follows LAYOUT_HANDOUT, so this toggle is checked whenever the handout layout
    /// is active.
    /// </summary>
    class ViewSortUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_HANDOUT);
        }
    }

    class ViewNoteUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_NOTE);
        }
    }

    /// <summary>
    /// Unlike the layout-type toggles, the checked state does not depend on the active layout type.
    /// It comes from whether the layout manager shows the slide note text view, behind the same
    /// null guards.
    /// </summary>
    class ViewSlideNoteTextUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslLayoutManager layout = frame.LayoutManager;
            if (layout == null)
            {
                return false;
            }

            return layout.IsShowSlideNoteTextView();
        }
    }

    class ViewSlideMasterUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_MASTER);
        }
    }

    class ViewHandoutMasterUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_HANDOUT_MASTER);
        }
    }

    class ViewNoteMasterUpdater : ViewLayoutTypeUpdater
    {
        protected override bool OnIsChecked()
        {
            return IsChecked(HslLayoutManager.LAYOUT_NOTE_MASTER);
        }
    }

    class ColorTypeGroupButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            // The base check runs first, so a refusal from HslUpdater wins before any frame state
            // is read.
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // Enablement is handed to the frame's own action check for ISF_2041, with the second
            // argument passed as true.
            return frame.IsEnabledAction((int)ISF.ISF_2041, true);
        }

        /// <summary>
        /// Command name reported through GetDRMCommandName for this dropdown.
        /// </summary>
        protected override String GetDRMCommandName()
        {
            return "ColorTypeGroupButton";
        }
    }

    /// <summary>
    /// These three color-type toggles add no members; their checked and enabled state come entirely
    /// from HslCheckableUpdater.
    /// </summary>
    class ViewColorTypeColorUpdater : HslCheckableUpdater
    {
    }
    class ViewColorTypeGrayscaleUpdater : HslCheckableUpdater
    {
    }
    class ViewColorTypeBWUpdater : HslCheckableUpdater
    {
    }

    // 눈금자
    class ToggleRulerUpdater : HslCheckableUpdater
    {
    }

    // 풍선도움말
    class ToggleBalloonTipUpdater : HslCheckableUpdater
    {
    }
    
    /// <summary>
    /// The guideline and grid toggles likewise inherit all behaviour from HslCheckableUpdater.
    /// </summary>
    class ToggleGuidelineUpdater : HslCheckableUpdater
    {
    }

    class ToggleGridUpdater : HslCheckableUpdater
    {
    }

    //도형안내선
    class ToggleShapeGuidelineUpdater : HslCheckableUpdater
    {
    }

    class WorkspacesButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            // Returns true whenever a current frame exists. Unlike the other dropdowns here, this
            // method never calls base.OnIsEnabled.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            /**
            * OLE SERVER모드에서는 챗봇 작업영역이 비활성화 되었으면 좋겠습니다.
            * OLE server 모드에서는 사용 불가 되도록 처리함.
            */
            if (frame.FrameWindow != null && HslApp.Framework != null && HslApp.Framework.IsOleServerMode())
            {
                // In OLE server mode, the workspace item with id IDC_ChatBot is marked disabled
                // during this enablement query. This happens only when the frame window and
                // Framework are both present, and nothing is done if no such item is found.
                WorkspaceItem oItem = frame.FrameWindow.WorkspaceManager.Find("IDC_ChatBot", true) as WorkspaceItem;

                if (oItem != null)
                {
                    oItem.IsDisabled = true;
                }
            }

            return true;
        }
        protected override String GetDRMCommandName()
        {
            return "WorkspacesButton";
        }
    }

    // 텍스트방향 메뉴
    class ViewDirectionButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // Enablement is handed to the frame's action check for ISF_2042, with the second
            // argument passed as true.
            return frame.IsEnabledAction((int)ISF.ISF_2042, true);
        }

        protected override String GetDRMCommandName()
        {
            return "ViewDirectionButton";
        }
    }

    /// <summary>
    /// The direction toggles add no members and rely on HslCheckableUpdater.
    /// </summary>
    class LeftToRightUpdater : HslCheckableUpdater
    {
    }
    class RightToLeftUpdater : HslCheckableUpdater
    {
    }

    /// <summary>
    /// The zoom updaters add nothing to HslUpdater.
    /// </summary>
    class ZoomIncUpdater : HslUpdater
    {
    }

    class ZoomDecUpdater : HslUpdater
    {
    }
}
