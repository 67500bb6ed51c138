/*
 * Connects the theme show setup dialog to the engine's autorun settings and gates the dialog's
 * commands through a DRM check. The converter maps each autorun field to a dialog field and back,
 * inverting SetupType and dividing stored times by 1000 for the dialog. When a theme id is set,
 * that theme's skin, transition, attribute and sound index replace the stored ones. On the way
 * back, it resolves the user sound through the current frame's sound list and sends the logo path
 * only for the logo skin.
 */
using System;
using System.Text;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;

namespace Hsl.Actor.SlideShow
{
    internal class SetupThemeShowDlgActor : HslDlgActor
    {
        protected bool IsSetupStamp
        {
            get;
            set;
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new SetupThemeShowDlgParameterSetConvert(0, SetId);
        }

        protected override bool OnInit(HslCommand command)
        {
            // IsInit is read before base.OnInit, so the DRM handler is attached only on the first
            // successful init and not on repeated calls.
            bool wasInit = IsInit;
            if (!base.OnInit(command))
                return false;
            if (!wasInit)
            {
                Dlg.CheckDRMCommand += Dlg_CheckDRMCommand;
            }
            return true;
        }

        /// <summary>
        /// Leaves Handled false when there is no current frame or the sender is not a Widget.
        /// Otherwise Handled takes the DRM manager's verdict for the widget's Id in the frame's
        /// window.
        /// </summary>
        void Dlg_CheckDRMCommand(object sender, DRMEventArgs e)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (null == Frame)
            {
                e.Handled = false;
                return;
            }
            Widget widget = sender as Widget;
            if (null == widget)
            {
                e.Handled = false;
                return;
            }
            e.Handled = HslDRMManagerProxy.GetInstance().CheckActionExecute(widget.Id, Frame.FrameWindow.GetWindowHandle());
        }

