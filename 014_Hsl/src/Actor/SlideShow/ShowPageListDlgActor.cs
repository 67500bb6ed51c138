/*
 * Feeds the page-list dialog during a slide show. Its converter gives the dialog a copy of the
 * engine's page array plus the current page index. It then returns the dialog's chosen index as
 * the page to select.
 */
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Hsl;
using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
    class ShowPageListDlgActor : HslDlgActor
    {
        public ShowPageListDlgActor()
            : base()
        {
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ShowPageListDlgParameterSetConvert(0,SetId);
        }

        class ShowPageListDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;
            public ShowPageListDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// The page array is copied into a new array of the same count, so the dialog set gets
            /// its own array object. The engine set must hold IDC_SHOW_PAGE_SET, because its count
            /// is read without a null check.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);
                TalretecParameterSetModule.TalretecParameterArray pageSetArray = engineSet.GetItemArray((int)HslDef.SlideShowIds.IDC_SHOW_PAGE_SET);
                TalretecParameterSetModule.TalretecParameterArray dlgArray = new TalretecParameterSetModule.TalretecParameterArray(pageSetArray.GetCount());
                pageSetArray.Clone(dlgArray);
                dlgSet.SetItemArray(1, dlgArray);
                // Item 0 carries the current page index into the dialog and, in ToEngineSet, the
                // selected index back out. Item 1 holds the page array.
                dlgSet.SetUInt(0, 8, engineSet.GetUInt((int)HslDef.SlideShowIds.IDC_SHOW_CURR_PAGE_INDEX));
                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                // Only the selected page index is written; the new engine set holds nothing else.
                engineSet.SetUInt((int)HslDef.SlideShowIds.IDC_SELECT_SHOW_PAGE_INDEX, 8, dlgSet.GetUInt(0));
                return engineSet;
            }
        }
    }

}
