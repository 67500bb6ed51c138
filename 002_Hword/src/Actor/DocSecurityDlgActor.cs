/*
 * Gives the security dialog its own converter. In each direction it creates a fresh set under the
 * target side's id and copies the single flag only when the source set holds it, so a missing flag
 * is left missing rather than written as 0.
 */
using Talretec.Frame;

using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    /// <summary>
    /// Security dialog; only the TALRETEC flag is carried, under ids that differ between the two sides.
    /// </summary>
    class DocSecurityDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new DocSecurityDlgParameterSetConvert((int)HwordDlgSetId.HIDP_HWP_CLASS_SECURITY, SetId);
        }

        /// <summary>
        /// Hand-written converter used instead of ParameterSetConverter, because the flag uses a
        /// different item id on each side: HIDP_PDF_IS_TALRETEC for the engine and
        /// HIDP_PDF_IS_TALRETEC_B for the dialog.
        /// </summary>
        private class DocSecurityDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Class ids for the new sets, set once in the constructor: the dialog one for ToDlgSet
            /// and the engine one for ToEngineSet.
            /// </summary>
            private int dlgSetId, engineSetId;

            public DocSecurityDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                if (dlgSet != null)
                {
                    // The value is read under the engine id and written under the dialog id, with
                    // type I.
                    if (engineSet.ItemExist((int)HIDP_PDF.HIDP_PDF_IS_TALRETEC))
                    {
                        dlgSet.SetInt((int)HIDP_PDF.HIDP_PDF_IS_TALRETEC_B, (int)TalretecParameterInfo.I, engineSet.GetInt((int)HIDP_PDF.HIDP_PDF_IS_TALRETEC));
                    }
                }

                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                if (engineSet != null)
                {
                    // This is the reverse of ToDlgSet: the dialog's _B item is copied back under
                    // the engine id.
                    if (dlgSet.ItemExist((int)HIDP_PDF.HIDP_PDF_IS_TALRETEC_B))
                    {
                        engineSet.SetInt((int)HIDP_PDF.HIDP_PDF_IS_TALRETEC, (int)TalretecParameterInfo.I, dlgSet.GetInt((int)HIDP_PDF.HIDP_PDF_IS_TALRETEC_B));
                    }
                }

                return engineSet;
            }
        }
    }
}