        class SetupThemeShowDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public SetupThemeShowDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                // These ids are copied straight across; several are overwritten below when a theme
                // id is set.
                dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.AutorunId, (int)TalretecParameterType.Handle, engineSet.GetUInt((int)ParameterSetId_AutorunId.Id));
                dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.BackgroundSkinId, (int)TalretecParameterType.Handle, engineSet.GetUInt((int)ParameterSetId_AutorunId.SkinId));
                dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.TransitionId, (int)TalretecParameterType.Handle, engineSet.GetUInt((int)ParameterSetId_AutorunId.TransitionId));
                // SetupType is inverted: engine 0 becomes dialog 1, and any nonzero engine value
                // becomes 0. ToEngineSet inverts the same way, so 0 and 1 survive a round trip,
                // but an engine value of 2 comes back as 1.
                dlgSet.SetInt((int)SetupThemeShowDlgParameterSetId.SetupType, (int)TalretecParameterType.Int32, engineSet.GetInt((int)ParameterSetId_AutorunId.SetupType) == 0 ? 1 : 0);
                dlgSet.SetInt((int)SetupThemeShowDlgParameterSetId.RepeatTimes, (int)TalretecParameterType.Int32, engineSet.GetInt((int)ParameterSetId_AutorunId.RepeatCount));
                dlgSet.SetInt((int)SetupThemeShowDlgParameterSetId.AutoStopAfter, (int)TalretecParameterType.Int32, engineSet.GetInt((int)ParameterSetId_AutorunId.AutoStopFlag));
                // The stored time is divided by 1000 into a float, so 2500 shows as 2.5;
                // ToEngineSet multiplies by 1000 again.
                dlgSet.SetFloat((int)SetupThemeShowDlgParameterSetId.AutoSwitchDelay, (int)TalretecParameterType.Float, (float)engineSet.GetUInt((int)ParameterSetId_AutorunId.SwitchStyleTime) / 1000);
                dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.AttributeId, (int)TalretecParameterType.Handle, engineSet.GetUInt((int)ParameterSetId_AutorunId.EffectAttributeId));
                dlgSet.SetFloat((int)SetupThemeShowDlgParameterSetId.FadeTime, (int)TalretecParameterType.Float, (float)engineSet.GetUInt((int)ParameterSetId_AutorunId.TransitionSoundTime) / 1000);
                dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.SoundIndex, (int)TalretecParameterType.Handle, engineSet.GetUInt((int)ParameterSetId_AutorunId.TransitionSoundId));
                dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.SoundGlobalIndex, (int)TalretecParameterType.Handle, engineSet.GetUInt((int)ParameterSetId_AutorunId.TransitionCommonSoundId));
                dlgSet.SetString((int)SetupThemeShowDlgParameterSetId.SoundUserDefine, engineSet.GetString((int)ParameterSetId_AutorunId.TransitionExtSoundPath));

                // A nonzero theme id overrides the values just copied. Skin, transition, attribute
                // and sound index come from the theme helper, and the user sound path is set to an
                // empty string.
                int ModuleThemeId = engineSet.GetUInt((int)ParameterSetId_AutorunId.Id);
                if (ModuleThemeId != 0)
                {
                    HslThemeShowHelper hslThemeShowHelper = new HslThemeShowHelper();
                    dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.BackgroundSkinId, (int)TalretecParameterType.Handle, hslThemeShowHelper.GetThemeSkinID(ModuleThemeId));
                    dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.TransitionId, (int)TalretecParameterType.Handle, hslThemeShowHelper.GetThemeTransitionID(ModuleThemeId));
                    dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.AttributeId, (int)TalretecParameterType.Handle, hslThemeShowHelper.GetThemeAttributeID(ModuleThemeId));
                    dlgSet.SetUInt((int)SetupThemeShowDlgParameterSetId.SoundIndex, (int)TalretecParameterType.Handle, hslThemeShowHelper.GetThemeSoundIndex(ModuleThemeId));
                    dlgSet.SetString((int)SetupThemeShowDlgParameterSetId.SoundUserDefine, "");
                    // The helper is disposed right after its four lookups.
                    hslThemeShowHelper.Dispose();
                    hslThemeShowHelper = null;
                }
                // The logo path is copied only when the stored skin is the special logo skin; for
                // any other skin, the dialog gets no LogoPath item.
                if (engineSet.GetUInt((int)ParameterSetId_AutorunId.SkinId) == (int)enumBackgroundSkinSpecialId.enumBKSkinID_Logo)
                {
                    dlgSet.SetString((int)SetupThemeShowDlgParameterSetId.LogoPath, engineSet.GetString((int)ParameterSetId_AutorunId.LogoPath));
                }
                return dlgSet;
            }

            /// <summary>
            /// Builds a fresh engine set from dialog values only; nothing from the engine set given
            /// to ToDlgSet is kept.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                engineSet.SetUInt((int)ParameterSetId_AutorunId.Id, (int)TalretecParameterType.Handle, dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.AutorunId));
                engineSet.SetUInt((int)ParameterSetId_AutorunId.SkinId, (int)TalretecParameterType.Handle, dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.BackgroundSkinId));
                engineSet.SetUInt((int)ParameterSetId_AutorunId.TransitionId, (int)TalretecParameterType.Handle, dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.TransitionId));
                // Same inversion as in ToDlgSet: dialog 0 gives engine 1, and any other value
                // gives 0.
                engineSet.SetInt((int)ParameterSetId_AutorunId.SetupType, (int)TalretecParameterType.Int32, dlgSet.GetInt((int)SetupThemeShowDlgParameterSetId.SetupType) == 0 ? 1 : 0);
                engineSet.SetInt((int)ParameterSetId_AutorunId.RepeatCount, (int)TalretecParameterType.Int32, dlgSet.GetInt((int)SetupThemeShowDlgParameterSetId.RepeatTimes));
                engineSet.SetInt((int)ParameterSetId_AutorunId.AutoStopFlag, (int)TalretecParameterType.Int32, dlgSet.GetInt((int)SetupThemeShowDlgParameterSetId.AutoStopAfter));
                // The dialog value is multiplied by 1000 and truncated by the int cast, so 1.2345
                // becomes 1234 and 2.5 becomes 2500.
                engineSet.SetUInt((int)ParameterSetId_AutorunId.SwitchStyleTime, (int)TalretecParameterType.Handle, (int)(dlgSet.GetFloat((int)SetupThemeShowDlgParameterSetId.AutoSwitchDelay) * 1000));
                engineSet.SetUInt((int)ParameterSetId_AutorunId.EffectAttributeId, (int)TalretecParameterType.Handle, dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.AttributeId));
                engineSet.SetUInt((int)ParameterSetId_AutorunId.TransitionSoundTime, (int)TalretecParameterType.Handle, (int)(dlgSet.GetFloat((int)SetupThemeShowDlgParameterSetId.FadeTime) * 1000));
                engineSet.SetUInt((int)ParameterSetId_AutorunId.TransitionSoundId, (int)TalretecParameterType.Handle, dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.SoundIndex));
                engineSet.SetUInt((int)ParameterSetId_AutorunId.TransitionCommonSoundId, (int)TalretecParameterType.Handle, dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.SoundGlobalIndex));
                // The dialog's sound value is passed through the current frame's sound list when
                // both exist; without them, the raw dialog string is stored.
                string soundPath = dlgSet.GetString((int)SetupThemeShowDlgParameterSetId.SoundUserDefine);
                HslFrame frame = HslApp.Instance.Current;
                if (null != frame)
                {
                    HslSoundList soundList = frame.GetSoundList();
                    if (null != soundList)
                    {
                        soundPath = soundList.GetUserSoundPath(soundPath);
                    }
                }
                engineSet.SetString((int)ParameterSetId_AutorunId.TransitionExtSoundPath, soundPath);
                // LogoPath is written only for the logo skin and only if the dialog holds the
                // item, so a logo skin without a path leaves it unset.
                if (dlgSet.GetUInt((int)SetupThemeShowDlgParameterSetId.BackgroundSkinId) == (int)enumBackgroundSkinSpecialId.enumBKSkinID_Logo && dlgSet.ItemExist((int)SetupThemeShowDlgParameterSetId.LogoPath))
                {
                    engineSet.SetString((int)ParameterSetId_AutorunId.LogoPath, dlgSet.GetString((int)SetupThemeShowDlgParameterSetId.LogoPath));
                }
                return engineSet;
            }
        }
    }
}
