using System;
using System.Windows;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.View
{
    /// <summary>
    /// The zoom dialog command (ZoomDlg, and StatusBarZoomDlg through its status-bar subclass):
    /// HslDlgActor opens the dialog the command names (ZoomDlg_Hword, shared with the word
    /// processor) on the action's zoom set and runs the action with the chosen zoom. The actor is
    /// the dialog's site, which works out the fit entries' percentages from the active view.
    /// </summary>
    class ZoomDlgActor : HslDlgActor, ZoomDlg_Hword.IZoomDlgSite
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ZoomDlg_Hword dlg = this.Dlg as ZoomDlg_Hword;
            if (dlg != null)
                dlg.DlgSite = this;
            return new ZoomDlgParameterSetConverter(0, SetId);
        }

        /// <summary>
        /// The percentage at which a slide fits the active view: whole (7), or its width (page
        /// width 6 and text width 8, a slide having no text margins of its own).
        /// </summary>
        public int ComputeZoomFit(int zoomType)
        {
            return GetZoomFit(1, 1, zoomType != 7);
        }

        /// <summary>The percentage at which row by col slides fit the active view side by side.</summary>
        public int ComputeZoomMultiPage(int row, int col)
        {
            return GetZoomFit(Math.Max(1, row), Math.Max(1, col), false);
        }

        /// <summary>
        /// The percentage at which rows by cols slides fit the active view's pane (its size in
        /// pixels, as HslScrollView hands it to its view), by the pane's width only when isWidth;
        /// 100 without a view.
        /// </summary>
        private static int GetZoomFit(int rows, int cols, bool isWidth)
        {
            HslFrame frame = HslApp.Instance.Current;
            Hsl.Layout.HslScrollView view = frame != null && frame.LayoutManager != null ? frame.LayoutManager.GetView(frame.FrameProxy.GetActiveViewStyle()) as Hsl.Layout.HslScrollView : null;
            if (view == null || view.ViewHost == null)
                return 100;
            Size size = new Size(Talretec.Controls.CoordinateUtil.DipToPixel(view.EditorViewPane.ActualWidth, true) / cols,
                isWidth ? double.PositiveInfinity : Talretec.Controls.CoordinateUtil.DipToPixel(view.EditorViewPane.ActualHeight, false) / rows);
            return (int)(view.ViewHost.GetZoomFit(size) * 100);
        }

        /// <summary>
        /// The zoom set 12318 (as PresenterView's zoom button fills it): 28674 the percentage, the
        /// dialog's item 1. OK hands the percentage back in 28674; the set's other items stay, as
        /// HslDlgActor merges a set of the same id into the engine's.
        /// </summary>
        private class ZoomDlgParameterSetConverter : IParameterSetConverter
        {
            private const int Zoom = 28674;
            private readonly int dlgSetId;
            private readonly int engineSetId;

            public ZoomDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                if (engineSet.ItemExist(Zoom))
                {
                    dlgSet.SetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent, 10, engineSet.GetUInt(Zoom));
                }
                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                if (dlgSet.ItemExist((long)ZoomDlg_Hword.ItemId.IDC_Percent))
                {
                    engineSet.SetUInt(Zoom, 8, (int)Math.Round(dlgSet.GetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent)));
                }
                return engineSet;
            }
        }
    }

    /// <summary>
    /// Update levels the actors pass to a view's Update: All (-1) refreshes every part.
    /// </summary>
    public enum UpdateLevel
    {
        All = -1,
    }
}
