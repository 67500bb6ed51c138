/*
 * Shows the watermark dialog and turns its flat entries into a Watermark subset of the engine set.
 * OnInit loads the current frame's font list into the engine on the first initialization, and the
 * converter sends nothing from the engine to the dialog. The conversion matches PrintDlgActor's
 * watermark helper, except that a present TextColor also sets IsTransparentTextColor to 1, and no
 * print options or save mode are written.
 */
using Talretec.IO;
using Talretec.Office.Dlg;
using Talretec.Office.Controls;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using System.IO;
using System.Text;
using Talretec.Office.Dlg.Rtf_Dlg;
using static HshowModule.Const;

namespace Hsl.Actor.File
{
    class WaterMarkDlgActor : HslDlgActor
    {
        protected override bool OnInit(HslCommand command)
        {
            // IsInit is read before base.OnInit, so the font setup below runs only when the actor
            // was not initialized on entry; a missing current frame returns false and skips it.
            // ControlEngine must be an OfficeControlEngine for the casts to work.
            bool isInit = IsInit;
            if (base.OnInit(command) == false)
                return false;

            if (!isInit)
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return false;

                (HslApp.ControlEngine as OfficeControlEngine).FontListInfoManager.SetFontListInfo(frame.FrameProxy.GetFontListInfo());
                (HslApp.ControlEngine as OfficeControlEngine).FontListInfoManager.Init();
            }

            return true;
        }

        /// <summary>
        /// Uses this file's own private converter, not PrintDlgActor's class of the same name, with
        /// dialog set id 0 and engine set id SetId.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new PrintDlgParameterSetConvert(0, SetId);
        }

        private class PrintDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId, engineSetId;

            public PrintDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// The dialog always starts from an empty set with dlgSetId; no engine value is copied
            /// into it.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet returnSet = new TalretecParameterSet(dlgSetId);
                return returnSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                #region EngineSet
                TalretecParameterSet Watermark = new TalretecParameterSet(TalretecParameterSetModule.Const.D.Watermark);
                if (dlgSet.ItemExist(D.PicType))
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.PictureType, (uint)dlgSet.GetUInt(D.PicType));

                if (dlgSet.ItemExist(D.IsUncommitedPicture))
                {
                    // Previous stays Previous, and any other value becomes Password.
                    int value = (int)dlgSet.GetUInt(D.IsUncommitedPicture);
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.IsUncommitedPicture, (uint)(value == (int)WaterMarkUnComittedState.Previous ? (uint)WaterMarkUnComittedState.Previous : (uint)WaterMarkUnComittedState.Password));
                }

                if (dlgSet.ItemExist(D.TextWaterMark))
                    Watermark.SetString(TalretecParameterSetModule.Const.D.TextWaterMark, dlgSet.GetString(D.TextWaterMark));

                if (dlgSet.ItemExist(D.TextAlpha))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextAlpha, (int)dlgSet.GetInt(D.TextAlpha));

                if (dlgSet.ItemExist(D.TextDegree))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextDegree, (int)dlgSet.GetInt(D.TextDegree));

                if (dlgSet.ItemExist(D.TextSize))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextSize, (int)dlgSet.GetInt(D.TextSize));

                // Raw entries 24 and 33 are copied to 16408 and 16440 with the extra arguments 5
                // and 6, as in PrintDlgActor.
                if (dlgSet.ItemExist(24))
                    Watermark.SetInt(16408, 5, dlgSet.GetInt(24));

                // Scaled by 2.55 with truncation, so 50 is stored as 127; PicAlpha below is scaled
                // the same way.
                if (dlgSet.ItemExist(D.TextTransparency))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextTransparency, (int)(dlgSet.GetInt(D.TextTransparency) * 2.55));

                if (dlgSet.ItemExist(D.TextFont))
                    Watermark.SetString(TalretecParameterSetModule.Const.D.TextFont, (string)dlgSet.GetString(D.TextFont));

                // Here the flag is forced to 1 whenever a text colour arrives, and the dialog's
                // own IsTransparentTextColor entry is not copied.
                if (dlgSet.ItemExist(D.TextColor))
                {
                    Watermark.SetString(TalretecParameterSetModule.Const.D.TextColor, (string)dlgSet.GetString(D.TextColor));
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.IsTransparentTextColor, (uint)1);
                }

                if (dlgSet.ItemExist(D.WaterMarkPos))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.PictureLayout, (int)dlgSet.GetInt(D.WaterMarkPos));

                if (dlgSet.ItemExist(D.Items))
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.Items, (uint)dlgSet.GetUInt(D.Items));

                if (dlgSet.ItemExist(33))
                    Watermark.SetUInt(16440, 6, dlgSet.GetUInt(33));

                if (dlgSet.ItemExist(D.PicAlgin))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.PicAlgin, (int)dlgSet.GetInt(D.PicAlgin));

                if (dlgSet.ItemExist(D.PicAlpha))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.PicAlpha, (int)(dlgSet.GetInt(D.PicAlpha) * 2.55));

                // Written as 0 on every conversion, whatever the dialog holds.
                Watermark.SetUInt(16434, 6, 0);

                #endregion
                // The Watermark subset is attached even when empty, and it is the only item the
                // engine set receives.
                engineSet.SetItemSet(TalretecParameterSetModule.Const.D.Watermark, Watermark);

                return engineSet;
            }
        }
    }
}
