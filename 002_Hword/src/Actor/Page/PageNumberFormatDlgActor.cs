/*
 * Maps the page-number format dialog to engine items, rewrites several values in each direction,
 * and before executing checks that a requested chapter number can be inserted. The dialog hook
 * splits engine item 515 (dialog 2) into a raw copy in dialog item 1 and a value lowered by one,
 * inverts dialog 4 and turns -1 in dialog 6 into 0. The engine hook rebuilds 515, 516, 518 and 514
 * from two controls read off PageNumberFormatDlg.
 */
using HwordDefine;
using System.Text;
using Talretec.Office.Dlg;
using Hword.Dlg;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hword.Actor.Page
{
    class PageNumberFormatDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 8, 517,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 4, 515,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(3, 4, 516,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(4, 4, 518,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(6, 4, 514,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            return converter;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // Dialog item 1 has no converter entry and only receives this raw copy. For example 3
            // leaves 3 in item 1 and 2 in item 2, while 0 stays 0 in both.
            int id = 2;
            if (dlgSet.ItemExist(id))
            {
                int valueChapterStyle = dlgSet.GetInt(id);
                dlgSet.SetInt(1, 4, valueChapterStyle);
                dlgSet.SetInt(id, 4, valueChapterStyle == 0 ? 0 : valueChapterStyle - 1);
            }

            id = 4;
            if (dlgSet.ItemExist(id))
            {
                // Inverts the flag: any nonzero value becomes 0 and 0 becomes 1.
                dlgSet.SetInt(id, 4, dlgSet.GetInt(id) != 0 ? 0 : 1);
            }

            id = 6;
            if (dlgSet.ItemExist(id))
            {
                int value = dlgSet.GetInt(id);
                if (value == -1)
                {
                    dlgSet.SetInt(id, 4, 0);
                }
            }
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // With the box checked, adding one reverses the minus one from OnUpdateDlgSet, so
            // dialog value 2 becomes engine value 3; with it unchecked, 515 and 516 are both
            // cleared whatever the dialog held.
            bool chkProvideChapterNumber = ((PageNumberFormatDlg)Dlg).IsCheckedIncludeChapterNumber;
            if (chkProvideChapterNumber)
            {
                int includeChapterNumber = 515;
                engineSet.SetInt(includeChapterNumber, 4, engineSet.GetInt(includeChapterNumber) + 1);
            }
            else
            {
                //不使用章标题样式
                engineSet.SetInt(515, 4, 0);
                engineSet.SetInt(516, 4, 0);
            }

            // The radio button, not the converted value, decides 518 here; when it is off, 514 is
            // also forced to -1, the value OnUpdateDlgSet turns into 0 for the dialog.
            bool chkAutoChapterPageNumber = ((PageNumberFormatDlg)Dlg).IsSelectedStartNumberRadio;
            if (chkAutoChapterPageNumber)
            {
                engineSet.SetInt(518, 4, 0);
            }
            else
            {
                engineSet.SetInt(518, 4, 1);
                engineSet.SetInt(514, 4, -1);
            }
        }

        protected override bool OnExecute(TalretecParameterSet set)
        {
            // 检查是否含有章节号域
            if (set.ItemExist(515))
            {
                // A missing or zero 515 skips the check; any positive value must pass
                // IsInsertablePageChapterNumber, otherwise a warning is shown and false is
                // returned without calling base.OnExecute.
                int includeChapterNumber = set.GetInt(515);
                if (includeChapterNumber > 0)
                {
                    bool canInsert = Hword.HwordApp.Marker.IsInsertablePageChapterNumber(includeChapterNumber);
                    if (!canInsert)
                    {
                        string message = HwordApp.StringManager.GetString("IDS_Cannot_Find_PageChapterNumberItem", false);
                        ((Talretec.Controls.Framework)HwordApp.Framework).WarningMessage(message, HwordApp.StringManager.AppName);
                        return false;
                    }
                }
            }

            return base.OnExecute(set);
        }
    }
}
