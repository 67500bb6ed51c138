/*
 * Gives the HTML page title dialog a converter that moves the title between the engine parameter
 * set and the dialog set in both directions. The converter gets 0 as its dialog set ID and the
 * actor's SetId as its engine set ID. Each direction creates a fresh set and copies the title only
 * when the source holds one.
 */
using System.Text;
using Talretec.Office.Dlg;
using Talretec.Foundation.UI;
using Hsl.Define;
using Talretec.Controls;
using Hsl.Dlg;

using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class SaveHtmlTitleDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // 0 becomes the ID stamped on each dialog set, and SetId the ID that ToEngineSet
            // stamps on its result.
            return new SaveHtmlTitleDlgParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// HTML 문서 제목 용 대화 상자에 대한 IParameterSetConverter 구현체
        /// </summary>
        private class SaveHtmlTitleDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            /// <summary>
            /// Factory 함수
            /// </summary>
            /// <param name="dlgSetId">대화 상자 셋 ID</param>
            /// <param name="engineSetId">엔진 셋 ID</param>
            public SaveHtmlTitleDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            // engineSet --> dlgSet
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                // A source without a title yields a dialog set with no title item rather than an
                // empty-string title.
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                if (engineSet.ItemExist((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle))
                {
                    dlgSet.SetString((int)Hsl.Define.HDSet.eHDSetId.eHwpParamHtmlPageTitle, engineSet.GetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle));
                }

                return dlgSet;
            }

            // dlgSet --> engineSet
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // The returned set carries only the title item, if any; no other engine items are
                // copied over.
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                if (dlgSet.ItemExist((int)Hsl.Define.HDSet.eHDSetId.eHwpParamHtmlPageTitle))
                {
                    engineSet.SetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle, dlgSet.GetString((int)Hsl.Define.HDSet.eHDSetId.eHwpParamHtmlPageTitle));
                }

                return engineSet;
            }
        }

        
    }
}
