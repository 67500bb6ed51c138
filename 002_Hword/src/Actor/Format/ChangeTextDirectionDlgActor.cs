/*
 * Drives the text-direction dialog. A converter maps the engine's text-range string and two
 * integer flags to a single dialog layout choice, and maps that choice back. OnInit subscribes the
 * dialog's ToEngineSet event to a method that forwards to the converter from
 * OnCreateParameterSetConverter. OnPopup will not show the dialog when the engine set has no text
 * range; it reports an error instead.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Hword.Dlg;
using HwordDefine;
using HwordDefine.DlgDef;
using System.Windows;

namespace Hword.Actor.Format
{
    class ChangeTextDirectionDlgActor : HwordDlgActor
    {
        protected override bool OnInit(HwordCommand command)
        {
            // Base initialization runs first and its result is returned unchanged. The dialog is
            // cast and subscribed after that, whether the result was true or false.
            bool result = base.OnInit(command);
            ((ChangeTextDirectionDlg)(Dlg)).ToEngineSet += ToEngineSet;
            return result;
        }

        /// <summary>
        /// 引擎参数转换
        /// </summary>
        /// <param name="set">对话框需要转换的参数</param>
        /// <returns>转换后的引擎参数</returns>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            // With no converter available, the dialog gets null instead of an engine set.
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }
            return null;
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog-side sets get id 0, and engine-side sets reuse this actor's SetId.
            return new ChangeTextDirectionDlgParameterSetConverter(
                0, SetId);
        }

        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            // textRange starts empty, so a null engine set or a missing ID_TextRange item ends up
            // on the error path below.
            string textRange = "";
            int id = PsID.ID_TextRange;
            if (engineSet != null && engineSet.ItemExist(id))
            {
                textRange = engineSet.GetString(id);
            }
            // An empty range shows the error message looked up by key and returns 0 without
            // calling the base popup, so the dialog is not opened.
            if (textRange.Length == 0)
            {
                ((Talretec.Controls.Framework)HwordApp.Framework).ErrorMessageUsingKey("IDS_HorizontalDisplayText");
                return 0;
            }
            return base.OnPopup(ref engineSet);
        }

        private class ChangeTextDirectionDlgParameterSetConverter : IParameterSetConverter
        {
            /// <summary>
            /// Set ids stamped on each new dialog-side set (dlgSetId) and engine-side set
            /// (engineSetId).
            /// </summary>
            private int dlgSetId;
            private int engineSetId;
            public ChangeTextDirectionDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet =
                new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                // When the engine lacks a text range, the dialog still gets an empty string under
                // c_TextRangeString.
                string combineText = "";
                if (engineSet.ItemExist(PsID.ID_TextRange))
                {
                    combineText = engineSet.GetString(PsID.ID_TextRange);
                }
                dlgSet.SetString(HWordDlgChangeTextDirectionDef.c_TextRangeString,
                        combineText);

                // charCount and charCountType default to 0 when their engine items are absent, so
                // a missing item counts as a zero flag.
                int charCount = 0;
                if (engineSet.ItemExist(PsID.ID_TVaild))
                {
                    charCount = engineSet.GetInt(PsID.ID_TVaild);
                }

                int charCountType = 0;
                if (engineSet.ItemExist(PsID.ID_TV2In1))
                {
                    charCountType = engineSet.GetInt(PsID.ID_TV2In1);
                }
                // The two flags together select the layout. 0/0 gives ROTATECHAR, nonzero/0 gives
                // PRESERVELINES and nonzero/nonzero gives SAMELINE. A zero count with a nonzero
                // type writes no layout item at all.
                if (charCount == 0)
                {
                    if (charCountType == 0)
                    {
                        dlgSet.SetInt(HWordDlgChangeTextDirectionDef.
                                c_TextDirectionLayOut, 6, (int)
                           horizontaldisplayID.HORIZONTALDISPLAY_ROTATECHAR);
                    }
                }
                else
                {
                    if (charCountType == 0)
                    {
                        dlgSet.SetInt(HWordDlgChangeTextDirectionDef.c_TextDirectionLayOut,
                            6,
                        (int)horizontaldisplayID.HORIZONTALDISPLAY_PRESERVELINES);
                    }
                    else
                    {
                        dlgSet.SetInt(HWordDlgChangeTextDirectionDef.c_TextDirectionLayOut,
                            6,
                        (int)horizontaldisplayID.HORIZONTALDISPLAY_SAMELINE);
                    }
                }
                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet =
                new TalretecParameterSetModule.TalretecParameterSet(engineSetId);

                // Unlike ToDlgSet, both dialog items here are read without an ItemExist check.
                string combineText = dlgSet.GetString(HWordDlgChangeTextDirectionDef.c_TextRangeString);
                engineSet.SetString(PsID.ID_TextRange, combineText);
                int layoutID = dlgSet.GetInt(HWordDlgChangeTextDirectionDef.c_TextDirectionLayOut);

                // The chosen layout is written as one value under item 513. It is not split back
                // into the ID_TVaild and ID_TV2In1 items that ToDlgSet read.
                engineSet.SetInt(513, 6,
                        layoutID);
                return engineSet;
            }
        }
    }
}
