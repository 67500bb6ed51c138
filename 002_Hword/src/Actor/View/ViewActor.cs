/*
 * Gathers the frame actors behind the view commands. These are toggles for the tool panels, scroll
 * bars, rulers and status bar, print-preview option actors, a zoom list and screen split actors.
 * Each actor with code here works on whatever frame HwordFrameManager reports as active when it
 * runs. The preview actors only set the option bit mask in their constructors and rely on
 * PreviewPrintOptionActor.OnRun to flip those bits in the document's print option. The zoom actor
 * turns a combo selection or typed text into a parameter set and runs frame action 54018 with it.
 */
using System;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hword.Actor.View
{

    class ToggleToolBoxActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            FrameWindow frameWindow = frame.FrameWindow;
            // Both panels must exist, because the visibility of either one decides what happens to
            // both.
            if (frameWindow == null || frameWindow.ToolBarPanel == null || frameWindow.ToolBoxPanel == null)
                return false;

            ToolBarPanel toolPanel = frameWindow.ToolBarPanel;
            ToolBoxPanel boxPanel = frameWindow.ToolBoxPanel;

            // Example: a visible toolbar and a hidden toolbox give needShow false, so both end up
            // hidden. Both are shown only when both start hidden.
            bool needShow = true;
            if (toolPanel.Visibility == AttrType.Visibility.Visible ||
                boxPanel.Visibility == AttrType.Visibility.Visible)
            {
                // 현재 하나라도 VISIBLE 상태면 둘다 INVISIBLE처리.
                needShow = false;
            }
            toolPanel.Visibility = needShow ? AttrType.Visibility.Visible : AttrType.Visibility.Hide;
            boxPanel.Visibility = needShow ? AttrType.Visibility.Visible : AttrType.Visibility.Hide;

            return false;
        }

        #endregion  // HwordActor members
    }
    
    class HorizScrollBarActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            // Reads the frame's current flag and writes back its negation. The scroll bar, ruler
            // and status bar actors below follow the same pattern, each with its own property.
            bool bVisible = frame.VisibleHorzScroll;
            frame.VisibleHorzScroll = !bVisible;

            return true;
        }

        #endregion  // HwordActor members
    }

    class VertScrollBarActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            bool bVisible = frame.VisibleVertScroll;
            frame.VisibleVertScroll = !bVisible;

            return true;
        }

        #endregion  // HwordActor members
    }

    /// <summary>
    /// Declares no members, so all of its behavior comes from HwordActionFrameActor.
    /// </summary>
    class ToggleGridActor : HwordActionFrameActor
    {
    }

    class HorizRulerActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            bool bVisible = frame.VisibleHorzRuler;
            frame.VisibleHorzRuler = !bVisible;

            return true;
        }

        #endregion  // HwordActor members
    }

    class VertRulerActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            bool bVisible = frame.VisibleVertRuler;
            frame.VisibleVertRuler = !bVisible;

            return true;
        }

        #endregion  // HwordActor members
    }

    class ToggleStatusBarActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            bool bVisible = frame.VisibleStatusBar;
            frame.VisibleStatusBar = !bVisible;

            return true;
        }

        #endregion  // HwordActor members
    }

    class PreviewDrawingObjectActor : PreviewPrintOptionActor
    {
        #region ActionObject members

        public PreviewDrawingObjectActor()
        {
            // Sets bit value 1 of the print option. PreviewPrintOptionActor.OnRun sets or clears
            // only the bits held in option.
            option = (int)PreviewPrintOptionActor.Option.INVISIBLE_SHAPE;
        }

        #endregion  // ActionObject members
    }

    class PreviewPictureObjectActor : PreviewPrintOptionActor
    {
        #region ActionObject members

        public PreviewPictureObjectActor()
        {
            option = (int)PreviewPrintOptionActor.Option.INVISIBLE_PICTURE;
        }

        #endregion  // ActionObject members
    }

    class PreviewTextMarkerColorActor : PreviewPrintOptionActor
    {
        #region ActionObject members

        public PreviewTextMarkerColorActor()
        {
            option = (int)PreviewPrintOptionActor.Option.INVISIBLE_HIGHILIGHT;
        }

        #endregion  // ActionObject members
    }

    class PreviewCommentActor : PreviewPrintOptionActor
    {
        #region ActionObject members

        public PreviewCommentActor()
        {
            // 4 | 8 gives 12, the same value as Option.INVISIBLE_MEMO, so comments and balloon
            // help are toggled together. The base class subtracts them only when both bits are
            // already set.
            option = (int)(PreviewPrintOptionActor.Option.INVISIBLE_COMMENT | PreviewPrintOptionActor.Option.INVISIBLE_BALLOON_HELP);
        }

        #endregion  // ActionObject members
    }

    class ZoomListActor : HwordFrameActor
    {
        #region HwordActor members

        protected override bool OnRun(RunEventArgs args)
        {
            Combo combo = args.Sender as Combo;

            if (combo == null)
                return false;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)
                return false;

            // Indexes 0 to 2 choose a fit mode through type and leave value at 0. Indexes 3 to 8
            // leave type at 0 and give a scale factor, where 1 means 100 percent.
            int index = combo.SelectedIndex;

            float value = 0;

            int type = 0;

            switch (index)
            {
                // The fit entries map list positions to type codes out of order: position 0 gives
                // 4, position 1 gives 2 and position 2 gives 1.
                case 0:
                    type = 4;
                    break;
                case 1:
                    type = 2;
                    break;
                case 2:
                    type = 1;
                    break;
                case 3:
                    value = 1;
                    break;
                case 4:
                    value = 1.25f;
                    break;
                case 5:
                    value = 1.5f;
                    break;
                case 6:
                    value = 2;
                    break;
                case 7:
                    value = 3;
                    break;
                case 8:
                    value = 5;
                    break;

                // -1인 경우는, user input에 의해 list를 벗어날 수 있으므로 처리가 필요하다.
                case -1:
                    // Plain numbers such as "150" parse here directly. Text with a percent sign
                    // fails this parse and goes on to the caption checks and then the cleanup
                    // below.
                    if (false == float.TryParse(combo.Text, out value))
                    {
                        string multiplePagesCaption = HwordApp.StringManager.GetString("IDS_MultiplePages", false);
                        string zoomFitCaption = HwordApp.StringManager.GetString("IDS_ZoomFit", false);
                        string zoomWidthCaption = HwordApp.StringManager.GetString("IDS_ZoomWidth", false);
                        string zoomFitTextCaption = HwordApp.StringManager.GetString("IDS_ZoomFitText", false);
                        if (combo.Text == multiplePagesCaption)
                        {
                            type = 4;
                        }
                        else if (combo.Text == zoomFitCaption)
                        {
                            type = 1;
                        }
                        else if (combo.Text == zoomWidthCaption)
                        {
                            type = 2;
                        }
                        else if (combo.Text == zoomFitTextCaption)
                        {
                            type = 3;
                        }
                        else
                        {
                            // Example: "125 %" loses its space and then its trailing '%', leaving
                            // "125". That parses to 125 and becomes 1.25 after the division below.
                            // Text that still fails to parse ends the run with true and no action.
                            string text = combo.Text.Replace(" ", "");
                            if (text.Length > 0 && text[text.Length - 1] == '%')
                            {
                                text = text.Substring(0, text.Length - 1);
                            }
                            if (false == float.TryParse(text, out value))
                            {
                                return true;
                            }
                        }
                    };
                    // Typed values are read as percentages and must lie in the range 10 to 500,
                    // inclusive. Anything outside, such as 5 or 600, returns true without running
                    // the action.
                    if (value < 10f || value > 500f)
                    {
                        return true;
                    }
                    // 100% -> 1로 바뀌면서
                    value /= 100;
                    break;
            }

            // Set 41 carries type in item 512, the scale factor in item 513, and a flag in item
            // 514 that is 0 only when type is 4.
            TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(41);

            dlgSet.SetUInt(512, 8, (uint)type);
            dlgSet.SetFloat(513, 10, value);

            if (type == 4)
            {
                dlgSet.SetUInt(514, 8, 0);
            }
            else
            {
                dlgSet.SetUInt(514, 8, 1);
            }

            // The set is disposed of right after the action runs, so it is not kept past this
            // call. The action's result is what OnRun returns.
            bool bUpdated = frame.ExecuteSetAction(54018, dlgSet);
            dlgSet.Dispose();
            dlgSet = null;
            return bUpdated;
        }

        #endregion  // HwordActor members
    }

    class SplitScreenNoneActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Merges whichever directions are split and leaves an unsplit view as it is.
            HwordFrameView view = HwordFrameManager.Instance.ActiveFrame.FrameView;
            if (view.IsColumnSplitted)
            {
                view.MergeColumn();
            }
            if (view.IsRowSplitted)
            {
                view.MergeRow();
            }

            return false;
        }
    }

    class SplitScreenHorizActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Ends with only a row split. A column split is merged first, and an existing row
            // split is kept rather than redone at 0.5.
            HwordFrameView view = HwordFrameManager.Instance.ActiveFrame.FrameView;

            if (view.IsColumnSplitted)
            {
                view.MergeColumn();
            }
            if (view.IsRowSplitted == false)
            {
                view.SplitRow(0.5);
            }

            return false;
        }
    }

    class SplitScreenVertActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Mirrors the horizontal case and ends with only a column split.
            HwordFrameView view = HwordFrameManager.Instance.ActiveFrame.FrameView;

            if (view.IsRowSplitted)
            {
                view.MergeRow();
            }
            if (view.IsColumnSplitted == false)
            {
                view.SplitColumn(0.5);
            }

            return false;
        }
    }

    class SplitScreenAllActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Adds whichever split is missing, at 0.5, and keeps any split already present, so
            // both directions end up split.
            HwordFrameView view = HwordFrameManager.Instance.ActiveFrame.FrameView;

            if (view.IsColumnSplitted == false)
            {
                view.SplitColumn(0.5);
            }
            if (view.IsRowSplitted == false)
            {
                view.SplitRow(0.5);
            }

            return false;
        }
    }
}
