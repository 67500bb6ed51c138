/*
 * Dialog actor for creating a table of contents. The converter pairs five integer fields between
 * the dialog's SetTOC ids and the engine's TOC ids, OnUpdateDlgSet fills the dialog defaults, and
 * OnUpdateEngineSet finalizes the engine set. The tab leader choice is kept in the engine-site
 * property CP_TOC_TAB_POS, so the dialog reopens with the last choice.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hword.Actor
{
    class MakeTOCDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter((int)ParameterSetId.HPID_COMMON_START,
                SetId);
            // Each Add pairs a SetTOC dialog id with the same-named engine id, both typed as int,
            // all in the TO_DIC direction.
            converter.Add((int)SetTOC.HPID_TOC_t1, (int)ParameterSetId.HPID_DATA_TYPE_INT, (int)ParameterSetId.HPID_TOC_t1, (int)ParameterSetId.HPID_DATA_TYPE_INT, false, 
                ParameterSetConverter.ConvertDir.TO_DIC);
            converter.Add((int)SetTOC.HPID_TOC_t2, (int)ParameterSetId.HPID_DATA_TYPE_INT, (int)ParameterSetId.HPID_TOC_t2, (int)ParameterSetId.HPID_DATA_TYPE_INT, false, 
                ParameterSetConverter.ConvertDir.TO_DIC);
            converter.Add((int)SetTOC.HPID_TOC_PageNum, (int)ParameterSetId.HPID_DATA_TYPE_INT, (int)ParameterSetId.HPID_TOC_PageNum, (int)ParameterSetId.HPID_DATA_TYPE_INT, false, 
                ParameterSetConverter.ConvertDir.TO_DIC);
            converter.Add((int)SetTOC.HPID_TOC_iTabLeader, (int)ParameterSetId.HPID_DATA_TYPE_INT, (int)ParameterSetId.HPID_TOC_iTabLeader, (int)ParameterSetId.HPID_DATA_TYPE_INT, false, 
                ParameterSetConverter.ConvertDir.TO_DIC);
            converter.Add((int)SetTOC.HPID_TOC_iHyperlink, (int)ParameterSetId.HPID_DATA_TYPE_INT, (int)ParameterSetId.HPID_TOC_iHyperlink, (int)ParameterSetId.HPID_DATA_TYPE_INT, false,
                ParameterSetConverter.ConvertDir.TO_DIC);


            return converter;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // Both level fields, page numbers and hyperlinks reset to 1 every time the dialog
            // opens; only the tab leader is remembered.
            dlgSet.SetInt((int)SetTOC.HPID_TOC_t1, (int)ParameterSetId.HPID_DATA_TYPE_INT, 1);
            dlgSet.SetInt((int)SetTOC.HPID_TOC_t2, (int)ParameterSetId.HPID_DATA_TYPE_INT, 1);
            dlgSet.SetInt((int)SetTOC.HPID_TOC_PageNum, (int)ParameterSetId.HPID_DATA_TYPE_INT, 1);
            dlgSet.SetInt((int)SetTOC.HPID_TOC_iHyperlink, (int)ParameterSetId.HPID_DATA_TYPE_INT, 1);

            // 3 is what remains if GetProperty leaves the ref value unchanged.
            int tabPos = 3;
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)CltProperty.CP_TOC_TAB_POS, ref tabPos);

            dlgSet.SetInt((int)SetTOC.HPID_TOC_iTabLeader, (int)ParameterSetId.HPID_DATA_TYPE_INT, tabPos);
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // Marks the engine set as an insert-TOC-item request.
            engineSet.SetInt((int)ParameterSetId.HPID_COMMON_CONTENTS, (int)ParameterSetId.HPID_DATA_TYPE_INT, (int)Need.HWORD_NEED_INSERT_TOCITEM);

            int tabPos = engineSet.GetInt((int)ParameterSetId.HPID_TOC_iTabLeader);
            // The property stores the dialog-side value before the decrement. For example, choice
            // 3 is saved as 3 and the engine receives 2, so the next OnUpdateDlgSet shows 3 again.
            HwordApp.Instance.EngineSiteProxy.SetProperty((uint)CltProperty.CP_TOC_TAB_POS, tabPos);

            engineSet.SetInt((int)ParameterSetId.HPID_TOC_iTabLeader, (int)ParameterSetId.HPID_DATA_TYPE_INT, tabPos - 1);
        }
    }
}
