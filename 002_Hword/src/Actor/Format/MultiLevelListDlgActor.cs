/*
 * Drives the multi-level list dialog, whose set holds an array of per-level sets under item 9
 * beside flat editing items 0 to 8. A table converter carries items 9, 10 and 6 to 8 in both
 * directions, and OnInit wires five dialog events to this actor. GetParameterItemSet copies one
 * level's values into the flat items, and SetParameterItemSet copies them back into the array.
 * ReAssignPosition rewrites the positions of every level from items 6 to 8. ShowFontDialog edits
 * one level's font set through the FontDlg command.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 多级列表编号
    /// </summary>
    internal class MultiLevelListDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Each entry runs both ways. Item 9 carries the per-level array that the handlers
            // below read and write. Items 6 to 8 hold the start positions and step used by
            // ReAssignPosition.
            Talretec.Office.Dlg.ParameterSetConverter converter = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);
                        
            converter.Add(9, 32769, 512, 32769, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(10, 9, 513, 9, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(6, 5, 514, 5, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(7, 5, 515, 5, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            converter.Add(8, 5, 516, 5, false,
                        Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.IntoDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.OutFromDlg);

            return converter;
        }

        protected override bool OnInit(HwordCommand command)
        {
            // The three toolbar handlers share one delegate type that takes the set by reference
            // and a level index. The base result is returned whatever the hookups do.
            bool rt = base.OnInit(command);
            ((MultiLevelListDlg)Dlg).GetParameterItemSet += new MultiLevelListDlg.ParameterItemSetDelegator(GetParameterItemSet);
            ((MultiLevelListDlg)Dlg).SetParameterItemSet += new MultiLevelListDlg.ParameterItemSetDelegator(SetParameterItemSet);
            ((MultiLevelListDlg)Dlg).ReAssignPosition += new MultiLevelListDlg.ParameterItemSetDelegator(ReAssignPosition);            

            ((MultiLevelListDlg)Dlg).ToEngineSet += new System.Func<TalretecParameterSet, TalretecParameterSet>(ToEngineSet);
            ((MultiLevelListDlg)Dlg).ShowFontDialog += new MultiLevelListDlg.ShowFontDialogDelegator(ShowFontDialog);
            return rt;
        }

        #region 工具栏
        private bool GetParameterItemSet(ref TalretecParameterSet dlgSet, int level)
        {
            if (dlgSet != null)
            {
                // The array is taken from dlgSet itself. An empty array returns false with nothing
                // copied, and callers are expected to pass a level from 0 to count-1.
                TalretecParameterArray lvArray = dlgSet.GetItemArray(9);
                int count = lvArray.GetCount();
                
                if (count <= 0)
                {
                    return false;
                }
                // 编号样式
                TalretecParameterSet outputSet = lvArray.GetItemSet(level);
                // Level key 512 and keys 514 to 518 pair with flat dialog items 0 to 5 in that
                // order; SetParameterItemSet uses the same pairing in reverse.
                string styleValue = outputSet.GetString(512);
                dlgSet.SetString(0, styleValue);

                // 缩进
                int IndentValue;
                // Keys 514, 517 and 518 are optional on the level set; when absent, their dialog
                // items keep whatever they held. Keys 515 and 516 are read without a check.
                if (outputSet.ItemExist(514))
                {
                    IndentValue = outputSet.GetInt(514);
                    dlgSet.SetInt(1, 4, IndentValue);
                }

                // 编号之后
                int NumAfter = outputSet.GetInt(515);
                dlgSet.SetInt(2, 4, NumAfter);

                // 文字之前
                int WordBefore = outputSet.GetInt(516);
                dlgSet.SetInt(3, 4, WordBefore);

                // 起始横向缩进量+编号对齐方式
                if (outputSet.ItemExist(517))
                {
                   int val = outputSet.GetInt(517);
                   dlgSet.SetInt(4, 5, val);
                }

                // 起始纵向缩进量+上标（编号相对文字）
                if (outputSet.ItemExist(518))
                {
                    int val = outputSet.GetInt(518);
                    dlgSet.SetInt(5, 5, val);
                }
                return true;
            }
            return false;
        }

        private bool SetParameterItemSet(ref TalretecParameterSet dlgSet, int level)
        {
            if (dlgSet != null)
            {
                TalretecParameterArray lvArray = dlgSet.GetItemArray(9);
                int count = lvArray.GetCount();
                if (count <= 0)
                {
                    return false;
                }                
                // The level set is edited here, then stored back into the array with SetItemSet
                // before being disposed.
                TalretecParameterSet outputSet = lvArray.GetItemSet(level);

                // 编号样式                
                string styleValue = dlgSet.GetString(0);
                outputSet.SetString(512, styleValue);

                // 缩进
                int IndentValue;
                if (dlgSet.ItemExist(1))
                {
                    IndentValue = dlgSet.GetInt(1);
                    outputSet.SetInt(514, 4, IndentValue);
                }

                // 编号之后
                int NumAfter = dlgSet.GetInt(2);
                outputSet.SetInt(515, 4, NumAfter);

                // 文字之前
                int WordBefore = dlgSet.GetInt(3);
                outputSet.SetInt(516, 4, WordBefore);

                // 起始横向缩进量+编号对齐方式
                if (dlgSet.ItemExist(4))
                {
                    int val = dlgSet.GetInt(4);
                    outputSet.SetInt(517, 5, val);
                }

                // 起始纵向缩进量+上标（编号相对文字）
                if (dlgSet.ItemExist(5))
                {
                    int val = dlgSet.GetInt(5);
                    outputSet.SetInt(518, 5, val);
                }

                lvArray.SetItemSet(level, outputSet);
                outputSet.Dispose();
                outputSet = null;
            }
            // A null dlgSet returns true here, whereas the getter returns false for it.
            return true;
        }

        private bool ReAssignPosition(ref TalretecParameterSet dlgSet, int level)
        {
            if (dlgSet != null)
            {
                TalretecParameterArray lvArray = dlgSet.GetItemArray(9);
                int count = lvArray.GetCount();

                if (count <= 0)
                {
                    return false;
                }
                double valPosX;
                double valPosY;
                double valAlign;

                // Items 6 and 7 give the first level's horizontal and vertical start, and item 8
                // the step added per level. With 720, 0 and 360, level 2 gets 1440 under key 517
                // and 720 under key 518.
                valPosX = (double)dlgSet.GetInt(6);
                valPosY = (double)dlgSet.GetInt(7);
                valAlign = (double)dlgSet.GetInt(8);

                // Every level in the array is recomputed and written back with SetItemSet, not
                // only the level passed in.
                for (int i = 0; i < count; i++)
                {
                    TalretecParameterSet outputSet = lvArray.GetItemSet(i);

                    // 起始横向缩进量+编号对齐方式
                    double val = valPosX + valAlign * i;
                    outputSet.SetInt(517, 5, (int)val);

                    // 起始纵向缩进量+上标（编号相对文字）
                    double valOut = valPosY + valAlign * i;
                    outputSet.SetInt(518, 5, (int)valOut);
                    lvArray.SetItemSet(i, outputSet);
                    
                }

            }
            return true;
        }
        #endregion

        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            // Null is returned when no converter exists.
            if (ParameterSetConverter != null)
                return ParameterSetConverter.ToEngineSet(dlgSet);
            return null;
        }

        /// <summary>
        /// 调用字体对话框
        /// </summary>
        /// <param name="dlgSet"></param>
        /// <returns></returns>
        private bool ShowFontDialog(ref TalretecParameterSet dlgSet, int level)
        {
            if (dlgSet != null)
            {
                TalretecParameterArray lvArray = dlgSet.GetItemArray(9);
                int count = lvArray.GetCount();

                if (count <= 0)
                {
                    return false;
                }
                // A level's font is a nested set under key 513 of its level set. A level without
                // one opens the font dialog on a fresh set with id 1.
                TalretecParameterSet outputSet = lvArray.GetItemSet(level);

                // 编号格式字体设置
                TalretecParameterSet fontDlgInputSet;
                if (outputSet.ItemExist(513))
                {
                    fontDlgInputSet = outputSet.GetItemSet(513);
                }
                else
                {
                    fontDlgInputSet = new TalretecParameterSet(1);//创建一个默认的参数集
                }


                HwordCommand hwordCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("FontDlg");
                TalretecParameterSet fontDlgOutputSet = Hword.Util.HwordParameterSetUtil.ShowDialog(hwordCommand, fontDlgInputSet);
                if (fontDlgOutputSet != null)
                {
                    // The chosen font is written into the level set fetched from the array,
                    // which is then written back with SetItemSet, as in SetParameterItemSet.
                    outputSet.SetItemSet(513, fontDlgOutputSet);
                    lvArray.SetItemSet(level, outputSet);
                    fontDlgOutputSet.Dispose();
                    fontDlgOutputSet = null;
                    return true;
                }
            }
            // False covers a null dlgSet, an empty array and a null font dialog result alike; only
            // a returned font set yields true.
            return false;
        }

    }
}
