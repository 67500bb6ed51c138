/*
 * Defines the actors behind picture commands. Background removal asks the user before the image
 * has to be resized, and many of its mark and view commands need nothing beyond their base class.
 * Picture reset builds and runs its own action set when a button is pressed. The three save-as
 * actors each propose a default name plus a two-digit number from their own static counter. The
 * compress dialog maps nine checkboxes to engine keys.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;

namespace Hsl.Actor.Picture
{
    /// <summary>
    /// Declares no overrides and relies on HslActor.
    /// </summary>
    class ImagePathCropActor : HslActor
    {
        public ImagePathCropActor()
        {
        }
    }

    class BackgroundRemovalActor : HslActor
    {
        /// <summary>
        /// Returns false when there is no frame or UI helper. If the UI helper reports that the
        /// image must be resized first, the user is asked Yes/No, and any answer but Yes stops the
        /// command before base.OnExecute runs.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            var current = HslApp.Instance.Current;
            if (current == null)
            {
                return false;
            }

            var uiHelper = current.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            if (uiHelper.IsBackgroundRemovalNeedToResizeImage())
            {
                // The question text comes from a string resource key, and the window title is the
                // application name.
                var ret = MessageBox.Show(HslApp.ControlEngine, HslApp.ControlEngine.StringManager.GetString("IDS_BackgroundRemovalQuestionResizeImage"),
                    HslApp.ControlEngine.StringManager.AppName, MessageBox.ButtonStyle.YesNo, MessageBox.IconStyle.Question);
                if (ret != MessageBox.Result.Yes)
                {
                    return false;
                }
            }

            return base.OnExecute(set);
        }
    }

    /// <summary>
    /// This and the other background removal actors below declare no overrides.
    /// </summary>
    class BackgroundRemovalMarkAreasToKeepActor : HslActor
    {
        public BackgroundRemovalMarkAreasToKeepActor()
        {
        }
    }

    class BackgroundRemovalMarkAreasToRemoveActor : HslActor
    {
        public BackgroundRemovalMarkAreasToRemoveActor()
        {
        }
    }

    class BackgroundRemovalDeleteMarkActor : HslActor
    {
        public BackgroundRemovalDeleteMarkActor()
        {
        }
    }

    class BackgroundRemovalMarkViewActor : HslActor
    {
        public BackgroundRemovalMarkViewActor()
        {
        }
    }

    class BackgroundRemovalSourceViewActor : HslActor
    {
        public BackgroundRemovalSourceViewActor()
        {
        }
    }

    class BackgroundRemovalEditViewActor : HslActor
    {
        public BackgroundRemovalEditViewActor()
        {
        }
    }

    class BackgroundRemovalResultViewActor : HslActor
    {
        public BackgroundRemovalResultViewActor()
        {
        }
    }

    class BackgroundRemovalCloseAndDiscardChangesActor : HslActor
    {
        public BackgroundRemovalCloseAndDiscardChangesActor()
        {
        }
    }

    class BackgroundRemovalCloseAndKeepChangesActor : HslActor
    {
        public BackgroundRemovalCloseAndKeepChangesActor()
        {
        }
    }

    /// <summary>
    /// Passes HSL_PROPERTY_NONE to the color picker base.
    /// </summary>
    class BackgroundRemovalMarkForegroundColorActor : HslColorPickerActor
    {
        public BackgroundRemovalMarkForegroundColorActor()
            :base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }
    }

    class BackgroundRemovalMarkBackgroundColorActor : HslColorPickerActor
    {
        public BackgroundRemovalMarkBackgroundColorActor()
            :base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }
    }

    /// <summary>
    /// The thickness value is narrowed to a VT_R4 float under the mark thickness key.
    /// </summary>
    class BackgroundRemovalMarkThicknessActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var set = new TalretecParameterSet(SetId);
            set.SetFloat((uint)DefTalretec.HSCENE_BACKGROUNDREMOVALMARKTHICKNESS, (uint)WTYPE.VT_R4, (float)value);
            return set;
        }
    }

    class ResetPictureSizeActor : Shape.PictureSetOriginSizeActor
    {
        /// <summary>
        /// Runs only for a non-null args whose sender is a Button, and only when a frame exists. It
        /// builds a set with PICTURERESET = 1 and executes it with this actor's ActionId.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            if (!(args.Sender is Button))
            {
                return false;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var set = new TalretecParameterSet(SetId);
            set.SetUInt((uint)DefTalretec.HSCENE_PICTURERESET, (uint)WTYPE.VT_BOOL, 1);
            var success = frame.ExecuteSetAction(ActionId, set);
            // The set is disposed right after the action runs, and only the result is kept.
            set.Dispose();
            set = null;

            return success;
        }
    }

    class SavePictureDlgActor : HslActor
    {
        /// <summary>
        /// Counter for this class only. The other two save actors keep their own counters, so their
        /// numbers advance independently.
        /// </summary>
        private static int imageIndex = 1;

        /// <summary>
        /// Appends the counter to the default name without touching any extension. Example: "image"
        /// with the counter at 1 proposes "image01". The counter advances only when the dialog
        /// succeeds and returns a file name.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet set)
        {
            var defaultFileName = set.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING);

            defaultFileName = string.Format("{0}{1}", defaultFileName, imageIndex.ToString("D2"));
            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SaveImage, defaultFileName, out fileDialogInfo))
            {
                if (fileDialogInfo == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                if (fileDialogInfo.FileName == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                // The chosen path replaces the default name in the same key, for later steps to
                // read.
                set.SetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING, fileDialogInfo.FileName);

                imageIndex++;

                return (int)HslDef.HslError.HSL_ERROR_SUCCESS;
            }

            return (int)HslDef.HslError.HSL_ERROR_CANCEL;
        }
    }

    class InkSavePictureDlgActor : HslActor
    {
        /// <summary>
        /// Separate static counter, so ink picture numbers do not follow the other save actors.
        /// </summary>
        private static int inkImageIndex = 1;

        /// <summary>
        /// Uses the same name, dialog and counter steps as SavePictureDlgActor, with the ink
        /// counter.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet set)
        {
            var defaultFileName = set.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING);

            defaultFileName = string.Format("{0}{1}", defaultFileName, inkImageIndex.ToString("D2"));
            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SaveImage, defaultFileName, out fileDialogInfo))
            {
                if (fileDialogInfo == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                if (fileDialogInfo.FileName == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                set.SetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING, fileDialogInfo.FileName);

                inkImageIndex++;

                return (int)HslDef.HslError.HSL_ERROR_SUCCESS;
            }

            return (int)HslDef.HslError.HSL_ERROR_CANCEL;
        }
    }

    class SlidesToPictureDlgActor : HslActor
    {
        /// <summary>
        /// Static counter for this class only; it shares nothing with SavePictureDlgActor's field
        /// of the same name.
        /// </summary>
        private static int imageIndex = 1;

        protected override int OnModify(ref TalretecParameterSet set)
        {
            var defaultFileName = set.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING);

            defaultFileName = string.Format("{0}{1}", defaultFileName, imageIndex.ToString("D2"));
            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            // Uses the slide-to-image dialog type, otherwise following the same flow as the
            // picture save actors.
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SaveSlideToImage, defaultFileName, out fileDialogInfo))
            {
                if (fileDialogInfo == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                if (fileDialogInfo.FileName == null)
                {
                    return (int)HslDef.HslError.HSL_ERROR_CANCEL;
                }

                set.SetString((uint)HslDef.HslParameter.HSL_PARAMETER_STRING, fileDialogInfo.FileName);

                imageIndex++;

                return (int)HslDef.HslError.HSL_ERROR_SUCCESS;
            }

            return (int)HslDef.HslError.HSL_ERROR_CANCEL;
        }
    }

    class PictureCompressDlgActor : HslDlgActor
    {
        /// <summary>
        /// Maps dialog checkboxes 0 to 8 to nine compression keys as VT_BOOL, each from the dialog
        /// to the engine only.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            Talretec.Office.Dlg.ParameterSetConverter setConvert = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);
            setConvert.Add(0, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSSIZE, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(1, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSDPI96, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(2, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSDPI150, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(3, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSDPI220, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(4, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSDISCARD, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(5, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSDELETECROP, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(6, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSOPTIMIZEONCOMPOSITION, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(7, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSIMAGEEFFECTS, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(8, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_PICTURECOMPRESSINKDATA, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);

            return setConvert;
        }
    }
}
