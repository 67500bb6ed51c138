using System;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.View
{
    /// <summary>
    /// The zoom dialog command (ZoomDlg, and StatusBarZoomDlg through its status-bar subclass):
    /// HslDlgActor opens the dialog the command names (ZoomDlg_Hword, shared with the word
    /// processor) on the action's zoom set and runs the action with the chosen zoom.
    /// </summary>
    class ZoomDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ZoomDlgParameterSetConverter(0, SetId);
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
