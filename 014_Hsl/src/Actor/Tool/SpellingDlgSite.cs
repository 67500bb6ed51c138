/*
 * Adapts the spelling dialog's site interface to an HslSpellingHelper bound to the current frame's
 * proxy. SetSite must run first to create the helper, and until then most queries return -1, false
 * or null. Skip, skip all, replace and replace all each raise the frame's IsSpellingAction flag
 * only around the helper call. OnExit ends the check, then disposes and drops the helper, after
 * which SetSite can create a new one.
 */
using System;
using System.Collections.Generic;
using Hsl.Define;
using TalretecParameterSetModule;
using static Talretec.Office.Dlg.SpellingDlg;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 맞춤법 검사 대화상자 Site
    /// </summary>
    public class SpellingDlgSite : ISpellDlgSite, IDisposable
    {
        /// <summary>
        /// With no current frame, the helper field is left as it was, so a first call without a
        /// frame leaves it null.
        /// </summary>
        public void SetSite()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            _spellingHelper = new HslAppModule.HslSpellingHelper(frame.FrameProxy);
        }

        HslAppModule.HslSpellingHelper _spellingHelper;

        public bool IsExistDirection()
        {
            return true;
        }

        public void OnSkip(bool isReStart)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            // The frame sees IsSpellingAction as true only while the helper performs the skip.
            frame.IsSpellingAction = true;
            _spellingHelper.OnSkip(isReStart);
            frame.IsSpellingAction = false;
        }

        public void OnSkipAll()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            frame.IsSpellingAction = true;
            _spellingHelper.OnSkipAll();
            frame.IsSpellingAction = false;
        }

        public void OnReplace(string replaceWord)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            frame.IsSpellingAction = true;
            _spellingHelper.OnReplace(replaceWord);
            frame.IsSpellingAction = false;
        }

        public void OnReplaceAll(string replaceWord)
        {
			var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            frame.IsSpellingAction = true;
            _spellingHelper.OnReplaceAll(replaceWord);
            frame.IsSpellingAction = false;
        }

		/// <summary>
		/// Returns -1 while no helper exists; otherwise the helper's state is passed through.
		/// </summary>
		public int GetCurState()
        {
            if (_spellingHelper == null)
                return -1;
			
			return _spellingHelper.GetCurState();
        }

        public void OnStartFromCeiling()
        {
            _spellingHelper.OnStartFromCeiling();
        }

        public void OnCheckOtherArea()
        {
        }

        public bool OnInsertDic()
        {
            if (_spellingHelper == null)
                return false;

            return _spellingHelper.OnInsertDic();
        }

        public string GetErrorAttr()
        {
            if (_spellingHelper == null)
                return null;

            return _spellingHelper.GetErrorAttr();
        }

        public string GetErrorWord()
        {
            if (_spellingHelper == null)
                return null;

            return _spellingHelper.GetErrorWord();
        }

        public int GetErrorDepthType()
        {
            if (_spellingHelper == null)
                return -1;

            return _spellingHelper.GetErrorDepthType();
        }

        public bool IsErrorHelp()
        {
            if (_spellingHelper == null)
                return false;

            return _spellingHelper.IsErrorHelp();
        }

        public void SetSearchOrder(int order)
        {
            if (_spellingHelper != null)
                _spellingHelper.SetSearchOrder(order);
        }

        public int GetSearchOrder()
        {
            if (_spellingHelper == null)
                return -1;

            return _spellingHelper.GetSearchOrder();
        }

        public bool IsSuggestionExist()
        {
            if (_spellingHelper == null)
                return false;

            // Only a positive suggestion count yields true, so zero or a negative count gives
            // false.
            if (_spellingHelper.GetSuggestionCount() > 0)
                return true;

            return false;
        }

        public IList<string> GetSuggestionWordList()
        {
            if (_spellingHelper == null)
                return null;

            return _spellingHelper.GetSuggestionWordList();
        }

        /// <summary>
        /// After disposing, the field is cleared, so later calls see no helper and Dispose(bool)
        /// has nothing left to release.
        /// </summary>
        public void OnExit()
        {
            if (_spellingHelper == null)
                return;

            _spellingHelper.OnExit();
            _spellingHelper.Dispose();
            _spellingHelper = null;
        }

        public int GetHelpInfo()
        {
            if (_spellingHelper == null)
                return -1;

			return _spellingHelper.GetHelpInfo();
        }

        public void OnDeactivated()
        {
        }

        #region IDisposable

        /// <summary>
        /// Set once Dispose(bool) has run, so repeated Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // The helper is released only when called through Dispose; the field itself is not
            // cleared here.
            if (disposing)
            {
                if (_spellingHelper != null)
                    _spellingHelper.Dispose();
            }

            disposed = true;
        }

        #endregion
    }
}
