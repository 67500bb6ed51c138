/*
 * Applies a fill choice from a tab control to the current selection, and the selection type picks
 * between two tab numberings. For a shape selection, tabs 0 and 5 run other registered actors by
 * name and tabs 1 to 4 apply a recent brush. For any other selection, tabs 0 and 1 run other
 * actors, and tabs 2 to 4 build a gradient, pattern or picture fill here and send it through the
 * active frame.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Office.Util;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
    internal class FillTabActor : HwordFrameActor
    {

        #region 构造函数
        public FillTabActor() { }
        #endregion

        #region 重载方法
        /// <summary>
        /// 主方法
        /// </summary>
        /// <param name="args"></param>
        protected override bool OnRun(RunEventArgs args)
        {
            // Without args or a Tab sender there is no selected tab index to act on, so the run
            // reports false.
            if (args == null)
            {
                return false;
            }

            Tab tab = args.Sender as Tab;
            if (tab == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            // The selection type decides which of the two tab numberings the index belongs to.
            SelectionType type = marker.GetSelectionType();
            int index = tab.SelectedIndex;

            if (type == SelectionType.SEL_SHAPE)
            {
                if (index == 0)
                {
                    return HwordApp.ActorManager.Run("FillEmptyWS");
                }
                else if (index >= 1 && index <= 4)
                {
                    // Tabs 3 and 4 swap before the brush lookup, so tab 3 asks the helper for
                    // recent brush 4 and tab 4 for brush 3; tabs 1 and 2 pass through unchanged.
                    if (index == 3)
                    {
                        index = 4;
                    }
                    else if (index == 4)
                    {
                        index = 3;
                    }

                    HwordUIHelper helper = HwordFrame.GetUIHelper();
                    // The second argument is false here, whereas the outline tab actor passes true
                    // for the same call. A missing brush makes the run report false.
                    ParameterSet recentBrushParameterSet = helper.GetRecentBrush(index, false);
                    if (recentBrushParameterSet == null)
                    {
                        return false;
                    }

                    bool ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SET_FILLING_PARAMETERSET, recentBrushParameterSet);
                    // The brush set is sent as the whole filling parameter set and disposed after
                    // the action returns.
                    recentBrushParameterSet.Dispose();
                    recentBrushParameterSet = null;
                    return ret;
                }
                else if (index == 5)
                {
                    // Tab 5 hands off to the ChartFillAuto actor; any other index on a shape
                    // selection falls through to the final false.
                    return HwordApp.ActorManager.Run("ChartFillAuto");
                }
            }
            else
            {
                // Tabs 0 and 1 run the FillEmptyWS and FillColorWS actors, tabs 2 to 4 are built
                // here, and any other index reports false.
                switch (index)
                {
                    case 0:
                        return HwordApp.ActorManager.Run("FillEmptyWS");
                    case 1:
                        return HwordApp.ActorManager.Run("FillColorWS");
                    case 2:
                        return OnRunGradiantFill(frame);
                    case 3:
                        return OnRunPatternFill(frame);
                    case 4:
                        return OnRunPictureFill(frame);
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the stored workspace fill gradient property, read as a ParameterSet, with the
        /// workspace gradient action; a property of another type arrives as null.
        /// </summary>
        private bool OnRunGradiantFill(HwordFrame frame)
        {
            ParameterSet parameterSet = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT) as ParameterSet;
            return frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_FILL_WORKSPACE_GRAD_INFO, parameterSet);
        }

        /// <summary>
        /// 处理背景图形填充的属性
        /// </summary>
        /// <returns></returns>
        private bool OnRunPatternFill(HwordFrame frame)
        {
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            // The current background fore color is read from the UI helper with -1, -1 and
            // converted to a ColorInfo, which becomes color 2 of the back color set.
            ParameterSet colorParameterSet = helper.GetParameterSet(ParameterType.TYPE_BACKGROUND_FORECOLOR, -1, -1);
            ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(colorParameterSet);

            ParameterSet valueParameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILLPATTER_INFO);
            ParameterSet backColorParameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
            // The back color set is marked with the background scheme color index, then nested
            // under the pattern's back-color key.
            backColorParameterSet.SetUInt(talretecColor.PARA_SCHEMECOLOR_INDEX, talretecCoreParameterSet.UINT32, (uint)talretecColor.SCHEMECLR.talretecSCHEMECLR_BKGROUND);
            backColorParameterSet.SetItemSet(talretecColor.PARA_COLOR2, Hword.Util.HwordParameterSetUtil.ToColorParameterSet(colorInfo));

            valueParameterSet.SetItemSet(talretecShapeCoreParameterSet.BGFILL_NPATTERN_BACK, backColorParameterSet);

            bool ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SHAPE_FILL_NPATTERN_BG, valueParameterSet);
            // Both sets built here are disposed after the action returns.
            valueParameterSet.Dispose();
            valueParameterSet = null;
            backColorParameterSet.Dispose();
            backColorParameterSet = null;
            return ret;
        }

        private bool OnRunPictureFill(HwordFrame frame)
        {
            // The stored texture index is unboxed with an int cast, which throws if the property
            // is null or holds another type.
            int index = (int)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_PATTER_FIIL_INDEX);
            ParameterSet tempSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILLPICTURE);
            // The resource site turns that index into an image path, sent as the picture resource
            // path of a background picture set.
            string tempPath = HwordApp.Instance.UIEngineResSite.GetTextureImage(index);
            tempSet.SetString(talretecShapeCoreParameterSet.BGFILL_PICTURE_RESPATH, tempPath);
            bool ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SHAPE_FILL_BGRESPATH, tempSet);
            tempSet.Dispose();
            tempSet = null;
            return ret;
        }
        #endregion
    }

}
