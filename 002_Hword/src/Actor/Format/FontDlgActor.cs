/*
 * Drives the font dialog. A fixed table converts between dialog items and engine character items.
 * OnUpdateDlgSet derives display items from values already in the dialog set. At init the dialog
 * gets two callbacks: one supplies the active frame's font names and one turns the dialog set back
 * into an engine set. The engine-side hook is empty here, so that conversion depends on the table
 * alone. FontDetailsDlgActor derives from this class and changes only the dialog-set step.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中字体对话框对应的Actor
    /// </summary>
    internal class FontDlgActor : HwordDlgActor
    {

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Each Add entry pairs a dialog item id and type code with an engine item id and the
            // same type code. For example, dialog item 1 pairs with engine item 516 under type 10,
            // the pairing FontSizeComboActor uses when it writes a float size.
            ParameterSetConverter conv = new ParameterSetConverter(0, SetId);
            conv.Add(0, 1, 513, 1, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(1, 10, 516, 10, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(2, 1, 514, 1, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(3, 1, 515, 1, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(4, 10, 541, 10, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(7, 3, 518, 3, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(8, 3, 519, 3, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(9, 3, 517, 3, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(10, 2, 538, 2, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(11, 5, 537, 5, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(12, 4, 524, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(13, 4, 525, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(15, 4, 526, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(16, 4, 527, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(27, 4, 528, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(20, 4, 529, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(21, 4, 530, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(17, 4, 534, 4, false, ParameterSetConverter.ConvertDir.Default);
            // Engine item 523 is where the text colour actors nest their colour set, and engine
            // item 521 is where the underline colour list nests its own.
            conv.Add(23, 32768, 523, 32768, false, ParameterSetConverter.ConvertDir.Default);
            // Dialog item 24 pairs with engine item 520, the item the underline actors fill with
            // an UnderLineType value. OnUpdateDlgSet reads item 24 to set item 14, which has no
            // entry in this table.
            conv.Add(24, 4, 520, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(25, 4, 522, 4, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(26, 32768, 521, 32768, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(28, 5, 543, 5, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(29, 5, 544, 5, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(30, 5, 545, 5, false, ParameterSetConverter.ConvertDir.Default);
            conv.Add(33, 1, 548, 1, false, ParameterSetConverter.ConvertDir.Default);

            return conv;
        }
        protected override bool OnInit(HwordCommand command)
        {
            // The base initialisation runs before Dlg is cast and hooked. The cast throws if the
            // dialog is not a FontDlg.
            bool res = base.OnInit(command);
            FontDlg fontDlg = ((FontDlg)Dlg);
            fontDlg.FontNameList += GetFontNameList;
            fontDlg.ToEngineSet += ToEngineSet;
            return res;
        }
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            // SearchInWay is reset to 0 on every update. FontDetailsDlgActor calls this method
            // first and then writes 1 over it.
            dlgSet.SetInt((int)FormatDlg.Id.SearchInWay, 4, 0);
            //当前选中的字体类型(2个按钮文泉驿个，常规、加粗、倾斜等按钮)
            int id = (int)FormatDlg.Id.EnglishComboSelectType;
            if (dlgSet.ItemExist(id))
            {
                // CsEnglish enables only the English flag, CsOther enables only the other flag,
                // and any other value disables both. When the combo item is absent, neither flag
                // is written.
                int engFont = dlgSet.GetInt(id);
                //excel和ppt目前只有中英文字体的情况
                if (engFont == (int)FormatDlg.EngFontStyleType.CsEnglish)
                {
                    dlgSet.SetInt((int)FormatDlg.Id.IncludeEnglishFont, 4, (int)FormatDlg.CsAbleStyle.Able);
                    dlgSet.SetInt((int)FormatDlg.Id.IncludeOtherFont, 4, (int)FormatDlg.CsAbleStyle.Unable);
                }
                else if (engFont == (int)FormatDlg.EngFontStyleType.CsOther)
                {
                    dlgSet.SetInt((int)FormatDlg.Id.IncludeEnglishFont, 4, (int)FormatDlg.CsAbleStyle.Unable);
                    dlgSet.SetInt((int)FormatDlg.Id.IncludeOtherFont, 4, (int)FormatDlg.CsAbleStyle.Able);
                }
                else
                {
                    dlgSet.SetInt((int)FormatDlg.Id.IncludeEnglishFont, 4, (int)FormatDlg.CsAbleStyle.Unable);
                    dlgSet.SetInt((int)FormatDlg.Id.IncludeOtherFont, 4, (int)FormatDlg.CsAbleStyle.Unable);
                }
            }

            //设置预览窗口是否显示的状态：继上一次的设置（doc)
            int idItalic = (int)FormatDlg.Id.EuroItalic;
            int idBold = (int)FormatDlg.Id.EuroIsBold;
            // Missing italic or bold items count as 0.
            int isItalic = 0;
            int isBold = 0;
            if (dlgSet.ItemExist(idItalic))
            {
                isItalic = dlgSet.GetInt(idItalic);
            }
            if (dlgSet.ItemExist(idBold))
            {
                isBold = dlgSet.GetInt(idBold);
            }

            // Italic 1 with bold 0 gives CsFontStyleIItalic. The final branch covers italic 0 with
            // bold 1 and also any other pair, so italic 2 with bold 0 is shown as bold.
            if (isItalic == 0 && isBold == 0)
            {
                dlgSet.SetInt((int)FormatDlg.Id.EnglishPreShowType, 5, (int)FormatDlg.csFontStyleType.CsFontStyleNormal);
            }
            else if (isItalic == 1 && isBold == 1)
            {
                dlgSet.SetInt((int)FormatDlg.Id.EnglishPreShowType, 5, (int)FormatDlg.csFontStyleType.CsFontStyleBoldItalic);
            }
            else if (isItalic == 1 && isBold == 0)
            {
                dlgSet.SetInt((int)FormatDlg.Id.EnglishPreShowType, 5, (int)FormatDlg.csFontStyleType.CsFontStyleIItalic);
            }
            else
            {
                dlgSet.SetInt((int)FormatDlg.Id.EnglishPreShowType, 5, (int)FormatDlg.csFontStyleType.CsFontStyleBold);
            }

            // A zero or negative item 24 clears item 14. Without item 24, item 14 is left as it
            // is.
            if (dlgSet.ItemExist(24))
            {
                int idUl = dlgSet.GetInt(24);
                if (idUl > 0)
                {
                    dlgSet.SetInt(14, 4, 1);
                }
                else
                {
                    dlgSet.SetInt(14, 4, 0);
                }
            }
        }
        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
        }

        private string[] GetFontNameList()
        {
            // Reads the font list of whichever frame is active when the dialog asks, not the frame
            // that was active at init.
            return HwordFrameManager.Instance.ActiveFrame.GetFontList();
        }

        private TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            // The engine hook is given the dialog set itself before conversion. Without a
            // converter the method returns null.
            OnUpdateEngineSet(dlgSet);
            if (null != ParameterSetConverter)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }
            return null;
        }

        public enum csFontStyleType
        {
            CSFONTSTYLE_NORMAL,
            CSFONTSTYLE_BOLD,
            CSFONTSTYLE_ITALIC,
            CSFONTSTYLE_BOLD_ITALIC,
        }
    }
}
