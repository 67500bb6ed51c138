/*
 * Drives a modeless find/replace dialog: after base initialisation it subscribes to the dialog's
 * find, find-all, replace, replace-all, close and DRM-check events. Each search handler converts
 * the dialog's current set to an engine set through the converter built here, attaches the
 * dialog's window handle, and runs one engine action on the current frame while the frame's
 * IsFindAction flag is raised. Two private flags are pushed into the dialog set on each dialog
 * update, and closing the dialog clears the frame's find-all results. Every handler looks up
 * HslApp.Instance.Current afresh, so it acts on whichever frame is current at click time.
 */
using System;
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HslAppModule;
using UIAppModule;

namespace Hsl.Actor.Edit
{
    internal class FindDlgActor : HslDlgActor
    {
        /// <summary>
        /// Written into dialog item 12 as a Bool on each OnUpdateDlgSet; the value is stored as
        /// given, so any non-zero int reaches the dialog unchanged.
        /// </summary>
        private int replaceMode
        {
            get;
            set;
        }

        /// <summary>
        /// Sent to dialog item 13 as 1 when true and 0 when false, for example true becomes
        /// SetUInt(13, Bool, 1).
        /// </summary>
        private bool IsDisableReplaceMode
        {
            get;
            set;
        }

        /// <summary>
        /// After the dialog is made, its buttons are wired to the search handlers below and it
        /// is shown modeless, so the user can search repeatedly while it stays open.
        /// </summary>
        protected override bool OnInit(HslCommand command)
        {
            // Dlg is only inspected after the base initialisation succeeds; if it fails, no events
            // are wired and the actor reports failure.
            if (!base.OnInit(command))
            {
                return false;
            }

            // If Dlg is not a FindDlg_HShow, no handlers are attached and IsModeless is left as it
            // was, yet initialisation still returns true.
            FindDlg_HShow dlg = this.Dlg as FindDlg_HShow;
            if (dlg != null)
            {
                dlg.ExecuteFind += FindDlgActor_ExecuteFind;
                dlg.ExecuteFindAll += FindDlgActor_ExecuteFindAll;
                dlg.ExecuteReplace += FindDlgActor_ExecuteReplace;
                dlg.ExecuteReplaceAll += FindDlgActor_ExecuteReplaceAll;
                dlg.CloseDlg += FindDlgActor_CloseDlg;
                dlg.CheckDRMCommand += Dlg_CheckDRMCommand;
                // Being modeless lets the dialog stay open while each button click raises an event
                // handled below instead of closing the dialog.
                this.IsModeless = true;
            }

            return true;
        }

        /// <summary>
        /// Dialog items 12 and 13 have no entry in the converter below, so these two flags are
        /// written straight into the dialog set rather than converted from engine values.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            dlgSet.SetUInt(12, PropertyType.Bool, replaceMode);
            dlgSet.SetUInt(13, PropertyType.Bool, (IsDisableReplaceMode ? 1 : 0));
        }


