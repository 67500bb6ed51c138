/*
 * Builds fill and outline commands for shapes and text from widget values: a percentage, an angle,
 * a color, gradient stops, a tab index or a chosen picture file. Each actor turns its value into a
 * nested TalretecParameterSet and either returns it to its base class or runs it on the current
 * HslFrame with ExecuteSetAction. The brush's own set sits under a key of an outer set, whose key
 * 40962 holds 1 in SolidBrushActor, 2 in the gradient actors and 4 in the hatch actors. Outline
 * variants wrap that same layout in a 32788 set stored under key 40971. Nested sets are disposed
 * once attached, and sets an actor executes itself are disposed after the call.
 */
using HslAppModule;
using System;
using System.Text;
using Hsl.Define;
using TalretecParameterSetModule;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// Clears the shared shape-color app property only after the base execution succeeds, so a
    /// failed run leaves the last chosen color in place.
    /// </summary>
    class FillEmptyActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool retValue = base.OnExecute(set);
            if (retValue)
            {
                HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_SHAPE_COLOR, null);
            }
            return retValue;
        }
    }

    class FillColorActor : HslColorButtonActor
    {
        /// <summary>
        /// Pairs the shape-color property, which FillEmptyActor clears, with the actor id
        /// FillEmpty, the same id FillTabActor runs for its first tab.
        /// </summary>
        public FillColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_SHAPE_COLOR, "FillEmpty")
        {
        }
    }

    class FillColorListActor : HslColorPickerActor
    {
        /// <summary>
        /// Binds the color picker to the same shape-color property as FillColorActor.
        /// </summary>
        public FillColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_SHAPE_COLOR)
        {
        }

    }

    class FillPictureDlgActor : HslActor
    {
        /// <summary>
        /// Returns 0 to abandon the command when there is no frame or no file was chosen, and 1
        /// once set holds the chosen picture.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet set)
        {
            if (HslApp.Instance.Current == null)
            {
                return 0;
            }

            // 使用HslFileDialogManager指定文件
            HslFileDialogManager.HslFileDialogInfo dialogInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(
                HslFileDialogManager.Type.Image, "", out dialogInfo, false, false, 0, null, null, null))
            {
                if (dialogInfo == null)
                {
                    return 0;
                }
            }

            if (dialogInfo.FileNames == null || dialogInfo.FileNames.Length == 0)
            {
                return 0;
            }

            // ParameterArray:FileName
            TalretecParameterArray array = new TalretecParameterArray(1);
            array.SetString(0, dialogInfo.FileName);
            // Key 28672 takes a one-element string array holding the chosen file, and key 28675
            // takes 1 or 0 from the dialog's IsIncludeDocument flag; InsertPictureClipboardActor
            // fills the same two keys.
            set.SetItemArray(28672, array);
            set.SetUInt(28675, 6, dialogInfo.IsIncludeDocument ? 1 : 0);

            // Release

            array.Dispose();
            array = null;

            return 1;
        }
    }

    class FillInsertClipartDlgActor : Hsl.Actor.Insert.InsertClipartDlgActor
    {
        
    }

    class InsertPictureClipboardActor : HslActor
    {
        /// <summary>
        /// Asks the frame, through action 40969, to fill a 16389 set with an image path under key
        /// 28673 and a type under key 28674. It then copies them into set under the keys
        /// FillPictureDlgActor uses: 28672 as a one-element array, and 28675.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet set)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            TalretecParameterSet dataProvider = new TalretecParameterSet(16389);
            if (!frame.ExecuteSetAction(40969, dataProvider))
            {
                // The provider is disposed on this early return as well as on success.
                dataProvider.Dispose();
                dataProvider = null;
                return 0;
            }

            string imageFilePath = dataProvider.GetString(28673);
            int imageType = dataProvider.GetUInt(28674);

            TalretecParameterArray array = new TalretecParameterArray(1);
            array.SetString(0, imageFilePath);
            set.SetItemArray(28672, array);
            // Here 28675 carries the image type reported by the frame, where the dialog path
            // writes its include-document flag.
            set.SetUInt(28675, 6, imageType);

            // Release
            dataProvider.Dispose();
            dataProvider = null;
            array.Dispose();
            array = null;
            return 1;
        }
    }

    class FillGradationListActor : HslSelectEditableActor
    {
        public FillGradationListActor() : base()
        {
            ParameterType = ParameterType.HSL_PARAMETERTYPE_GRADIENTCOLOR;
        }

        /// <summary>
        /// IDC_Bright gives group 0 and IDC_Dark gives group 1; any other id, or null, gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(String id)
        {
            if (id == null)
            {
                return -1;
            }
            switch (id)
            {
                case "IDC_Bright":
                    return 0;
                case "IDC_Dark":
                    return 1;
                default:
                    return -1;
            }
        }

    }

    class OutlineGradationListActor : HslSelectEditableActor
    {
        public OutlineGradationListActor() : base()
        {
            ParameterType = ParameterType.HSL_PARAMETERTYPE_OUTLINE_GRADIENTCOLOR;
        }

        /// <summary>
        /// Fetches the gradient set that the UI helper holds for this ParameterType at groupIndex
        /// and itemIndex. It wraps that set under key 40971 of a 32789 set, the same wrapper
        /// LineTabActor uses. A null at any step yields null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            var gradientSet = uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
            if (gradientSet == null)
                return null;

            TalretecParameterSet parameterSet = new TalretecParameterSet(32789);
            parameterSet.SetItemSet(40971, gradientSet);
            gradientSet.Dispose();
            gradientSet = null;
            return parameterSet;
        }
    }

   

    class FillTabActor : HslFrameActor
    {
        /// <summary>
        /// When true, each branch below uses its text variant: TextFillEmpty instead of FillEmpty,
        /// a third GetRecentBrush argument of 1, and action 45736 instead of 45448. It starts false
        /// and nothing in this class sets it.
        /// </summary>
        protected bool isTextTab = false;
        /// <summary>
        /// Applies the fill that matches the tab just selected. It returns false when the sender is
        /// not a Tab, no frame or UI helper exists, or the index has no handler.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;
            Tab _tab = args.Sender as Tab;
            if (_tab == null)
                return false;
            HslFrame _frame = HslApp.Instance.Current;
            if (_frame == null)
                return false;
            HslUIHelper _uiHelper = _frame.GetUIHelper();
            if (_uiHelper == null)
                return false;

            int index = _tab.SelectedIndex;
            if (index == 0) //单色填充
            {
                if (isTextTab)
                    return HslApp.ActorManager.Run("TextFillEmpty", null);
                else
                    return HslApp.ActorManager.Run("FillEmpty", null);
            }
            else if (index >= 1 && index <= 5) //预设 渐变 图案 图片 纹理
            {
                int type = -1;
                //HSL的填充类型以及顺序和WPS的不一致
                switch (index)
                {
                    case 3:
                        type = 4;
                        break;
                    case 4:
                        type = 3;
                        break;
                    case 5:
                        type = 6;
                        break;
                    default:
                        type = index;
                        break;
                }
                // The second argument is false here while LineTabActor passes true; the third
                // argument is 1 only for the text tab.
                TalretecParameterSet set = _uiHelper.GetRecentBrush(type, false, isTextTab ? 1 : 0);
                if (set == null)
                    return false;
                bool retValue = false;
                if (isTextTab)
                    retValue = _frame.ExecuteSetAction(45736, set);
                else
                    retValue = _frame.ExecuteSetAction(45448, set);
                // The brush set is disposed whether or not the action succeeded.
                set.Dispose();
                set = null;
                return retValue;
            }
            else if (index == 6)//自动 图表时使用
            {
                // The last tab acts only while a chart form is selected; otherwise control falls
                // through to return false.
                if (_uiHelper.GetSelectedChartForm() != -1)
                {
                    return HslApp.ActorManager.Run("ChartFillAuto", null);
                }
            }

            return false;

        }
    }

    class LineTabActor : HslFrameActor
    {
        /// <summary>
        /// As in FillTabActor, true switches each branch to its text variant: TextOutlineEmpty, a
        /// third GetRecentBrush argument of 1, and action 45739 instead of 45455.
        /// </summary>
        protected bool isTextTab = false;
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;
            Tab _tab = args.Sender as Tab;
            if (_tab == null)
                return false;
            HslFrame _frame = HslApp.Instance.Current;
            if (_frame == null)
                return false;
            HslUIHelper _uiHelper = _frame.GetUIHelper();
            if (_uiHelper == null)
                return false;

            int index = _tab.SelectedIndex;
            if (index == 0) //单色填充
            {
                if (isTextTab)
                    return HslApp.ActorManager.Run("TextOutlineEmpty", null);
                else
                    return HslApp.ActorManager.Run("OutlineEmpty", null);
            }
            else if (index >= 1 && index <= 2) //渐变 图案
            {
                // Unlike FillTabActor, the tab index goes to GetRecentBrush unchanged with true as
                // the second argument. The brush is wrapped under key 40971 of a 32789 set before
                // executing.
                TalretecParameterSet set = _uiHelper.GetRecentBrush(index, true, isTextTab ? 1 : 0);
                if (set == null)
                    return false;
                TalretecParameterSet parameterSet = new TalretecParameterSet(32789);
                parameterSet.SetItemSet(40971, set);
                bool retvalue = _frame.ExecuteSetAction(isTextTab ? 45739 : 45455, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
                return retvalue;
            }
            else if (index == 3)//自动 图表时使用
            {
                // Index 3 runs ChartLineAuto only while a chart form is selected.
                if (_uiHelper.GetSelectedChartForm() != -1)
                {
                    return HslApp.ActorManager.Run("ChartLineAuto", null);
                }
            }

            return false;
        }
    }




    class SolidBrushActor : HslNumberEditableActor
    {
        /// <summary>
        /// The editor value is a percentage scaled to a fraction, so 75 is stored as 0.75 under key
        /// 40961 of the 32783 set. That set goes under key 40963, with 1 at 40962.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet solidBrushSet = new TalretecParameterSet(32783);
            solidBrushSet.SetFloat(40961, 10, (float)(value / 100.0));
            set.SetItemSet(40963, solidBrushSet);
            set.SetUInt(40962, 6, 1);
            // Only the outer set leaves this method; the nested one is disposed once attached.
            solidBrushSet.Dispose();
            solidBrushSet = null;
            return set;
        }
    }

    class OutlineSolidBrushActor : HslNumberEditableActor
    {
        /// <summary>
        /// Uses the same 32783 set and percent scaling as SolidBrushActor, so 40 in the editor
        /// gives 0.4. The set is nested in a 32788 set stored under key 40971.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var retValue = new TalretecParameterSet(SetId);

            var outlineset = new TalretecParameterSet(32788);
            var solidBrushSet = new TalretecParameterSet(32783);

            solidBrushSet.SetFloat(40961, 10, (float)(value / 100.0));

            outlineset.SetItemSet(40963, solidBrushSet);
            outlineset.SetUInt(40962, 6, 1);

            retValue.SetItemSet(40971, outlineset);

            // Both inner sets are disposed after attaching, innermost first, and only retValue is
            // returned.
            solidBrushSet.Dispose();
            solidBrushSet = null;

            outlineset.Dispose();
            outlineset = null;

            return retValue;
        }
    }

    /// <summary>
    /// Inherits SolidBrushActor unchanged; only the type name differs.
    /// </summary>
    class TextFillSolidBrushActor : SolidBrushActor
    {

    }

    class TextOutlineSolidBrushActor : OutlineSolidBrushActor
    {
    }

    class GradientBrushAngleActor : HslNumberEditableActor
    {
        /// <summary>
        /// The angle is stored unscaled, unlike the percentage editors, so 45 becomes 45.0 under
        /// key 40962 of the 32785 set, with 2 at the outer 40962.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet gradientBrushSet = new TalretecParameterSet(32785);
            gradientBrushSet.SetFloat(40962, 10, (float)value);
            set.SetItemSet(40964, gradientBrushSet);
            set.SetUInt(40962, 6, 2);
            gradientBrushSet.Dispose();
            gradientBrushSet = null;
            return set;
        }
    }

    class OutlineGradientBrushAngleActor : HslNumberEditableActor
    {
        /// <summary>
        /// Uses the same unscaled angle and 32785 set as GradientBrushAngleActor, one level deeper
        /// inside a 32788 set under key 40971.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            var retValue = new TalretecParameterSet(SetId);
            var outlinePropSet = new TalretecParameterSet(32788);
            var gradientBrushSet = new TalretecParameterSet(32785);

            gradientBrushSet.SetFloat(40962, 10, (float)value);

            outlinePropSet.SetItemSet(40964, gradientBrushSet);
            outlinePropSet.SetUInt(40962, 6, 2);

            retValue.SetItemSet(40971, outlinePropSet);

            gradientBrushSet.Dispose();
            gradientBrushSet = null;

            outlinePropSet.Dispose();
            outlinePropSet = null;

            return retValue;

        }
    }

    class GradientStopActor : HslFrameActor
    {
        /// <summary>
        /// Holds the action run with the assembled stops. It is 45448 here, the action FillTabActor
        /// runs for shape fills, and 45736 in TextFillGradientStopActor.
        /// </summary>
        protected int actionId = -1;
        public GradientStopActor()
        {
            actionId = 45448;
        }
        /// <summary>
        /// Rebuilds the whole stop list from the slider on each run and executes it on the current
        /// frame. A missing frame, or a sender that is not a GradationSlider, returns false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            GradationSlider gradationSlider = args.Sender as GradationSlider;
            if (gradationSlider == null)
                return false;

            TalretecParameterSet set = new TalretecParameterSet(SetId);

            TalretecParameterSet gradientBrushSet = new TalretecParameterSet(32785);
            GradientStopData[] gradientStopDatas = gradationSlider.GetGradientStops();

            // The array is sized to the slider's stop count and gets one 32784 set per stop.
            TalretecParameterArray gradientStopArray = new TalretecParameterArray(gradientStopDatas.Length);
            for (int i = 0; i < gradientStopDatas.Length; i++)
            {
                var offset = gradientStopDatas[i].Offset;
                // Alpha arrives as a percentage and is stored as a fraction, so 80 becomes 0.8;
                // the offset is only cast to float.
                var alpha = gradientStopDatas[i].Alpha / 100f;
                var colorValue = ParameterSetUtil.ToColorParameterSet(gradientStopDatas[i].ColorInfo);
                TalretecParameterSet gradientStopSet = new TalretecParameterSet(32784);
                gradientStopSet.SetItemSet(40961, colorValue);
                gradientStopSet.SetFloat(40962, 10, alpha);
                gradientStopSet.SetFloat(40963, 10, (float)offset);
                gradientStopArray.SetItemSet(i, gradientStopSet);

                // The color and per-stop sets are disposed inside the loop once the stop is placed
                // in the array.
                colorValue.Dispose();
                colorValue = null;

                gradientStopSet.Dispose();
                gradientStopSet = null;
            }

            gradientBrushSet.SetItemArray(40968, gradientStopArray);
            set.SetItemSet(40964, gradientBrushSet);
            set.SetUInt(40962, 6, 2);

            // The array and the nested sets are disposed only after the action has run, with the
            // outer set last.
            var retValue = frame.ExecuteSetAction(actionId, set);

            gradientStopArray.Dispose();
            gradientStopArray = null;

            gradientBrushSet.Dispose();
            gradientBrushSet = null;

            set.Dispose();
            set = null;

            return retValue;

        }
    }

    class OutlineGradientStopActor : HslFrameActor
    {
        /// <summary>
        /// Builds the same stop array as GradientStopActor. It wraps the gradient in a 32788 set
        /// under key 40971 and runs the ActionId property instead of an actionId field.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            GradationSlider gradationSlider = args.Sender as GradationSlider;
            if (gradationSlider == null)
                return false;

            TalretecParameterSet set = new TalretecParameterSet(SetId);

            TalretecParameterSet outlineSet = new TalretecParameterSet(32788);
            TalretecParameterSet gradientBrushSet = new TalretecParameterSet(32785);

            GradientStopData[] gradientStopDatas = gradationSlider.GetGradientStops();

            TalretecParameterArray gradientStopArray = new TalretecParameterArray(gradientStopDatas.Length);
            for (int i = 0; i < gradientStopDatas.Length; i++)
            {
                var offset = gradientStopDatas[i].Offset;
                var alpha = gradientStopDatas[i].Alpha / 100f;
                var colorValue = ParameterSetUtil.ToColorParameterSet(gradientStopDatas[i].ColorInfo);
                TalretecParameterSet gradientStopSet = new TalretecParameterSet(32784);
                gradientStopSet.SetItemSet(40961, colorValue);
                gradientStopSet.SetFloat(40962, 10, alpha);
                gradientStopSet.SetFloat(40963, 10, (float)offset);
                gradientStopArray.SetItemSet(i, gradientStopSet);

                colorValue.Dispose();
                colorValue = null;

                gradientStopSet.Dispose();
                gradientStopSet = null;

            }

            gradientBrushSet.SetItemArray(40968, gradientStopArray);
            outlineSet.SetItemSet(40964, gradientBrushSet);
            outlineSet.SetUInt(40962, 6, 2);
            set.SetItemSet(40971, outlineSet);

            var retValue = frame.ExecuteSetAction(ActionId, set);

            gradientStopArray.Dispose();
            gradientStopArray = null;

            gradientBrushSet.Dispose();
            gradientBrushSet = null;

            outlineSet.Dispose();
            outlineSet = null;

            set.Dispose();
            set = null;

            return retValue;
        }
    }

    class TextFillGradientStopActor : GradientStopActor
    {
        /// <summary>
        /// Only the action differs from GradientStopActor: 45736, the action FillTabActor runs for
        /// its text tab.
        /// </summary>
        public TextFillGradientStopActor()
        {
            actionId = 45736;
        }

    }

    class GradientBrushRotateWithShapeActor : HslFrameActor
    {
        /// <summary>
        /// Writes the check box state as 1 or 0 under key 40967 of a 32785 set, with 2 at the outer
        /// 40962, and runs action 45448.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            Check check = args.Sender as Check;
            if (check == null)
                return false;

            TalretecParameterSet set = new TalretecParameterSet(SetId);

            TalretecParameterSet gradientBrushSet = new TalretecParameterSet(32785);
            gradientBrushSet.SetUInt(40967, 6, check.IsChecked.Value ? 1 : 0);

            set.SetItemSet(40964, gradientBrushSet);
            set.SetUInt(40962, 6, 2);
            var retValue = frame.ExecuteSetAction(45448, set);

            gradientBrushSet.Dispose();
            gradientBrushSet = null;

            set.Dispose();
            set = null;

            return retValue;

        }
        
    }

    class HatchForegroundColorListActor : HslColorPickerActor
    {
        /// <summary>
        /// HSL_PROPERTY_NONE ties this picker to no shared app property, unlike the fill and
        /// outline color pickers.
        /// </summary>
        public HatchForegroundColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }

        /// <summary>
        /// The foreground color goes under key 40962 of the 32786 hatch set, while the background
        /// picker uses 40963. A null color yields no set.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            if (colorInfo == null)
                return null;

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet hatchBrushSet = new TalretecParameterSet(32786);
            TalretecParameterSet colorValue = ParameterSetUtil.ToColorParameterSet(colorInfo);

            hatchBrushSet.SetItemSet(40962, colorValue);
            set.SetUInt(40962, 6, 4);
            set.SetItemSet(40965, hatchBrushSet);

            colorValue.Dispose();
            colorValue = null;

            hatchBrushSet.Dispose();
            hatchBrushSet = null;

            return set;
        }
    }

    class HatchForegroundAlphaActor : HslNumberEditableActor
    {
        /// <summary>
        /// Foreground alpha is a percentage scaled to a fraction under key 40964 of the 32786 set,
        /// so 30 becomes 0.3; background alpha uses 40965.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(SetId);

            TalretecParameterSet hatchBrushSet = new TalretecParameterSet(32786);
            hatchBrushSet.SetFloat(40964, 10, (float)(value / 100.0));

            set.SetItemSet(40965, hatchBrushSet);
            set.SetUInt(40962, 6, 4);

            hatchBrushSet.Dispose();
            hatchBrushSet = null;

            return set;
        }
    }

    class HatchBackgroundColorListActor : HslColorPickerActor
    {
        public HatchBackgroundColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {


        }

        /// <summary>
        /// Identical to the foreground picker except that the color lands under key 40963.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            if (colorInfo == null)
                return null;

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet hatchBrushSet = new TalretecParameterSet(32786);
            TalretecParameterSet colorValue = ParameterSetUtil.ToColorParameterSet(colorInfo);

            hatchBrushSet.SetItemSet(40963, colorValue);
            set.SetUInt(40962, 6, 4);
            set.SetItemSet(40965, hatchBrushSet);

            colorValue.Dispose();
            colorValue = null;

            hatchBrushSet.Dispose();
            hatchBrushSet = null;

            return set;
        }
    }

    class HatchBackgroundAlphaActor : HslNumberEditableActor
    {
        /// <summary>
        /// Same as HatchForegroundAlphaActor except that the fraction goes under key 40965, which
        /// is also the outer key holding the hatch set.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet hatchBrushSet = new TalretecParameterSet(32786);
            hatchBrushSet.SetFloat(40965, 10, (float)(value / 100.0));

            set.SetItemSet(40965, hatchBrushSet);
            set.SetUInt(40962, 6, 4);

            hatchBrushSet.Dispose();
            hatchBrushSet = null;
            return set;
        }
    }
}
