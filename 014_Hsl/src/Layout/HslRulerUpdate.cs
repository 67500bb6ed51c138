/*
 * Routes ruler commands, each keyed by an int style, to the IHslRuler registered under that key in
 * a dictionary. InitRulers must supply the dictionary first; until then, and after Dispose clears
 * it, every method returns without doing anything. Each call looks up the ruler with the
 * dictionary indexer, so a style with no registered ruler throws KeyNotFoundException. Apart from
 * the style key, arguments are forwarded unchanged to the chosen ruler.
 */
using System;
using System.Collections.Generic;
using HslAppModule;
using Hsl.Ruler;
using IHslRuler = Hsl.Ruler.IHslRuler;

namespace Hsl.Layout
{
    public class HslRulerUpdate : IHslRulerUpdateCli, IDisposable
    {
        /// <summary>
        /// Holds the caller's own dictionary reference, so rulers the caller adds or removes later
        /// are seen by every lookup.
        /// </summary>
        private Dictionary<int, IHslRuler> m_Rulers;

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        ///  disposed
        /// </summary>
        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only the reference is dropped; the rulers are not disposed here, and later calls
                // become no-ops.
                this.m_Rulers = null;
            }

            disposed = true;
        }

        #endregion

        public HslRulerUpdate()
        {

        }

        public void InitRulers(Dictionary<int, IHslRuler> rulers)
        {
            // Can be called again to swap the whole set of rulers; a null argument turns every
            // method back into a no-op.
            this.m_Rulers = rulers;
        }

        public void UpdateRuler(int style, int zoom, int start, int end, int zeroPoint, int dimen, double pageSize, int valueposi)
        {
            if (m_Rulers == null)
                return;

            // The style picks which ruler receives the update. For example, with rulers keyed 0
            // and 1, style 1 updates only the second.
            m_Rulers[style].UpdateRuler(zoom, start, end, zeroPoint, dimen, pageSize, valueposi);
        }

        public void UpdateRulerCursor(int style, int pos, bool isShow)
        {
            if (m_Rulers == null)
                return;

            m_Rulers[style].UpdateRulerCursor(pos, isShow);
        }

        public void UpdateRulerPos(int style, int pos)
        {
            if (m_Rulers == null)
                return;

            m_Rulers[style].UpdateRulerPos(pos);
        }

        public void UpdateRulerPos(int style, int pos, int pageStart)
        {
            if (m_Rulers == null)
                return;

            // This overload also passes pageStart on to the ruler.
            m_Rulers[style].UpdateRulerPos(pos, pageStart);
        }

        public void InvalidateRect(int style, int left, int top, int right, int bottom)
        {
            if (m_Rulers == null)
                return;
        }

        public void UpdateWindow(int style)
        {
            if (m_Rulers == null)
                return;
        }

        public void StartTabSpaceEdit(int style, int left, int top, int right, int bottom, int nTabCount, int nIndentCount, float nNormalTabSize)
        {
            if (m_Rulers == null)
                return;

            // Unlike the other forwarders, this one also hands the style key itself to the ruler.
            m_Rulers[style].StartTabSpaceEdit(style, left, top, right, bottom, nTabCount, nIndentCount, nNormalTabSize);
        }

        public void EndTabSpaceEdit(int style)
        {
            if (m_Rulers == null)
                return;

            m_Rulers[style].EndTabSpaceEdit();
        }

        public void SetIndentSpaceStep(int style, int nUsedDepth)
        {
            if (m_Rulers == null)
                return;

            m_Rulers[style].SetIndentSpaceStep(nUsedDepth);
        }

        public void SetDefaultTabSize(int style, float size)
        {
            if (m_Rulers == null)
                return;

        }

        public void UpdateUserTabStop(int style, int nTabCount)
        {
            if (m_Rulers == null)
                return;

            // nTabCount is passed through unchecked, so any range check is left to the ruler.
            m_Rulers[style].UpdateUserTabStop(nTabCount);
        }

        public void UpdateTabEditSpace(int style, int left, int top, int right, int bottom)
        {
            if (m_Rulers == null)
                return;

            m_Rulers[style].UpdateTabEditSpace(left, top, right, bottom);
        }

        public void CancelEditing(int style)
        {
            if (m_Rulers == null)
                return;

            // Only the ruler registered for this style is told to cancel; the others keep their
            // editing state.
            m_Rulers[style].CancelEditing();
        }

        public void UpdateRevertState(int style, bool isRevert)
        {
            if (m_Rulers == null)
                return;

            m_Rulers[style].UpdateRevertState(isRevert);
        }
    }
}
