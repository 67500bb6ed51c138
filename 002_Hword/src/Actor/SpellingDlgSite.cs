/*
 * Serves the spelling dialog by forwarding its calls to an HwordSpellingHelper built from the
 * active frame's proxy. SetSite creates the helper and OnExit disposes and clears it, and the
 * query methods return -1, null or false while no helper is present. Skip and replace actions
 * raise the frame's IsSpellingAction flag around the helper call, and replacements are further
 * gated on the document's write permission. Direction, search order, reset and several
 * notification members are fixed values or empty here.
 */
using System.Collections.Generic;
using Talretec.Office.Dlg;
using HwordAppModule;

namespace Hword.Actor
{
    public class SpellingDlgSite : SpellingDlg.ISpellDlgSite
    {
        /// <summary>
        /// Null until SetSite finds an active frame, and null again after OnExit.
        /// </summary>
        private HwordSpellingHelper spellingSubjectHelper = null;


        public void SetSite()
        {
            // With no active frame, any previously created helper stays in place.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            spellingSubjectHelper = new HwordSpellingHelper(frame.FrameProxy);
        }

        public bool IsExistDirection()
        {
            return false;
        }

        public void OnSkip(bool isReStart)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            // IsSpellingAction is true exactly while the helper handles the skip and is set back
            // to false afterwards.
            frame.IsSpellingAction = true;
            spellingSubjectHelper.OnSkip(isReStart);
            frame.IsSpellingAction = false;
        }

        public void OnSkipAll()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            frame.IsSpellingAction = true;
            spellingSubjectHelper.OnSkipAll();
            frame.IsSpellingAction = false;
        }

        public void OnReplace(string replaceWord)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            bool readOnly = frame.Document.GetReadOnlyMode();
            // Bit 0x02 of the DRM authority is taken as the modify permission. For example,
            // authority 0x03 passes, while 0x01 blocks the replacement, as does read-only mode.
            bool modifyFlag = (frame.Document.GetDRMAuthority() & 0x02) == 0x02;

            if (readOnly || !modifyFlag)
                return;

            frame.IsSpellingAction = true;
            spellingSubjectHelper.OnReplace(replaceWord);
            frame.IsSpellingAction = false;
        }

        public void OnReplaceAll(string replaceWord)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            // Same read-only and DRM bit 0x02 gate as OnReplace, so nothing is replaced when
            // either check fails.
            bool readOnly = frame.Document.GetReadOnlyMode();
            bool modifyFlag = (frame.Document.GetDRMAuthority() & 0x02) == 0x02;

            if (readOnly || !modifyFlag)
                return;

            frame.IsSpellingAction = true;
            spellingSubjectHelper.OnReplaceAll(replaceWord);
            frame.IsSpellingAction = false;
        }

        public int GetCurState()
        {
            if (spellingSubjectHelper == null)
                return -1;

            return spellingSubjectHelper.GetCurState();
        }

        public void OnStartFromCeiling()
        {
        }

        public void OnCheckOtherArea()
        {
        }

        public bool OnInsertDic()
        {
            if (spellingSubjectHelper == null)
                return false;

            return spellingSubjectHelper.OnInsertDic();
        }

        public string GetErrorAttr()
        {
            if (spellingSubjectHelper == null)
                return null;

            return spellingSubjectHelper.GetErrorAttr();
        }

        public string GetErrorWord()
        {
            if (spellingSubjectHelper == null)
                return null;

            return spellingSubjectHelper.GetErrorWord();
        }

        public int GetErrorDepthType()
        {
            if (spellingSubjectHelper == null)
                return -1;

            return spellingSubjectHelper.GetErrorDepthType();
        }

        public void SetSearchOrder(int order)
        {
        }

        public int GetSearchOrder()
        {
            if (spellingSubjectHelper == null)
                return -1;

            // Always front-to-back once a helper exists, since SetSearchOrder stores nothing.
            return (int)SpellSearchOrder.FrontToBack;
        }

        public bool IsSuggestionExist()
        {
            if (spellingSubjectHelper == null)
                return false;

            // Reduces the helper's suggestion count to a bool: any count above zero gives true.
            if (spellingSubjectHelper.GetSuggestionCount() > 0)
                return true;

            return false;
        }

        public IList<string> GetSuggestionWordList()
        {
            if (spellingSubjectHelper == null)
                return null;

            return spellingSubjectHelper.GetSuggestionWordList();
        }

        public void OnExit()
        {
            if (spellingSubjectHelper == null)
                return;

            // The helper gets OnExit before being disposed. The field is then nulled, so later
            // calls take the no-helper paths until SetSite runs again.
            spellingSubjectHelper.OnExit();

            spellingSubjectHelper.Dispose();
            spellingSubjectHelper = null;
        }

        public bool IsErrorHelp()
        {
            if (spellingSubjectHelper == null)
                return false;

            return spellingSubjectHelper.IsErrorHelp();
        }

        public int GetHelpInfo()
        {
            if (spellingSubjectHelper == null)
                return -1;

            return spellingSubjectHelper.GetHelpInfo();
        }


        public void OnDeactivated()
        { 
        }

        public void Reset()
        { 
        }


    }
}
