/*
 * Defines the actors behind media commands. Most either do nothing beyond their base class or only
 * override OnUpdate to refresh the slide property once the command has run. The play-type combo
 * turns the selected combo index into an action ID and runs it on the current frame. The two trim
 * dialogs use matching converters between engine media times and fixed dialog slots. Save-as
 * proposes numbered file names from a static counter, and the fade actors wrap an edited number as
 * a float.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;

namespace Hsl.Actor.Media
{
    #region Media
    /// <summary>
    /// These playback and volume actors declare no overrides and rely on HslActor.
    /// </summary>
    class PreviewPlayMediaActor : HslActor
    {
        public PreviewPlayMediaActor()
        {
        }
    }
    class PreviewPauseMediaActor : HslActor
    {
        public PreviewPauseMediaActor()
        {
        }
    }
    class VolumeLowActor : HslActor
    {
        public VolumeLowActor()
        {
        }
    }

    class VolumeNormalActor : HslActor
    {
        public VolumeNormalActor()
        {
        }
    }

    class VolumeHighActor : HslActor
    {
        public VolumeHighActor()
        {
        }
    }

    class VolumeMuteActor : HslActor
    {
        public VolumeMuteActor()
        {
        }
    }

    /// <summary>
    /// Turns a combo choice into one of two play-mode actions.
    /// </summary>
    class MultimediaPlaytypeByComboActor : HslFrameActor
    {
        /// <summary>
        /// Acts only when the sender is a Combo and there is a current frame. Index 0 runs
        /// PLAYONCLICK, index 1 runs PLAYBYDEFAULT, and any other index, such as -1 when nothing is
        /// selected, returns false without running anything.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var combo = args.Sender as Combo;
            if (combo == null)
            {
                return false;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // This starting value is overwritten by both valid cases, and the default case returns
            // before it could be used.
            var setId = (int)DefTalretec.HSCENE_PLAYONCLICK;
            switch (combo.SelectedIndex)
            {
                case 0: // 클릭할 때
                    setId = (int)DefTalretec.HSCENE_PLAYONCLICK;
                    break;
                case 1: // 자동 재생
                    setId = (int)DefTalretec.HSCENE_PLAYBYDEFAULT;
                    break;
                default:
                    return false;
            }

            // OnRun returns whatever ExecuteAction returns.
            return frame.ExecuteAction(setId);
        }

        /// <summary>
        /// Refreshes the slide so the UI shows the new play mode.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    /// <summary>
    /// Like the media option actors below, it only refreshes the slide after the command, so the UI
    /// reflects the changed media setting.
    /// </summary>
    class MultimediaLoopActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MultimediaFullScreenPlayActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MultimediaHideActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaHideWhenShowActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaNextActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaPrevActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaMuteActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaPlayAllSlideActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaRewindAfterPlayingActor: HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaPlayByDefaultActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    class MediaPlayInBackgroundActor : HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_SLIDE);
        }
    }

    /// <summary>
    /// Reuses the animation effect settings dialog in its AudioPlay mode.
    /// </summary>
    class MediaAudioPlaySettingActor : Animation.AnimationEffectConfigDlgActor
    {
        public MediaAudioPlaySettingActor()
            :base(Animation.AnimationEffectConfigDlgActor.DlgType.AudioPlay)
        {
        }
    }

    /// <summary>
    /// Converts data both ways between the engine set and the trim dialog's numbered slots.
    /// </summary>
    class TrimVideoDlgActor : HslDlgActor
    {
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TrimVideoDlgParameterSetConvert(0, SetId);
        }

        class TrimVideoDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            /// <summary>
            /// ID for the set built in ToDlgSet; the constructor receives 0.
            /// </summary>
            private int dlgSetId;
            /// <summary>
            /// ID for the set built in ToEngineSet; the constructor receives the actor's SetId.
            /// </summary>
            private int engineSetId;

            public TrimVideoDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Slot 4 gets the media object, slots 0 and 1 the start and end times as VT_DATE
            /// doubles, and slot 5 the ink object. Slot 2 is filled only when the engine set has a
            /// current time, so the dialog may get no slot 2.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                var dlgSet = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);

                dlgSet.SetString(4, engineSet.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIAOBJECT));
                dlgSet.SetDouble(0, (uint)WTYPE.VT_DATE, engineSet.GetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_STARTTIME));
                dlgSet.SetDouble(1, (uint)WTYPE.VT_DATE, engineSet.GetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_ENDTIME));
                if (engineSet.ItemExist((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_CURRENTTIME))
                {
                    dlgSet.SetDouble(2, (uint)WTYPE.VT_DATE, engineSet.GetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_CURRENTTIME));
                }

                dlgSet.SetString(5, engineSet.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIAINKOBJECT));

                return dlgSet;
            }

            /// <summary>
            /// Sends back only start and end from slots 0 and 1, plus dialog slot 3 under a numeric
            /// key. Slot 2 and the string slots are not returned.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                var engineSet = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);

                engineSet.SetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_STARTTIME, (uint)WTYPE.VT_DATE, dlgSet.GetDouble(0));
                engineSet.SetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_ENDTIME, (uint)WTYPE.VT_DATE, dlgSet.GetDouble(1));
                engineSet.SetDouble(28675, (uint)WTYPE.VT_DATE, dlgSet.GetDouble(3));

                return engineSet;
            }
        }
    }

    /// <summary>
    /// Uses the same slot layout as the video trim converter.
    /// </summary>
    class TrimAudioDlgActor : HslDlgActor
    {
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TrimAudioDlgParameterSetConvert(0, SetId);
        }

        class TrimAudioDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public TrimAudioDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Same mapping as the video converter: strings in slots 4 and 5, times in slots 0
                // and 1, and the current time in slot 2 only when present.
                var dlgSet = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);

                dlgSet.SetString(4, engineSet.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIAOBJECT));
                dlgSet.SetDouble(0, (uint)WTYPE.VT_DATE, engineSet.GetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_STARTTIME));
                dlgSet.SetDouble(1, (uint)WTYPE.VT_DATE, engineSet.GetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_ENDTIME));
                if (engineSet.ItemExist((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_CURRENTTIME))
                {
                    dlgSet.SetDouble(2, (uint)WTYPE.VT_DATE, engineSet.GetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_CURRENTTIME));
                }

                dlgSet.SetString(5, engineSet.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIAINKOBJECT));

                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                // Writes start, end and dialog slot 3 back under the same keys as the video
                // converter.
                var engineSet = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);

                engineSet.SetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_STARTTIME, (uint)WTYPE.VT_DATE, dlgSet.GetDouble(0));
                engineSet.SetDouble((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_ENDTIME, (uint)WTYPE.VT_DATE, dlgSet.GetDouble(1));
                engineSet.SetDouble(28675, (uint)WTYPE.VT_DATE, dlgSet.GetDouble(3));

                return engineSet;
            }
        }
    }

    class SaveAsMediaDlgActor : HslActor
    {
        /// <summary>
        /// Proposes a name built from the base name, a two-digit counter and the original
        /// extension. Example: "clip.mp4" with the counter at 3 gives "clip03.mp4".
        /// </summary>
        protected override int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            var fileName = set.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING);

            var name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            var exention = System.IO.Path.GetExtension(fileName);
            fileName = string.Format("{0}{1}{2}", name, mediaIndex.ToString("D2"), exention);
            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SaveMedia, fileName, out fileDialogInfo))
            {
                if (fileDialogInfo == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                if (fileDialogInfo.FileName == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                var tmp = fileDialogInfo.FileName;
                // The comparison is a plain string compare that is case sensitive. Example: "out"
                // becomes "out.mp4", and "out.MP4" becomes "out.MP4.mp4".
                if (System.IO.Path.GetExtension(tmp) != exention)
                {
                    tmp = string.Format("{0}{1}", tmp, exention);
                }
                set.SetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING, tmp);

                // The counter moves forward only after a successful choice, so a cancelled dialog
                // proposes the same number again.
                mediaIndex++;

                return (int)HslDef.HslError.HSL_ERROR_SUCCESS;
            }

            return (int)HslDef.HslError.HSL_ERROR_CANCEL;
        }

        /// <summary>
        /// One static counter shared by all instances for the life of the process. It starts at 1.
        /// </summary>
        private static int mediaIndex = 1;
    }

    class MediaFadeInActor : HslNumberEditableActor
    {
        /// <summary>
        /// The edited double is narrowed to a VT_R4 float in a new set that carries this actor's
        /// SetId.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetFloat((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_FADE_IN_TIME, (uint)WTYPE.VT_R4, (float)value);
            return set;
        }
    }

    class MediaFadeOutActor : HslNumberEditableActor
    {
        /// <summary>
        /// Builds a new set with this actor's SetId and stores the value as a VT_R4 float.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetFloat((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_FADE_IN_TIME, (uint)WTYPE.VT_R4, (float)value);
            return set;
        }
    }
    #endregion
}
