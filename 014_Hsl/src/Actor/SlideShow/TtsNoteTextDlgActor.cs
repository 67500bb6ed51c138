/*
 * Connects the TTS note-text dialog to the engine. The converter clones the whole TTS set and
 * shows the dialog the text already stored, the last page number and the speaker names. When the
 * dialog returns, it rebuilds the engine set from the clone with the edited text and page number
 * on top. ToDlgSet has to run before ToEngineSet, and the clone stays alive until Dispose.
 */
using System;
using Hsl.Define;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.SlideShow
{
    class TtsNoteTextDlgActor : HslDlgActor
    {
        public TtsNoteTextDlgActor()
            : base()
        { }

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TtsNoteTextDlgParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// Private to the actor, which creates it in OnCreateParameterSetConverter with dialog set
        /// id 0 and the actor's SetId.
        /// </summary>
        private class TtsNoteTextDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter, IDisposable
        {
            int dlgSetId;
            int engineSetId;
            /// <summary>
            /// Clone taken by the most recent ToDlgSet call. It is the starting point for
            /// ToEngineSet, and Dispose releases it.
            /// </summary>
            TalretecParameterSetModule.TalretecParameterSet CloneEngineSet;
            public TtsNoteTextDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                // TtsNoteTextDlg的参数集需要包括原TTS参数集中的所有的参数
                CloneEngineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                engineSet.Clone(CloneEngineSet);


                // The text starts empty and is replaced by HSL_PARAM_TTS_INPUT_TEXT when the
                // engine has it, so the dialog begins from the stored text rather than a blank
                // box.
                String inputText = "";
                if (engineSet.ItemExist((int)HslDef.ParameterId.HSL_PARAM_TTS_INPUT_TEXT)) // 已输入的文本
                {
                    inputText = engineSet.GetString((int)HslDef.ParameterId.HSL_PARAM_TTS_INPUT_TEXT);
                }
                dlgSet.SetString((uint)HslDef.HslDialogControlId.HSL_SETUP_TTS_INPUT_TEXT, inputText);
                // The page number is copied only when present; otherwise the dialog item stays
                // unset.
                if (engineSet.ItemExist((int)HslDef.ParameterId.HSL_PARAM_TTS_LAST_PAGE_NUM)) // 页码
                {
                    dlgSet.SetInt((uint)HslDef.HslDialogControlId.HSL_SETUP_TTS_LAST_PAGE_NUM, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.ParameterId.HSL_PARAM_TTS_LAST_PAGE_NUM));
                }
                // Speaker names go into a new array of equal length, one string per slot. When the
                // engine has no such array, the dialog item is omitted.
                TalretecParameterSetModule.TalretecParameterArray allSpeakerNames = engineSet.GetItemArray((int)HslDef.ParameterId.HSL_PARAM_TTS_ALL_SPEAKER_NAMES);
                if (null != allSpeakerNames)
                {
                    int speakerNamesCount = allSpeakerNames.GetCount();
                    TalretecParameterSetModule.TalretecParameterArray iAllSpeakerNames = new TalretecParameterSetModule.TalretecParameterArray(speakerNamesCount);
                    for (int i = 0; i < speakerNamesCount; i++)
                    {
                        iAllSpeakerNames.SetString(i, allSpeakerNames.GetString(i));
                    }
                    dlgSet.SetItemArray((uint)HslDef.HslDialogControlId.HSL_SETUP_TTS_ALL_SPEAKER_NAMES, iAllSpeakerNames);
                }
                return dlgSet;
            }


            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                // Without a prior ToDlgSet there is no clone, so a bare engine set with only its
                // id is returned.
                if (null == CloneEngineSet)
                {
                    return engineSet;
                }
                // The clone is copied in first, so the text and page number written next replace
                // their cloned values while every other TTS item keeps its cloned value.
                CloneEngineSet.Clone(engineSet);
                engineSet.SetString((int)HslDef.ParameterId.HSL_PARAM_TTS_INPUT_TEXT, dlgSet.GetString((int)HslDef.HslDialogControlId.HSL_SETUP_TTS_INPUT_TEXT));
                engineSet.SetInt((int)HslDef.ParameterId.HSL_PARAM_TTS_LAST_PAGE_NUM, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslDialogControlId.HSL_SETUP_TTS_LAST_PAGE_NUM));
                return engineSet;
            }


            /// <summary>
            /// Ensures the clone is disposed at most once, even if Dispose is called repeatedly.
            /// </summary>
            private bool disposed = false;      // 是否已经被回收
            public void Dispose()
            {
                Dispose(true);
            }
            /// <summary>
            /// Follows the usual dispose pattern: the clone is released only when disposing is
            /// true, and the flag is set in both cases.
            /// </summary>
            protected virtual void Dispose(Boolean disposing)
            {
                if (!(this.disposed))
                {
                    if (disposing)
                    {
                        if (null != CloneEngineSet)
                        {
                            CloneEngineSet.Dispose();
                        }
                    }
                    disposed = true;
                }
            }
        }
    }
}
