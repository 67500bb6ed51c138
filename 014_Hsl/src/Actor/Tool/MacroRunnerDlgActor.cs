/*
 * Connects the macro runner dialog to the current frame. OnInit hooks six dialog callbacks to this
 * actor's handlers, and Dispose unhooks them from the same Dlg instance. Listing reads macro names
 * from item 16384 of the default set 716. Editing and deleting put the name into a set 716 under
 * 16385 and run the matching frame action. OnExecute rebuilds the dialog result into that same
 * shape before handing it to the base.
 */
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    class MacroRunnerDlgActor : HslDlgActor
    {
        protected override bool OnInit(HslCommand command)
        {
            // Base init runs first so that Dlg exists; if Dlg is not a MacroRunnerDlg, init fails
            // even when the base succeeded.
            bool retVal = base.OnInit(command);

            MacroRunnerDlg dlg = Dlg as MacroRunnerDlg;

            if (dlg == null)
                return false;

            dlg.GetScriptType += GetScriptType;
            dlg.MacroExists += MacroExists;
            dlg.GetVBAList += GetVBAList;
            dlg.DeleteMacro += DeleteMacro;
            dlg.SendScriptEditorDeleteMacro += SendScriptEditorDeleteMacro;

            dlg.RunMacroEdit += RunMacroEdit;

            return retVal;
        }

        /// <summary>
        /// Stops a second Dispose call from unhooking or disposing again.
        /// </summary>
        bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            // Handlers are removed only on explicit disposal, not when disposing is false.
            if (disposing == true)
            {
                UnregisterEvent();
            }

            // Note disposing has been done.
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Must see the same Dlg that OnInit hooked, or the handlers stay attached.
        /// </summary>
        protected void UnregisterEvent()
        {
            MacroRunnerDlg dlg = Dlg as MacroRunnerDlg;

            if (dlg == null)
                return;

            dlg.GetScriptType -= GetScriptType;
            dlg.MacroExists -= MacroExists;
            dlg.GetVBAList -= GetVBAList;
            dlg.DeleteMacro -= DeleteMacro;
            dlg.SendScriptEditorDeleteMacro -= SendScriptEditorDeleteMacro;

            dlg.RunMacroEdit -= RunMacroEdit;
        }

        private bool RunMacroEdit(string macroName)
        {
            // Empty or whitespace-only names are rejected before any frame lookup.
            if (string.IsNullOrEmpty(macroName) || string.IsNullOrWhiteSpace(macroName))
                return false;

            var frame = HslApp.Instance.Current;

            if (frame == null)
                return false;

            // Both edit and delete need a current frame that has a marker.
            if (frame.GetMarker() == null)
                return false;

            TalretecParameterSet set = new TalretecParameterSet(716);
            set.SetString(16385, macroName);

            return frame.ExecuteSetAction(Hsl.Define.HslAID.HSLAID_MACRO_EDIT, set);
        }

        private bool SendScriptEditorDeleteMacro()
        {
            return true;
        }

        private bool DeleteMacro(string name)
        {
            var frame = HslApp.Instance.Current;

            if (frame == null)
                return false;

            if (frame.GetMarker() == null)
                return false;

            TalretecParameterSet set = new TalretecParameterSet(716);
            set.SetString(16385, name);

            return frame.ExecuteSetAction(Hsl.Define.HslAID.HSLAID_MACRO_DELETE, set);
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing it; if the default set cannot be
        /// read, false is returned and nothing is added.
        /// </summary>
        private bool GetVBAList(List<string> names)
        {
            TalretecParameterSet set = new TalretecParameterSet(716);

            if (GetDefault(ref set) == false)
                return false;

            TalretecParameterArray array = set.GetItemArray(16384);
            int count = array.GetCount();

            // Zero names counts as failure, so MacroExists reports false for every name.
            if (count < 1)
                return false;

            for (int i = 0; i < count; ++i)
            {
                string name = array.GetString(i);
                names.Add(name);
            }

            return true;
        }

        /// <summary>
        /// Fetches a fresh list on each call and compares exactly, case-sensitively, so "Module1"
        /// does not match "module1".
        /// </summary>
        private bool MacroExists(string name)
        {
            List<string> names = new List<string>();
            if (GetVBAList(names) == false)
                return false;

            for (int i = 0; i < names.Count; ++i)
            {
                if (name == names[i])
                    return true;
            }

            return false;
        }

        public int GetScriptType()
        {
            return 1;
        }

        protected override bool OnExecute(TalretecParameterSet set)
        {
            // Only item 0 of the incoming set is used; the base executes the rebuilt set 716
            // instead of the original.
            string macroName = set.GetString(0);

            TalretecParameterSet macroSet = new TalretecParameterSet(716);
            macroSet.SetString(16385, macroName);

            return base.OnExecute(macroSet);
        }
    }
}