        /// <summary>
        /// Links dialog items 0 to 11 to engine keys: items 0 and 1 are strings mapped to 16384 and
        /// 16385, and items 2 to 11 are Bool values mapped to keys between 16387 and 16406. The
        /// pairing is not in key order, for example item 3 goes to 16391 and item 4 to 16389, so
        /// adding or moving an item needs both numbers checked together.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, UIAppModule.PropertyType.String,
                16384, UIAppModule.PropertyType.String, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(1, UIAppModule.PropertyType.String,
                16385, UIAppModule.PropertyType.String, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(2, UIAppModule.PropertyType.Bool,
                16387, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(3, UIAppModule.PropertyType.Bool,
                16391, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(4, UIAppModule.PropertyType.Bool,
                16389, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(5, UIAppModule.PropertyType.Bool,
                16388, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(6, UIAppModule.PropertyType.Bool,
                16390, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(7, UIAppModule.PropertyType.Bool,
                16403, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(8, UIAppModule.PropertyType.Bool,
                16404, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(9, UIAppModule.PropertyType.Bool,
                16405, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(10, UIAppModule.PropertyType.Bool,
                16406, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(11, UIAppModule.PropertyType.Bool,
                16392, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);

            return converter;
        }

        /// <summary>
        /// Runs the repeat-last-find action with the dialog's current search settings; with no
        /// current frame the click is ignored.
        /// </summary>
        private void FindDlgActor_ExecuteFind(object sender, System.Windows.RoutedEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            // IsFindAction is true only for the duration of the action call and is reset to false
            // once the action has been disposed.
            frame.IsFindAction = true;

            // Converting on every click means edits made in the modeless dialog since the last
            // click are picked up.
            TalretecParameterSet engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            // The window handle is attached only when the sender is a Dialog; otherwise the engine
            // set carries no value under 16408.
            Talretec.Controls.Views.Dialog dlg = sender as Talretec.Controls.Views.Dialog;

            if (dlg != null)
            {
                IntPtr handle = (IntPtr)dlg.GetHandle();
                engineSet.SetPointer(16408,
                                                PropertyType.Pointer, handle);
            }

            TalretecAction action = frame.CreateAction(Hsl.Define.HslAID.HSLAID_EDIT_REPEAT_LAST_FIND);
            action.Execute(engineSet);
            // Each click creates and disposes its own action instance, so no action object is kept
            // between clicks.
            action.Dispose();

            frame.IsFindAction = false;

        }

        /// <summary>
        /// Same sequence as the find handler, but runs the find-all action, whose results are
        /// cleared again by the close handler.
        /// </summary>
        private void FindDlgActor_ExecuteFindAll(object sender, System.Windows.RoutedEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            frame.IsFindAction = true;

            // Fresh conversion of the dialog set, so the latest search options are used.
            TalretecParameterSet engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            Talretec.Controls.Views.Dialog dlg = sender as Talretec.Controls.Views.Dialog;

            if (dlg != null)
            {
                IntPtr handle = (IntPtr)dlg.GetHandle();
                engineSet.SetPointer(16408,
                                                PropertyType.Pointer, handle);
            }

            // Only the action id differs from the other three search handlers; the set, handle and
            // flag handling are identical.
            TalretecAction action = frame.CreateAction(Hsl.Define.HslAID.HSLAID_EDIT_FIND_ALL);
            action.Execute(engineSet);
            action.Dispose();

            frame.IsFindAction = false;
        }

        /// <summary>
        /// Runs the single-replace action with the dialog's current settings, bracketed by the
        /// frame's IsFindAction flag like the other handlers.
        /// </summary>
        private void FindDlgActor_ExecuteReplace(object sender, System.Windows.RoutedEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            frame.IsFindAction = true;

            // Both the search and replace strings come from dialog items 0 and 1 through the
            // converter.
            TalretecParameterSet engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            Talretec.Controls.Views.Dialog dlg = sender as Talretec.Controls.Views.Dialog;

            if (dlg != null)
            {
                IntPtr handle = (IntPtr)dlg.GetHandle();
                engineSet.SetPointer(16408,
                                                PropertyType.Pointer, handle);
            }

            // The action is disposed right after execution, before the flag is cleared.
            TalretecAction action = frame.CreateAction(Hsl.Define.HslAID.HSLAID_EDIT_EXEC_REPLACE);
            action.Execute(engineSet);
            action.Dispose();

            frame.IsFindAction = false;
        }

        /// <summary>
        /// Runs the replace-all action using the same conversion, handle and flag steps as the
        /// other search handlers.
        /// </summary>
        private void FindDlgActor_ExecuteReplaceAll(object sender, System.Windows.RoutedEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            frame.IsFindAction = true;

            // Converted per click so option changes since the last replace are honoured.
            TalretecParameterSet engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);

            Talretec.Controls.Views.Dialog dlg = sender as Talretec.Controls.Views.Dialog;

            if (dlg != null)
            {
                IntPtr handle = (IntPtr)dlg.GetHandle();
                engineSet.SetPointer(16408,
                                                PropertyType.Pointer, handle);
            }

            // Only this action id separates replace-all from the single replace handler above.
            TalretecAction action = frame.CreateAction(Hsl.Define.HslAID.HSLAID_EDIT_ALL_REPLACE);
            action.Execute(engineSet);
            action.Dispose();

            frame.IsFindAction = false;
        }

        /// <summary>
        /// On close, the frame's find-all data is cleared; with no current frame there is nothing
        /// to clear.
        /// </summary>
        private void FindDlgActor_CloseDlg(object sender, System.Windows.RoutedEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            frame.ClearFindAllData();
        }

        /// <summary>
        /// Answers the dialog's DRM check: Handled is false when there is no current frame or the
        /// sender is not a Widget, and otherwise takes the result of CheckActionExecute for the
        /// widget's Id and the frame window's handle.
        /// </summary>
        private void Dlg_CheckDRMCommand(object sender, Talretec.Controls.Views.DRMEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                e.Handled = false;
                return;
            }

            Talretec.Controls.Widgets.Widget widget = sender as Talretec.Controls.Widgets.Widget;
            if (widget == null)
            {
                e.Handled = false;
                return;
            }

            // The widget's Id is passed as the action to check, so each button is checked by its
            // own Id.
            bool bRet = HslDRMManagerProxy.GetInstance().CheckActionExecute(widget.Id, frame.FrameWindow.GetWindowHandle(true));
            e.Handled = bRet;
        }

    }
}
