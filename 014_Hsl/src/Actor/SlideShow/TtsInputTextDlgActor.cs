/*
 * Connects the TTS text-input dialog to the engine. The converter keeps a full clone of the
 * engine's TTS set and gives the dialog an empty text box, the last page number and the speaker
 * names. On return it rebuilds the engine set from that clone, with the typed text and page number
 * laid over it. ToDlgSet must run before ToEngineSet, and the clone is held until the converter is
 * disposed.
 */
using System;
using Hsl.Define;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.SlideShow
{
    class TtsInputTextDlgActor : HslDlgActor
    {
        public TtsInputTextDlgActor() : base()
        { }

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TtsInputTextDlgParameterSetConvert(0, SetId);
        }

        class TtsInputTextDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter, IDisposable
        {
            int dlgSetId;
            int engineSetId;
            /// <summary>
            /// Clone of the engine set taken by ToDlgSet. It is the base that ToEngineSet copies
            /// from, and Dispose releases it. Each ToDlgSet call assigns a new clone to this field.
            /// </summary>
            TalretecParameterSetModule.TalretecParameterSet CloneEngineSet;
            public TtsInputTextDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                // InputTextDlg的参数集需要包括原TTS参数集中的所有的参数
                CloneEngineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                engineSet.Clone(CloneEngineSet);

                // The text box always starts empty, whatever text the engine set already holds;
                // the note-text converter prefills it instead.
                String inputText = "";
                dlgSet.SetString((uint)HslDef.HslDialogControlId.HSL_SETUP_TTS_INPUT_TEXT, inputText);
                // The page number is copied only when the engine set has it; otherwise the dialog
                // item is left unset.
                if (engineSet.ItemExist((int)HslDef.ParameterId.HSL_PARAM_TTS_LAST_PAGE_NUM)) // 页码
                {
                    dlgSet.SetInt((uint)HslDef.HslDialogControlId.HSL_SETUP_TTS_LAST_PAGE_NUM, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.ParameterId.HSL_PARAM_TTS_LAST_PAGE_NUM));
                }
                // Speaker names are copied string by string into a new array of the same length,
                // so three names give a three-slot array. A null array leaves the item out of the
                // dialog set.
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
                // If ToDlgSet has not run yet, an engine set holding only its set id is returned.
                if (null == CloneEngineSet)
                {
                    return engineSet;
                }
                // All cloned TTS items are copied in first, then the text and page number
                // overwrite their own items. Items the dialog does not edit keep their cloned
                // values.
                CloneEngineSet.Clone(engineSet);
                engineSet.SetString((int)HslDef.ParameterId.HSL_PARAM_TTS_INPUT_TEXT, dlgSet.GetString((int)HslDef.HslDialogControlId.HSL_SETUP_TTS_INPUT_TEXT));
                engineSet.SetInt((int)HslDef.ParameterId.HSL_PARAM_TTS_LAST_PAGE_NUM, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslDialogControlId.HSL_SETUP_TTS_LAST_PAGE_NUM));
                return engineSet;
            }

            /// <summary>
            /// Makes Dispose act at most once, however many times it is called.
            /// </summary>
            private bool disposed = false;
            public void Dispose()
            {
                Dispose(true);
            }
            /// <summary>
            /// Follows the usual dispose pattern: the clone is disposed only when disposing is
            /// true, while the flag is set either way.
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
