/*
 * Picture formatting commands run through these actors: replacing the picture, compression
 * options, borders, recoloring, saturation, temperature, brightness, contrast, cropping, glow,
 * size relative to the original, and text recognition on the selected image. Most OnRun overrides
 * get the active frame and read the sender widget. They then build either a TalretecParameterSet
 * or a group and item index pair and pass it to the frame or to HwordFrameWidgetEventHandleHelper.
 * The OnRun overrides that build a set dispose it after executing it. The number-editable actors
 * only turn a spin value into a set in OnGetParameterSet and leave the rest to their base class.
 * Several classes have empty bodies and take all behavior from their base actor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using HwordAppModule;
using HwordDefine;
using HwordDefine.Default;
using Hword.Util;
using TalretecParameterSetModule;
using Talretec.Controls.Native;

namespace Hword.Actor.Review
{
    class ChangePictureDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Returns 0 when there is no active frame, when the file dialog reports false or gives no
        /// info, or when it yields no file names. Only when a file is chosen does it fill engineSet
        /// and return the Ok end code.
        /// </summary>
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return 0;
            }

            HwordFileDialogManager.HwordFileDialogInfo fileDialogInfo = null;
            // When the dialog returns false or returns no info, the method stops.
            if (!(HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.ChangeImage, "", "", false, out fileDialogInfo, frame.GetWindowHandle())) || (fileDialogInfo == null))
                return 0;

            if (fileDialogInfo.FileNames == null || fileDialogInfo.FileNames.Length == 0)
                return 0;

            engineSet.SetString((int)WordDefine.OPT_PICTURE_PARAM_IMAGE_PATH, fileDialogInfo.FileName);

            // The image is loaded only to read its size. The int cast cuts width and height to
            // whole numbers before they are stored as Point floats, so a width of 640.7 is sent as
            // 640. The image is disposed once both values are read.
            Image image = new Image(HwordApp.ControlEngine, fileDialogInfo.FileName);
            engineSet.SetFloat((int)WordDefine.OPT_PICTURE_PARAM_WIDTH, (int)HwordDefine.FrameParameterType.Point, (int)image.Width);
            engineSet.SetFloat((int)WordDefine.OPT_PICTURE_PARAM_HEIGHT, (int)HwordDefine.FrameParameterType.Point, (int)image.Height);
            image.Dispose();

            return (int)FrameDialogBoxEndCode.Ok;
        }
    }

    class PictureCompressDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Copies three engine configuration properties into the dialog set before the dialog is
        /// shown: auto compress and compress-on-save as Boolean items, and print quality as Int.
        /// The single compress variable is reused and passed by ref to each GetProperty call.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            int compress = 0;
            HwordApp.Instance.EngineSiteProxy.GetProperty(WordDefine.PROP_CONFIGURE_PICTURE_AUTO_COMPRESS, ref compress);
            dlgSet.SetInt((int)WordDefine.OPT_PICTURE_COMPRESS_AUTO_COMPRESS, (int)FrameParameterType.Boolean, compress);

            HwordApp.Instance.EngineSiteProxy.GetProperty(WordDefine.PROP_CONFIGURE_PICTURE_COMPRESS_DATA_SAVE, ref compress);
            dlgSet.SetInt((int)WordDefine.OPT_PICTURE_COMPRESS_CUT_COMPRESS, (int)FrameParameterType.Boolean, compress);

            HwordApp.Instance.EngineSiteProxy.GetProperty(WordDefine.PROP_CONFIGURE_PICTURE_PRINT_QUALITY, ref compress);
            dlgSet.SetInt((int)WordDefine.OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY, (int)FrameParameterType.Int, compress);
        }

        /// <summary>
        /// Writes back only the items present in the engine set, so an option missing from the set
        /// keeps its current configured value.
        /// </summary>
        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            int compress = 0;
            if (engineSet.ItemExist((int)WordDefine.OPT_PICTURE_COMPRESS_AUTO_COMPRESS))
            {
                compress = engineSet.GetInt((int)WordDefine.OPT_PICTURE_COMPRESS_AUTO_COMPRESS);
                HwordApp.Instance.EngineSiteProxy.SetProperty(WordDefine.PROP_CONFIGURE_PICTURE_AUTO_COMPRESS, compress);
            }

            if (engineSet.ItemExist((int)WordDefine.OPT_PICTURE_COMPRESS_CUT_COMPRESS))
            {
                compress = engineSet.GetInt((int)WordDefine.OPT_PICTURE_COMPRESS_CUT_COMPRESS);
                HwordApp.Instance.EngineSiteProxy.SetProperty(WordDefine.PROP_CONFIGURE_PICTURE_COMPRESS_DATA_SAVE, compress);
            }

            if (engineSet.ItemExist((int)WordDefine.OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY))
            {
                compress = engineSet.GetInt((int)WordDefine.OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY);
                HwordApp.Instance.EngineSiteProxy.SetProperty(WordDefine.PROP_CONFIGURE_PICTURE_PRINT_QUALITY, compress);
            }
        }

        /// <summary>
        /// Maps each of the four compression items onto the same id and type in both directions.
        /// The detail button item is included here, while the two update methods above read and
        /// write only the other three.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter parameterSetConverter = new ParameterSetConverter(0, SetId);
            parameterSetConverter.Add((int)WordDefine.OPT_PICTURE_COMPRESS_AUTO_COMPRESS,
                                      (int)FrameParameterType.Boolean,
                                      (int)WordDefine.OPT_PICTURE_COMPRESS_AUTO_COMPRESS,
                                      (int)FrameParameterType.Boolean,
                                      false,
                                      ParameterSetConverter.ConvertDir.Both);
            parameterSetConverter.Add((int)WordDefine.OPT_PICTURE_COMPRESS_CUT_COMPRESS,
                                      (int)FrameParameterType.Boolean,
                                      (int)WordDefine.OPT_PICTURE_COMPRESS_CUT_COMPRESS,
                                      (int)FrameParameterType.Boolean,
                                      false,
                                      ParameterSetConverter.ConvertDir.Both);
            parameterSetConverter.Add((int)WordDefine.OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY,
                                     (int)FrameParameterType.Int,
                                     (int)WordDefine.OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY,
                                     (int)FrameParameterType.Int,
                                     false,
                                     ParameterSetConverter.ConvertDir.Both);
            parameterSetConverter.Add((int)WordDefine.OPT_PICTURE_COMPRESS_DETAIL_BUTTON,
                                      (int)FrameParameterType.Boolean,
                                      (int)WordDefine.OPT_PICTURE_COMPRESS_DETAIL_BUTTON,
                                      (int)FrameParameterType.Boolean,
                                      false,
                                      ParameterSetConverter.ConvertDir.Both);

            return parameterSetConverter;
        }
    }

    /// <summary>
    /// Empty body: this actor, like the other empty classes below, runs entirely on its base
    /// actor's behavior.
    /// </summary>
    class OriginPictureActor : HwordActionFrameActor
    {
    }

    class ClearImageEffectsAndSizeActor : HwordActionFrameActor
    {
    }

    class PictureBorderStyleListActor : HwordSelectEditableActor
    {
    }

    class PictureBorderStyleNoneActor : HwordFrameActor
    {
        /// <summary>
        /// Sends a set of id SetId that holds no items under this actor's ActionId, and returns
        /// whether the frame ran it.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            TalretecParameterSet setParameter = new TalretecParameterSet(SetId);
            // The set is disposed after ExecuteSetAction returns, whatever its result.
            bool run = frame.ExecuteSetAction(ActionId, setParameter);
            setParameter.Dispose();
            setParameter = null;

            return run;
        }
    }

    class PictureRecolorButtonActor : HwordFrameActor
    { 
    }

    class PictureRecolorListActor : HwordSelectEditableActor
    {
    }

    class GroupListPictureActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Shared dispatch for the picture color lists. Subclasses choose the group through
        /// OnGetGroupIndex, and this method sends that group with the selected item under one fixed
        /// action id. A group index or selected index of -1 ends the run with false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
            if (selectEditable == null)
                return false;

            int groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
                return false;

            int itemIndex = selectEditable.SelectedIndex;
            if (itemIndex == -1)
                return false;
       
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 55323, groupIndex, itemIndex);
        }
    }

    class PictureSaturationListActor : GroupListPictureActor
    {
        /// <summary>
        /// Saturation presets are group 0 for every widget id.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
    }

    class PictureColorSaturationActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_SATURATION_COLOR_TEMPERATURE);
            // The spin value is treated as a percentage, so 50 becomes 0.5f before it is stored as
            // a Decimal item.
            setParameter.SetFloat((int)(WordDefine.OPT_PICTURE_SATURATION_COLOR_SATURATION), (int)(HwordDefine.FrameParameterType.Decimal), (float)value / 100.0f);
            return setParameter;
        }
    }

    class PictureTemperatureListActor : GroupListPictureActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // The temperature list reports group 1 only for the IDC_PictureTemperature widget; any
            // other id falls back to group 0.
            if (id == "IDC_PictureTemperature")
                return 1;
            return 0;
        }
    }

    class PictureColorTemperatureActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_SATURATION_COLOR_TEMPERATURE);
            // The cast to int drops the fraction toward zero, so 6500.9 is sent as 6500.
            setParameter.SetInt((int)(WordDefine.OPT_PICTURE_SATURATION_COLOR_TEMPERATURE), (int)(HwordDefine.FrameParameterType.Int), (int)(value));
            return setParameter;
        }
    }

    class PictureRecolorActor : GroupListPictureActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // Recolor presets are group 2 for IDC_PictureRecolor and group 0 otherwise.
            if (id == "IDC_PictureRecolor")
                return 2;
            return 0;
        }

        /// <summary>
        /// Repeats the base dispatch, then on success resets ColorSet on the shared PictureColor
        /// application property to null. A failed or skipped selection leaves that property as it
        /// was.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
            if (selectEditable == null)
                return false;

            int groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
                return false;

            int itemIndex = selectEditable.SelectedIndex;
            if (itemIndex == -1)
                return false;

            bool bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 
                                                                              55323, 
                                                                              groupIndex, itemIndex);
            if (bRet)
            {
                HwordColorProperty property = HwordApp.Instance.AppProperty.PictureColor;
                property.ColorSet = null;
            }
            return bRet;
        }
    }

    class RecolorNoneActor : HwordActionFrameActor
    {
    }

    class PictureOtherColorListActor : HwordColorPickerActor
    {
        public PictureOtherColorListActor()
            : base(FrameProperty.PROPERTY_PICTURE_COLOR)
        {
        }

        /// <summary>
        /// Convert color to a uint value.
        /// </summary>
        public uint PictureConvertFromColorToUInt32(System.Windows.Media.Color color)
        {
            // BitConverter reads these four bytes in machine byte order. On a little-endian
            // machine R lands in the lowest byte, so R=0x11, G=0x22, B=0x33, A=0xFF yields
            // 0xFF332211.
            byte[] colorBytes = new byte[] { color.R, color.G, color.B, color.A };
            return BitConverter.ToUInt32(colorBytes, 0);
        }

        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet parameter = new TalretecParameterSet(WordDefine.ACT_PICTURE_RECOLOR_OTHER_COLOR);
            // The ArgbValue color is packed by the method above, and its bits pass through an int
            // cast because SetUInt takes an int.
            parameter.SetUInt(WordDefine.OPT_ACTION_OTHER_COLOR_VALUE, (int)FrameParameterType.Int32, (int)PictureConvertFromColorToUInt32(colorInfo.ArgbValue));
            return parameter;
        }

        /// <summary>
        /// Replaces the action id with the recolor-other-color action, but only after base
        /// initialization succeeds. On failure it returns false and ActionId keeps whatever the
        /// base left.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                ActionId = WordDefine.ACT_PICTURE_RECOLOR_OTHER_COLOR;
                return true;
            }

            return false;
        }
    }

    class PictureBrightnessListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// IDC_Dark maps to group 1 and every other id to group 0. The chosen group and the
        /// selected item then go through OnRunGroupItem with this list's action id.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Dark")
                return 1;
            return 0;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            return OnRunGroupItem(args, 45641);
        }
    }

    class BrightnessNoneActor : HwordActionFrameActor
    {
    }

    class PictureBrightnessActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_BRIGHTNESS_CORRECTION_CONTRAST);
            // Same percentage scaling as saturation, so a brightness of -20 becomes -0.2f.
            setParameter.SetFloat((int)(WordDefine.OPT_PICTURE_BRIGHTNESS_CORRECTION), (int)(HwordDefine.FrameParameterType.Decimal), (float)value / 100.0f);
            return setParameter;
        }
    }

    class PictureContrastListActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // IDC_Low maps to group 1 and the rest to group 0, before the same OnRunGroupItem
            // dispatch as the brightness list.
            if (id == "IDC_Low")
                return 1;
            return 0;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            return OnRunGroupItem(args, 45642);
        }
    }

    class ContrastNoneActor : HwordActionFrameActor
    {
    }

    class PictureContrastActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_BRIGHTNESS_CORRECTION_CONTRAST);
            // Contrast uses the same set and the same division by 100 as brightness, only under
            // the contrast item.
            setParameter.SetFloat((int)(WordDefine.OPT_PICTURE_CORRECTION_CONTRAST), (int)(HwordDefine.FrameParameterType.Decimal), (float)value / 100.0f);
            return setParameter;
        }
    }

    class PictureCropActor : HwordActionFrameActor
    {
        /// <summary>
        /// Toast is cleared on every run and set to the crop hint only when the selected shape is
        /// not yet in crop mode. This keeps a hint from an earlier run from showing once crop mode
        /// is on. The base actor then runs the action.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;

            Toast = null;

            bool bCropMode = marker.IsShapeCropMode();
            if (!bCropMode)
            {
                Toast = HwordApp.StringManager.GetString("IDS_T_Crop", false);
            }

            return base.OnRun(args);
        }
    }

    class PictureRecolorDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        /// <summary>
        /// The recolor and effect option actors both open the picture tab of the object property
        /// workspace at the IDC_Correction zone.
        /// </summary>
        public PictureRecolorDlgActor()
        {
            TabIndex = (int)FrameWorkSpaceTabs.Picture;
            ZoneId = "IDC_Correction";
        }
    }

    class PictureEffectOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public PictureEffectOptionDlgActor()
        {
            TabIndex = (int)FrameWorkSpaceTabs.Picture;
            ZoneId = "IDC_Correction";
        }
    }

    class PictureCorrectionsActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            Button button = args.Sender as Button;
            if (button == null)
                return false;

            // A button id outside the three listed leaves colorType at -1, and that value is still
            // sent.
            int colorType = -1;
            switch (button.Id)
            {
                case "IDC_Grayscale":
                    colorType = (int)PictureCorrectMode.Grayscale;
                    break;
                case "IDC_BlackOrWhite":
                    colorType = (int)PictureCorrectMode.BlackAndWhite;
                    break;
                case "IDC_Sephia":
                    colorType = (int)PictureCorrectMode.FadedColor;
                    break;
                default:
                    break;
            }

            TalretecParameterSet setParameter = new TalretecParameterSet(15);
            setParameter.SetUInt(WordDefine.OPT_SHAPE_IMAGE_FORMAT_COLOR_TYPE, (int)HwordDefine.FrameParameterType.Int32, colorType);                   //设置为预设颜色类型

            bool run = frame.ExecuteSetAction(ActionId, setParameter);
            setParameter.Dispose();
            setParameter = null;

            return run;
        }
    }

    class PictureCropLeftActor : HwordNumberEditableActor
    {
        /// <summary>
        /// Each single-edge crop actor sends one value, converted with ConvertEmuToTwip, in the
        /// crop set. The double is narrowed to float before the conversion. Left is written to the
        /// ROTATEX item and top to ROTATEY.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            value = HwordUnitConverter.ConvertEmuToTwip((float)value);
            
            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP);
            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEX), (int)(HwordDefine.FrameParameterType.Point), (float)(value));
            return setParameter;
        }
    }

    class PictureCropTopActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            value = HwordUnitConverter.ConvertEmuToTwip((float)value);

            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP);
            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEY), (int)(HwordDefine.FrameParameterType.Point), (float)(value));
            return setParameter;
        }
    }

    class PictureCropRightActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            value = HwordUnitConverter.ConvertEmuToTwip((float)value);

            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP);
            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_RIGHT), (int)(HwordDefine.FrameParameterType.Point), (float)(value));
            return setParameter;
        }
    }

    class PictureCropBottomActor : HwordNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            value = HwordUnitConverter.ConvertEmuToTwip((float)value);

            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP);
            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_BOTTOM), (int)(HwordDefine.FrameParameterType.Point), (float)(value));
            return setParameter;
        }
    }

    class PictureCropAllDecreaseActor : HwordFrameActor
    {
        /// <summary>
        /// Reads all four edges from the spins next to the sender, steps each one down with
        /// CalcDecrease, and sends them together in one crop set. A missing frame or UI helper
        /// stops the run with false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return false;

            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP);
            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_BOTTOM), 
                                  (int)(HwordDefine.FrameParameterType.Point), 
                                  GetValue(args.Sender, "IDC_Bottom"));

            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP_LEFT), 
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Left"));

            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_RIGHT),
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Right"));

            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEY),   
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Top"));

            bool run = frame.ExecuteSetAction(ActionId, setParameter);
            setParameter.Dispose();
            setParameter = null;

            return run;
        }

        /// <summary>
        /// Walks up two parents from the sender and looks up the spin by id there, so the edge
        /// spins must sit under the sender's grandparent. Any missing link returns 0 for that edge,
        /// and the set is still sent.
        /// </summary>
        private float GetValue(Talretec.Controls.Views.View view, string id)
        {
            if (view == null)
                return 0;

            if (view.Parent == null)
                return 0;

            if (view.Parent.Parent == null)
                return 0;

            Talretec.Controls.Widgets.Spin spin = view.Parent.Parent.Find(id) as Talretec.Controls.Widgets.Spin;
            if (spin == null)
                return 0;

            string text = Talretec.Controls.UnitTypeConverter.ValueToString(spin.Value,
                                                                              spin.Unit,
                                                                              spin.BaseUnit,
                                                                              spin.Precision,
                                                                              spin.Ratio, null);
            double value = System.Convert.ToDouble(text);
            return HwordUnitConverter.ConvertEmuToTwip(HwordUtil.CalcDecrease(spin, value));
        }
    }

    class PictureCropAllIncreaseActor : HwordFrameActor
    {
        /// <summary>
        /// Mirrors the decrease actor, with CalcIncrease in place of CalcDecrease and without the
        /// UI helper check.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            TalretecParameterSet setParameter = new TalretecParameterSet(WordDefine.SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP);
            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_BOTTOM), 
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Bottom"));

            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP_LEFT), 
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Left"));

            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_RIGHT),
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Right"));

            setParameter.SetFloat((int)(WordDefine.OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEY),   
                                  (int)(HwordDefine.FrameParameterType.Point),
                                  GetValue(args.Sender, "IDC_Top"));

            bool run = frame.ExecuteSetAction(ActionId, setParameter);
            setParameter.Dispose();
            setParameter = null;

            return run;
        }

        private float GetValue(Talretec.Controls.Views.View view, string id)
        {
            if (view == null)
                return 0;

            if (view.Parent == null)
                return 0;

            if (view.Parent.Parent == null)
                return 0;

            Talretec.Controls.Widgets.Spin spin = view.Parent.Parent.Find(id) as Talretec.Controls.Widgets.Spin;
            if (spin == null)
                return 0;

            string text = Talretec.Controls.UnitTypeConverter.ValueToString(spin.Value,
                                                                              spin.Unit,
                                                                              spin.BaseUnit,
                                                                              spin.Precision,
                                                                              spin.Ratio, null);
            double value = System.Convert.ToDouble(text);
            return HwordUnitConverter.ConvertEmuToTwip(HwordUtil.CalcIncrease(spin, value));
        }
    }

    class PictureObjectPropertyDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        /// <summary>
        /// Opens the picture tab with empty zone and detail tab ids and a detail tab index of -1,
        /// unlike the correction-zone actors above.
        /// </summary>
        public PictureObjectPropertyDlgActor()
        {
            TabIndex = (int)FrameWorkSpaceTabs.Picture;
            ZoneId = "";
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }

    class PictureGlowListActor : HwordFrameActor
    {
        /// <summary>
        /// The glow list selection is sent as the item index in group 0 under the glow effect
        /// action.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            List list = args.Sender as List;
            if (list == null)
                return false;

            int nSelectedIndex = list.SelectedIndex;
            if (nSelectedIndex < 0)
                return false;

            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, WordDefine.ACT_OBJECT_PROPERTY_IMAGE_FORMAT_EFFECT_GLOW, 0, nSelectedIndex);
        }
    }

    class RelativeOriginalSizeActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            // A checked box sends 1 and an unchecked one sends 0. IsChecked.Value throws
            // InvalidOperationException when the state is null.
            int nIsRelativeOriginSize = checkable.IsChecked.Value ? 1 : 0;
            TalretecParameterSet setParameter = new TalretecParameterSet(SetId);
            setParameter.SetInt((int)(WordDefine.OPT_IMAGE_SIZE_RELATIVE_ORIGINAL_SIZE), (int)(HwordDefine.FrameParameterType.Int32), nIsRelativeOriginSize);

            bool run = frame.ExecuteSetAction(ActionId, setParameter);
            setParameter.Dispose();
            setParameter = null;

            return run;
        }
    }

    /// <summary>
    /// Import text from picture.
    /// </summary>
    class ImportCharactersFromPictureActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if(frame == null)
            {
                return false;
            }

            // Takes a bitmap handle for the selected image from the marker. This actor releases it
            // with DeleteObject once the OCR call returns, whether or not the import succeeded.
            nint imageHBITMAP = frame.Marker.GetSelectedImageBitmap();

            bool retValue = OcrManager.Instance.ImportTextFromBitmap(HwordApp.ControlEngine,
                                                                     imageHBITMAP);

            NativeMethods.DeleteObject(imageHBITMAP);

            return retValue;
        }
    }
}
