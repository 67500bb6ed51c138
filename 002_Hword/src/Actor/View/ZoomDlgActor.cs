/*
 * Drives the zoom dialog. It registers itself as the dialog's site so the dialog can ask for fit
 * and multi-page zoom percentages, and it converts between engine and dialog sets with a private
 * converter. After executing the action it requests a drawing cache from the marker. The engine
 * holds a zoom factor in item 513 and a zoom type in item 512; the dialog holds a percentage in
 * item 1 and a widget index in item 0.
 */
using System;
using System.Windows.Forms;

using Talretec.Controls;

using Talretec.Office.Dlg;
using Hword.Dlg;
using Talretec.Controls.Widgets;


using Talretec.Foundation.UI;




namespace Hword.Actor.View
{
    internal class ZoomDlgActor : HwordDlgActor, ZoomDlg_Hword.IZoomDlgSite
    {
        #region Callback<int, int, int>

        /// <summary>
        /// Returns a percentage: 7 fits the page, 6 the width and 8 the text, so a fit factor of
        /// 0.754 becomes 75. It returns 100 when there is no active frame or proxy, or when the
        /// type is not 6, 7 or 8.
        /// </summary>
        public int ComputeZoomFit(int zoomType)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            int result = 100;
            if (frame == null)
            {
                return result;
            }
            HwordAppModule.HwordFrameProxy frameProxy = ((HwordFrame)frame).FrameProxy;
            if (frameProxy == null)
            {
                return result;
            }


            switch (zoomType)
            {
                case 7:
                    result = (int)Math.Round(frameProxy.ComputeZoomFitPage() * 100);
                    break;
                case 6:
                    result = (int)Math.Round(frameProxy.ComputeZoomFitWidth() * 100);
                    break;
                case 8:
                    result = (int)Math.Round(frameProxy.ComputeZoomFitText() * 100);
                    break;
            }
            return result;
        }

        public int ComputeZoomMultiPage(int row, int col)
        {

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return 100;
            }
            HwordAppModule.HwordFrameProxy frameProxy = ((HwordFrame)frame).FrameProxy;
            if (frameProxy == null)
            {
                return 100;
            }
            // The factor is truncated rather than rounded, so 0.759 gives 75 where ComputeZoomFit
            // would give 76.
            return (int)(frameProxy.ComputeZoomMultiPage(row, col) * 100);
        }
        #endregion

        #region IParameterSetConverter
        /// <summary>
        /// Makes this actor the dialog's site before the converter is returned. This needs Dlg to
        /// already be a ZoomDlg_Hword.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ((ZoomDlg_Hword)this.Dlg).DlgSite = this;
            return new ZoomDlgParameterSetConverter(0, SetId);
        }
        #endregion

        #region Execute
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (Action == null)
            {
                return false;
            }
             HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            HwordAppModule.HwordMarkerProxy marker = ((HwordFrame)frame).Marker;
            if (marker == null)
            {
                return false;
            }
            // Execute runs only when the action, frame and marker are all present. The drawing
            // cache is requested whether or not Execute succeeds.
            bool res = Action.Execute(set);
            marker.RequestDrawingCache();

            return res;
        }
        #endregion

        #region ZoomDlgParameterSetConverter
        /// <summary>
        /// Converts between the two sets by hand rather than through a mapping table. The ids given
        /// to the constructor become the ids of the sets it creates.
        /// </summary>
        private class ZoomDlgParameterSetConverter : IParameterSetConverter
        {

            public ZoomDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);
                dlgSet.SetUInt(0, 4, GetZoomIndex(engineSet));
                // An engine factor of 1.25 becomes a dialog value of 125, rounded to a whole
                // percent.
                float zoom = Convert.ToSingle(Math.Round(engineSet.GetFloat(513) * 100));
                dlgSet.SetFloat(1, 10, zoom);
                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                engineSet.SetUInt(512, 4, GetZoomType(dlgSet));
                // The percentage is rounded before dividing, so 124.6 becomes 1.25.
                float zoom = Convert.ToSingle(Math.Round(dlgSet.GetFloat(1)) / 100);
                engineSet.SetFloat(513, 10, zoom);
                engineSet.SetUInt(514, 8, 4);
                // Item 514 receives the column count from dialog item 3, the same engine item the
                // page view actors fill with their column count.
                int col = dlgSet.GetUInt(3);
                engineSet.SetUInt(514, 8, col);
                return engineSet;
            }
            private int GetZoomIndex(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Engine types 1, 2, 3 and 4 map to widget indices 7, 6, 8 and 9; any other type
                // gives -1.
                int type = engineSet.GetUInt(512);
                int index = -1;
                switch (type)
                {
                    // widget index
                    case 2:
                        index = 6;
                        break;
                    case 1:
                        index = 7;
                        break;
                    case 4:
                        index = 9;
                        break;
                    case 3:
                        index = 8;
                        break;
                }
                return index;
            }

            private int GetZoomType(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                // Reverses GetZoomIndex: widget indices 6, 7, 8 and 9 give engine types 2, 1, 3
                // and 4, and any other index gives 0.
                int index = dlgSet.GetUInt(0);
                // engineType 
                switch (index)
                {
                    // widget index
                    case 6:
                        return 2;
                    case 7:
                        return 1;
                    case 9:
                        return 4;
                    case 8:
                        return 3;
                }
                return 0;

            }
            #region member
            private int dlgSetId = 0;
            private int engineSetId = 0;
            #endregion
        }
        #endregion

    }
}
