/*
 * Drives the dictionary panel's dictionary combo and its right-click menu. SelectDicUpdater fills
 * an empty combo from the search-result control and hooks that control's ExecuteContextMenu event.
 * The event handler loads the menu, copies the control's enable and check flags into static
 * fields, and opens the menu. Each menu item updater then reads those shared statics to enable and
 * check its own entry, so the values come from the most recent time the menu was opened.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;
using Hsl.Updater.DicSearch;
using System.Windows.Documents;

namespace Hsl.Updater.DicSearch
{
    /// <summary>
    /// Base for the menu updaters. It keeps the menu and the two flag copies as static state so the
    /// event handler and the separate per-item updaters can share them.
    /// </summary>
    internal class DicCtrlContextMenuUpdater : HslUpdater
    {
        /// <summary>
        /// Bit flags for the views the dictionary manager allows, copied when the menu opens.
        /// </summary>
        protected static DicCtrlViewStyle enableStyle;
        /// <summary>
        /// Bit flags for the views currently turned on, copied together with enableStyle.
        /// </summary>
        protected static DicCtrlViewStyle checkStyle;
        protected static ContextMenu contextMenu;
    }//class

    //====================================================================
    // IDC_SelectDic
    internal class SelectDicUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Combo))
            {
                return;
            }

            Combo combo = widget as Combo;
            if (combo == null)
            {
                return;
            }

            // The combo is set up only while it has no items, so later updates neither refill it
            // nor add the event handler again.
            if (combo.Count == 0)
            {
                DicCtrl dicCtrl = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_DICCTRL_SearchResult", true) as DicCtrl;
                if (dicCtrl == null)
                {
                    return;
                }

                dicCtrl.InitDicListCombo(combo);

                // The handler is added inside the empty-combo branch, once for each time the combo
                // is found empty.
                dicCtrl.ExecuteContextMenu += dicCtrl_ExecuteContextMenu;
            }
        }

        //----------------------------------------------------------
        private void dicCtrl_ExecuteContextMenu(object sender, System.EventArgs e)
        {
            // The sender supplies the dictionary control for its flag state and also the widget
            // the menu is anchored to.
            DicCtrl dicCtrl = sender as DicCtrl;
            if (dicCtrl == null)
            {
                return;
            }

            Widget widget = sender as Widget;
            if (widget == null)
            {
                return;
            }

            contextMenu = HslApp.ContextMenuManager.Load("IDC_DicCtrlMenu", false);
            if (contextMenu == null)
            {
                return;
            }

            // Both flag sets are captured before Open. The item updaters below read these copies
            // instead of querying the control themselves.
            enableStyle = (DicCtrlViewStyle)dicCtrl.DicManager.GetEnableState();
            checkStyle = (DicCtrlViewStyle)dicCtrl.DicManager.GetCheckState();
            HslApp.ContextMenuManager.Open(contextMenu, widget, widget);
        }
    }//class


    //====================================================================
    // IDC_DicCtrlCopy
    internal class DicCtrlCopyUpdater : DicCtrlContextMenuUpdater
    {
        /// <summary>
        /// Enables Copy only when the result view has a non-empty text selection. The 0/1 ternary
        /// passed to Convert.ToBoolean just gives the negation of IsEmpty.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            DicCtrl dicCtrl = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_DICCTRL_SearchResult", true) as DicCtrl;
            if (dicCtrl == null)
            {
                return;
            }

            TextSelection selection = dicCtrl.Selection;
            contextMenu.EnableMenuItem("IDC_DicCtrlCopy", Convert.ToBoolean(selection.IsEmpty ? 0 : 1));
        }
    }//class


    //====================================================================
    // IDC_ChangeType
    internal class ChangeTypeUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_ChangeType", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.ChangeType) == 0 ? 0 : 1));
            contextMenu.CheckMenuItem("IDC_ChangeType", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.ChangeType) == 0 || ((int)checkStyle & (int)DicCtrlViewStyle.ChangeType) == 0 ? 0 : 1));
        }
    }//class


    //====================================================================
    // IDC_Meaning
    internal class MeaningUpdater : DicCtrlContextMenuUpdater
    {
        /// <summary>
        /// Uses the same enable and check rule as ChangeType, with the Meaning bit.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_Meaning", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Meaning) == 0 ? 0 : 1));
            contextMenu.CheckMenuItem("IDC_Meaning", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Meaning) == 0 || ((int)checkStyle & (int)DicCtrlViewStyle.Meaning) == 0 ? 0 : 1));
        }
    }//class


    //====================================================================
    // IDC_Idiom
    internal class DicIdiomUpdater : DicCtrlContextMenuUpdater
    {
        /// <summary>
        /// Uses the same enable and check rule, with the Idiom bit.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_Idiom", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Idiom) == 0 ? 0 : 1));
            contextMenu.CheckMenuItem("IDC_Idiom", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Idiom) == 0 || ((int)checkStyle & (int)DicCtrlViewStyle.Idiom) == 0 ? 0 : 1));
        }
    }//class


    //====================================================================
    // IDC_ExamSentence
    internal class ExamSentenceUpdater : DicCtrlContextMenuUpdater
    {
        /// <summary>
        /// Uses the same enable and check rule, with the ExamSentence bit.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_ExamSentence", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.ExamSentence) == 0 ? 0 : 1));
            contextMenu.CheckMenuItem("IDC_ExamSentence", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.ExamSentence) == 0 || ((int)checkStyle & (int)DicCtrlViewStyle.ExamSentence) == 0 ? 0 : 1));
        }
    }//class


    //====================================================================
    // IDC_Derivative
    internal class DerivativeUpdater : DicCtrlContextMenuUpdater
    {
        /// <summary>
        /// Uses the same enable and check rule, with the Derivative bit.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_Derivative", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Derivative) == 0 ? 0 : 1));
            contextMenu.CheckMenuItem("IDC_Derivative", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Derivative) == 0 || ((int)checkStyle & (int)DicCtrlViewStyle.Derivative) == 0 ? 0 : 1));
        }
    }//class


    //====================================================================
    // IDC_DicCtrlReference
    internal class DicCtrlReferenceUpdater : DicCtrlContextMenuUpdater
    {
        /// <summary>
        /// Uses the same enable and check rule, with the Reference bit.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_DicCtrlReference", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Reference) == 0 ? 0 : 1));
            contextMenu.CheckMenuItem("IDC_DicCtrlReference", Convert.ToBoolean(((int)enableStyle & (int)DicCtrlViewStyle.Reference) == 0 || ((int)checkStyle & (int)DicCtrlViewStyle.Reference) == 0 ? 0 : 1));
        }
    }//class
}
