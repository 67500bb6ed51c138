/*
 * Converts watermark settings between the watermark dialog and the engine with a hand-written
 * converter instead of a ParameterSetConverter table, and supplies the dialog with the active
 * frame's font names. Dialog item 0 selects one of three kinds, 0, 1 or 2, which the engine side
 * stores as the pair 512 and 513, and each direction fills only the items of the chosen kind. In
 * the kind 2 branch one setting bypasses the sets and goes through engine-site property 118
 * instead.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HwordDefine;
using System.Reflection;
using System.Text;
using static HwordDefine.HwordCoreDef;

namespace Hword.Actor.Page
{
    class WaterMarkDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new WaterMarkDlgParameterSetConvert(0, SetId);
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool b = base.OnInit(command);

            ((Dlg.WaterMarkDlg)Dlg).FontNameList += GetFontNameList;

            return b;
        }

        /// <summary>
        /// Handler hooked to the dialog's FontNameList in OnInit; it reads the fonts of whichever
        /// frame is active when the dialog asks.
        /// </summary>
        private string[] GetFontNameList()
        {
            return HwordFrameManager.Instance.ActiveFrame.GetFontList();
        }

        /// <summary>
        /// Keeps the two set ids given by OnCreateParameterSetConverter, SetId for the engine side
        /// and 0 for the dialog side, and uses them only to create the returned sets.
        /// </summary>
        class WaterMarkDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            public WaterMarkDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet set = new TalretecParameterSet(dlgSetId);

                // 引擎参数转换成控件参数
                if (engineSet.GetInt(512) != 1)
                {
                    // Any engine value other than 1 in item 512 counts as kind 0; only the text in
                    // 518 is carried over.
                    set.SetInt(0, 5, 0);
                    if (engineSet.ItemExist(518))
                    {
                        string waterMarkText = engineSet.GetString(518);
                        set.SetString(5, waterMarkText);
                    }
                }
                // 文字水印
                else if (engineSet.GetInt(513) == 1)
                {
                    // Kind 1 is chosen only when 512 and 513 are both 1; its alignment goes from
                    // 515 to dialog item 3.
                    set.SetInt(0, 5, 1);
                    int id = engineSet.GetInt(514);
                    set.SetInt(2, 4, id);
                    int waterMarkAlign = engineSet.GetInt(515);
                    set.SetInt(3, 5, waterMarkAlign);
                    if (engineSet.ItemExist(518))
                    {
                        string waterMarkText = engineSet.GetString(518);
                        set.SetString(5, waterMarkText);
                    }
                }
                // 图片水印
                else
                {
                    set.SetInt(0, 5, 2);
                    
                    // 图片文件名
                    string path = engineSet.GetString(516);
                    set.SetString(4, path);
                    // 图片文字内容
                    if (engineSet.ItemExist(517))
                    {
                        string text = engineSet.GetString(517);
                        set.SetString(5, text);
                    }
                    int scaling = engineSet.GetInt(519);
                    set.SetInt(6, 4, scaling);
                    // 图片对齐方式
                    int lignType = engineSet.GetInt(520);
                    set.SetInt(7, 4, lignType);
                    int align = engineSet.GetInt(515);
                    set.SetInt(8, 5, align);
                    // 图片缩放倍数
                    float fScalingRatio = engineSet.GetFloat(521);
                    // The dialog flag is 1 when engine item 521 is zero and 0 otherwise;
                    // ToEngineSet turns 0 back into 315 and 1 into 0, so a nonzero ratio other
                    // than 315 comes back as 315.
                    set.SetInt(9, 5, fScalingRatio == 0 ? 1 : 0);
                    // 句子内容
                    int lign = -1;
                    // lign starts at -1 and is passed by ref to GetProperty; whatever value it
                    // holds afterwards goes to dialog item 10.
                    HwordApp.Instance.EngineSiteProxy.GetProperty(118u, ref lign);
                    set.SetInt(10, 5, lign);
                }

                return set;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet set = new TalretecParameterSet(engineSetId);

                // 控件参数到引擎参数
                int id = dlgSet.GetInt(0);
                // A dialog kind other than 0, 1 or 2 matches no branch and leaves the new engine
                // set empty.
                if (id == 0)
                {
                    set.SetInt(512, 5, 0);
                }
                else if (id == 1)
                {
                    set.SetInt(512, 5, 1);
                    set.SetInt(513, 5, 1);
                    // The picture path from dialog item 1 is copied only when it is non-null and
                    // names an existing file; otherwise 516 is not set in this branch.
                    if (dlgSet.ItemExist(1))
                    {
                        string picturePath = dlgSet.GetString(1);
                        if (picturePath != null && System.IO.File.Exists(picturePath))
                        {
                            set.SetString(516, picturePath);
                        }
                    }

                    set.SetInt(514, 4, dlgSet.GetInt(2));
                    set.SetInt(515, 5, dlgSet.GetInt(3));
                }
                else if (id == 2)
                {
                    set.SetInt(512, 5, 1);
                    set.SetInt(513, 5, 0);
                    set.SetString(516, dlgSet.GetString(4));
                    set.SetString(517, dlgSet.GetString(5));
                    set.SetInt(519, 4, dlgSet.GetInt(6));
                    set.SetInt(520, 4, dlgSet.GetInt(7));
                    set.SetInt(515, 5, dlgSet.GetInt(8));

                    bool bAuto = dlgSet.GetInt(9) == 0;
                    set.SetFloat(521, 10, bAuto ? 315 : 0);
                    int lignType = dlgSet.GetInt(10);
                    // Dialog item 10 is not put into the returned set; it is written straight to
                    // engine-site property 118 during conversion, the same property ToDlgSet
                    // reads.
                    HwordApp.Instance.EngineSiteProxy.SetProperty(118u, lignType);
                }

                return set;
            }
        }
    }
}
