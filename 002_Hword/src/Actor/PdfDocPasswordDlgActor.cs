/*
 * Carries the PDF password and permission settings between the dialog and the engine. Both sides
 * use the same HIDP_PDF item ids and type codes, and the set needs no preparation beyond what the
 * base actor does.
 */
using Talretec.Frame;

using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    class PdfDocPasswordDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Only the class ids differ: the dialog set is created as HIDP_PDF_CLASS_SET_PASSWORD
            // and the engine set uses the actor's SetId.
            ParameterSetConverter converter =
                new ParameterSetConverter((int)HIDP_PDF.HIDP_PDF_CLASS_SET_PASSWORD, SetId);

            converter.Add((int)HIDP_PDF.HIDP_PDF_SET_PASSWORD_OPEN, (int)TalretecParameterInfo.I, (int)HIDP_PDF.HIDP_PDF_SET_PASSWORD_OPEN, (int)TalretecParameterInfo.I);
            converter.Add((int)HIDP_PDF.HIDP_PDF_SECURITY_NOTE_PRINTABLE, (int)TalretecParameterInfo.I, (int)HIDP_PDF.HIDP_PDF_SECURITY_NOTE_PRINTABLE, (int)TalretecParameterInfo.I);
            converter.Add((int)HIDP_PDF.HIDP_PDF_SECURITY_USER_PW, (int)TalretecParameterInfo.TW, (int)HIDP_PDF.HIDP_PDF_SECURITY_USER_PW, (int)TalretecParameterInfo.TW);
            converter.Add((int)HIDP_PDF.HIDP_PDF_SECURITY_OWNER_PW, (int)TalretecParameterInfo.TW, (int)HIDP_PDF.HIDP_PDF_SECURITY_OWNER_PW, (int)TalretecParameterInfo.TW);
            converter.Add((int)HIDP_PDF.HIDP_PDF_SECURITY_DONT_COPY, (int)TalretecParameterInfo.I, (int)HIDP_PDF.HIDP_PDF_SECURITY_DONT_COPY, (int)TalretecParameterInfo.I);
            converter.Add((int)HIDP_PDF.HIDP_PDF_SECURITY_NOTE_EDITABLE, (int)TalretecParameterInfo.I, (int)HIDP_PDF.HIDP_PDF_SECURITY_NOTE_EDITABLE, (int)TalretecParameterInfo.I);

            return converter;
        }

        /// <summary>
        /// 更新参数集合。
        /// </summary>
        /// <param name="dlgSet">参数集合。</param>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // Nothing is added beyond the base update, so the dialog sees exactly the converted
            // engine values.
            base.OnUpdateDlgSet(dlgSet);
        }
    }
}
