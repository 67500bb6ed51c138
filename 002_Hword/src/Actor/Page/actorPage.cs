/*
 * Applies the background fills chosen in the fill UI to the active frame. BackgroundFillTabActor
 * rebuilds a fill from values saved in the application properties, picked by the selected tab. The
 * preset, direction, pattern, color, texture and picture actors work the other way: they write the
 * new choice into those same properties and send a parameter set to the frame right away. So a
 * later tab switch restores what was last picked. Every set created here with id 114 is disposed
 * once ExecuteSetAction has returned.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;
using Hword.Util;

namespace Hword.Actor.Page
{
    /// <summary>
    /// [액터] 배경 채우기 탭 선택시 선택한 채우기 종류를 적용.
    /// </summary>
    class BackgroundFillTabActor : HwordFrameActor
    {
        /// <summary>
        /// Dispatches on the tab's SelectedIndex. Index 0 runs the "BackgroundFillEmpty" actor, and
        /// 1 to 4 build solid, gradient, pattern and picture fills from the saved properties. Any
        /// other index returns false and changes nothing. For example, selecting index 2 resends
        /// the stored gradient preset index, type and direction.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // Only a Tab sender carries the selected index, so any other sender ends the run with
            // false.
            Tab tab = args.Sender as Tab;
            if (tab == null)
            {
                return false;
            }

            // The active frame is read once and handed to every fill helper, so all of them act on
            // the same frame.
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;

            switch (tab.SelectedIndex)
            {
                case 0:
                    // The empty case goes through the actor manager with no arguments and returns
                    // whatever that actor reports.
                    return HwordApp.ActorManager.Run("BackgroundFillEmpty", null);
                case 1:
                    return OnRunSolidFill(hwordFrame);
                case 2:
                    return OnRunGradiantFill(hwordFrame);
                case 3:
                    return OnRunPatternFill(hwordFrame);
                case 4:
                    return OnRunPictureFill(hwordFrame);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sends the stored workspace fill color set unchanged through action 54416. A missing
        /// property, or one that is not a parameter set, gives false before anything runs.
        /// </summary>
        private bool OnRunSolidFill(HwordFrame frame)
        {
            object colorProperty = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_COLOR);
            if (colorProperty == null)
            {
                return false;
            }

            TalretecParameterSet colorSet = colorProperty as TalretecParameterSet;
            if (colorSet == null)
            {
                return false;
            }

            // This set comes from the property store rather than being created here, and unlike
            // the sets built below it is not disposed.
            return frame.ExecuteSetAction(54416, colorSet);
        }

        /// <summary>
        /// Rebuilds a whole fill set from the three saved gradient properties, with items 513 to
        /// 515 holding preset index, type and direction. Item 512 is the same item that
        /// OnRunPictureFill fills from a FillType, and here it gets 4.
        /// </summary>
        private bool OnRunGradiantFill(HwordFrame frame)
        {
            // Each property is unboxed by a direct cast, so it must already hold an int or the
            // matching enum; a null value makes the cast throw instead of returning false.
            int gradientIndex = (int)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX);
            HwordCoreDef.GradientType gradientType = (HwordCoreDef.GradientType)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE);
            HwordCoreDef.GradientDirection gradientDirection = (HwordCoreDef.GradientDirection)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION);

            // Every set built for a background fill in this file uses id 114, whichever fill kind
            // it carries.
            TalretecParameterSet set = new TalretecParameterSet(114);
            set.SetInt(512, 2, 4);
            set.SetUInt(513, 9, gradientIndex);
            set.SetUInt(514, 9, (int)gradientType);
            set.SetUInt(515, 9, (int)gradientDirection);

            // The result is kept in a local so the set can be disposed before returning.
            bool result = frame.ExecuteSetAction(54417, set);

            set.Dispose();
            set = null;

            return result;
        }

        /// <summary>
        /// Sends the saved pattern index in item 517 and the saved foreground and background color
        /// sets in items 518 and 519, with item 512 set to 1.
        /// </summary>
        private bool OnRunPatternFill(HwordFrame frame)
        {
            int patternIndex = (int)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_INDEX);
            object foreground = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_FOREGROUND_COLOR);
            // The as cast yields null when the stored value is not a parameter set, and that value
            // is passed on to SetItemSet as it is.
            TalretecParameterSet foregroundSet = foreground as TalretecParameterSet;
            object background = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_BACKGROUND_COLOR);
            TalretecParameterSet backgroundSet = background as TalretecParameterSet;

            TalretecParameterSet set = new TalretecParameterSet(114);
            set.SetInt(512, 2, 1);
            set.SetUInt(517, 9, patternIndex);
            set.SetItemSet(518, foregroundSet);
            set.SetItemSet(519, backgroundSet);

            bool result = frame.ExecuteSetAction(54417, set);

            set.Dispose();
            set = null;

            return result;
        }

        /// <summary>
        /// Prefers the saved texture path, then the saved image path, and otherwise uses texture 0
        /// from the resource site. The chosen path decides whether item 520 (texture) or item 521
        /// (image) is filled, and which FillType goes into item 512.
        /// </summary>
        private bool OnRunPictureFill(HwordFrame frame)
        {
            // BackgroundFillTextureListActor and BackgroundFillPictureDlgActor each clear the
            // other path property when they save theirs. That is how the choice made last wins
            // here.
            string texturePath = (string)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_TEXTURE_PATH);
            string imagePath = (string)HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_IMAGE_PATH);

            TalretecParameterSet set = new TalretecParameterSet(114);
            HwordCoreDef.FillType fillType;

            if (texturePath != string.Empty)
            {
                fillType = HwordCoreDef.FillType.FILL_TEXTURE;
                set.SetString(520, texturePath);
            }
            else if (imagePath != string.Empty)
            {
                fillType = HwordCoreDef.FillType.FILL_PICTURE;
                set.SetString(521, imagePath);
            }
            else
            {
                // 지정된 질감이나 그림이 없으면 첫번째 질감을 사용.
                fillType = HwordCoreDef.FillType.FILL_TEXTURE;
                texturePath = HwordApp.Instance.UIEngineResSite.GetTextureImage(0);
                set.SetString(520, texturePath);
            }

            // The fill type is written after the branch so that all three cases share one
            // assignment of item 512.
            set.SetInt(512, 2, (int)fillType);

            bool result = frame.ExecuteSetAction(54417, set);

            set.Dispose();
            set = null;

            return result;
        }
    }

    /// <summary>
    /// [액터] 그라데이션 프리셋 선택시 배경에 적용.
    /// </summary>
    class BackgroundFillGradientPresetActor : HwordFrameActor
    {
        /// <summary>
        /// Saves the clicked gradient preset index in the application property before sending it,
        /// so a later switch to the gradient tab rebuilds the same preset. Only item 513 is sent,
        /// through action 54419 rather than the full fill action 54417.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return false;
            }

            List list = args.Sender as List;
            // A list without an Id is treated like no list at all.
            if (list == null || list.Id == null)
            {
                return false;
            }

            // A negative index means nothing is selected; that case returns false without touching
            // the stored property.
            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(114);
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX, selectedIndex);
            set.SetUInt(513, 9, selectedIndex);

            bool result = hwordFrame.ExecuteSetAction(54419, set);

            set.Dispose();
            set = null;

            return result;
        }
    }

    /// <summary>
    /// [액터] 그라데이션 종류와 방향 선택시 배경에 적용.
    /// </summary>
    class BackgroundFillGradientDirectionActor : HwordFrameActor
    {
        /// <summary>
        /// Maps the selected cell of the direction gallery to a gradient type and direction, saves
        /// both as application properties, and sends only items 514 and 515 through action 54420.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return false;
            }

            List list = args.Sender as List;
            if (list == null || list.Id == null)
            {
                return false;
            }

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
            {
                return false;
            }

            HwordCoreDef.GradientType gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
            HwordCoreDef.GradientDirection gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_LEFT;

            // Index 0 (via default) to 5 give linear, circle and rectangle, each at upper left and
            // then upper right, and 6 to 11 repeat that order for lower left and lower right.
            // Indexes 12 to 15 are linear top, bottom, left and right, and 16 and 17 are circle
            // and rectangle at top. For example, index 8 gives circle, lower left, and anything
            // above 17 falls back to linear upper left.
            switch (selectedIndex)
            {
                case 1:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_RIGHT;
                    break;
                case 2:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_CIRCLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_LEFT;
                    break;
                case 3:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_CIRCLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_RIGHT;
                    break;
                case 4:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_RECTANGLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_LEFT;
                    break;
                case 5:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_RECTANGLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_RIGHT;
                    break;
                case 6:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LOWER_LEFT;
                    break;
                case 7:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LOWER_RIGHT;
                    break;
                case 8:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_CIRCLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LOWER_LEFT;
                    break;
                case 9:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_CIRCLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LOWER_RIGHT;
                    break;
                case 10:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_RECTANGLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LOWER_LEFT;
                    break;
                case 11:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_RECTANGLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LOWER_RIGHT;
                    break;
                case 12:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_TOP;
                    break;
                case 13:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_BOTTOM;
                    break;
                case 14:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_LEFT;
                    break;
                case 15:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_RIGHT;
                    break;
                case 16:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_CIRCLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_TOP;
                    break;
                case 17:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_RECTANGLE;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_TOP;
                    break;
                default:
                    gradientType = HwordCoreDef.GradientType.GRADIENT_LINEAR;
                    gradientDirection = HwordCoreDef.GradientDirection.LINEAR_UPPER_LEFT;
                    break;
            }

            TalretecParameterSet set = new TalretecParameterSet(114);
            // The properties are written before the action runs, so they keep the new choice even
            // if the action returns false.
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE, gradientType);
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION, gradientDirection);
            set.SetUInt(514, 9, (int)gradientType);
            set.SetUInt(515, 9, (int)gradientDirection);

            bool result = hwordFrame.ExecuteSetAction(54420, set);

            set.Dispose();
            set = null;

            return result;
        }
    }

    /// <summary>
    /// [액터] 무늬 프리셋 선택시 배경에 적용.
    /// </summary>
    class BackgroundFillPatternPresetActor : HwordFrameActor
    {
        /// <summary>
        /// Switches to a pattern fill with the clicked pattern. It keeps whatever foreground and
        /// background color items the current background fill already has.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return false;
            }

            List list = args.Sender as List;
            if (list == null)
            {
                return false;
            }

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // The current fill comes from the UI helper with -1, -1, and only its items 518 and
            // 519 are copied from it.
            TalretecParameterSet currentSet = uiHelper.GetParameterSet(ParameterType.BackgroundFill, -1, -1);
            if (currentSet == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(114);
            set.SetInt(512, 2, 1);

            // Patterns are one-based here: list index 0 becomes pattern 1 and index 4 becomes 5.
            // No selection (-1) also falls back to pattern 1.
            int patternIndex = 1;
            if (list.SelectedIndex >= 0)
            {
                patternIndex = list.SelectedIndex + 1;
            }

            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_INDEX, patternIndex);
            set.SetUInt(517, 9, patternIndex);

            // Colors are copied only when present, so the new set may lack item 518 or 519.
            if (currentSet.ItemExist(518))
            {
                TalretecParameterSet foregroundSet = currentSet.GetItemSet(518);
                set.SetItemSet(518, foregroundSet);
                // The fetched color set is disposed as soon as SetItemSet has been called with it,
                // so it must not be used after this point.
                foregroundSet.Dispose();
                foregroundSet = null;
            }

            if (currentSet.ItemExist(519))
            {
                TalretecParameterSet backgroundSet = currentSet.GetItemSet(519);
                set.SetItemSet(519, backgroundSet);
                backgroundSet.Dispose();
                backgroundSet = null;
            }

            bool result = hwordFrame.ExecuteSetAction(54417, set);

            set.Dispose();
            set = null;

            return result;
        }
    }

    /// <summary>
    /// [액터] 무늬 색 선택시 배경에 적용.
    /// </summary>
    class BackgroundFillPatternForegroundColorListActor : HwordColorPickerActor
    {
        /// <summary>
        /// Hands the pattern foreground color property id to the base color picker.
        /// </summary>
        public BackgroundFillPatternForegroundColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_FOREGROUND_COLOR)
        {
        }

        /// <summary>
        /// Builds a pattern fill set whose item 518 is the picked color. The pattern index (517,
        /// default 1) and background color (519) come from the current fill. Returns null when
        /// there is no helper or current fill, and otherwise a newly created set for the base
        /// class.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            TalretecParameterSet currentSet = uiHelper.GetParameterSet(ParameterType.BackgroundFill, -1, -1);
            if (currentSet == null)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(114);
            set.SetInt(512, 2, 1);

            int patternIndex = 1;
            if (currentSet.ItemExist(517))
            {
                // The stored pattern index is reused as it is, unlike
                // BackgroundFillPatternPresetActor, which adds one to a list index.
                patternIndex = currentSet.GetUInt(517);
            }
            set.SetUInt(517, 9, patternIndex);

            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            set.SetItemSet(518, colorSet);
            colorSet.Dispose();
            colorSet = null;

            if (currentSet.ItemExist(519))
            {
                TalretecParameterSet backgroundSet = currentSet.GetItemSet(519);
                set.SetItemSet(519, backgroundSet);
                backgroundSet.Dispose();
                backgroundSet = null;
            }

            return set;
        }

        /// <summary>
        /// Only defers to the base implementation.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSet set)
        {
            base.OnSaveColorSet(set);
        }
    }

    /// <summary>
    /// [액터] 무늬 배경색 선택시 배경에 적용.
    /// </summary>
    class BackgroundFillPatternBackgroundColorListActor : HwordColorPickerActor
    {
        public BackgroundFillPatternBackgroundColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_BACKGROUND_COLOR)
        {
        }

        /// <summary>
        /// Mirrors the foreground actor with the items swapped: the picked color goes to item 519,
        /// and the existing foreground in 518 is kept.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            TalretecParameterSet currentSet = uiHelper.GetParameterSet(ParameterType.BackgroundFill, -1, -1);
            if (currentSet == null)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(114);
            set.SetInt(512, 2, 1);

            int patternIndex = 1;
            if (currentSet.ItemExist(517))
            {
                patternIndex = currentSet.GetUInt(517);
            }
            set.SetUInt(517, 9, patternIndex);

            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            set.SetItemSet(519, colorSet);
            colorSet.Dispose();
            colorSet = null;

            if (currentSet.ItemExist(518))
            {
                TalretecParameterSet foregroundSet = currentSet.GetItemSet(518);
                set.SetItemSet(518, foregroundSet);
                foregroundSet.Dispose();
                foregroundSet = null;
            }

            return set;
        }
    }

    /// <summary>
    /// [액터] 질감 선택시 배경에 적용.
    /// </summary>
    class BackgroundFillTextureListActor : HwordFrameActor
    {
        /// <summary>
        /// Turns the clicked index into a texture file path through the resource site, using index
        /// 0 when nothing is selected. It saves that path, clears the image path property, and
        /// sends item 520 with item 512 set to 2.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return false;
            }

            List list = args.Sender as List;
            if (list == null)
            {
                return false;
            }

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            TalretecParameterSet currentSet = uiHelper.GetParameterSet(ParameterType.BackgroundFill, -1, -1);
            if (currentSet == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(114);
            set.SetInt(512, 2, 2);

            int textureIndex = 0;
            if (list.SelectedIndex >= 0)
            {
                textureIndex = list.SelectedIndex;
            }

            // The path, not the index, is what gets stored and sent, so OnRunPictureFill can reuse
            // it directly.
            string texturePath = HwordApp.Instance.UIEngineResSite.GetTextureImage(textureIndex);
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_TEXTURE_PATH, texturePath);
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_IMAGE_PATH, string.Empty);
            set.SetString(520, texturePath);

            bool result = hwordFrame.ExecuteSetAction(54417, set);

            set.Dispose();
            set = null;

            return result;
        }
    }

    /// <summary>
    /// [액터] 그림 넣기 다이얼로그에서 선택한 그림을 배경에 적용.
    /// </summary>
    class BackgroundFillPictureDlgActor : InsertPictureDlgActor
    {
        /// <summary>
        /// Reads the chosen picture path from item 512 and saves it as the image property. It then
        /// reuses the same set: item 512 is changed to 3 and the path goes into 521 before the base
        /// class executes it.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            string imagePath = "";

            // Without item 512 the path stays empty, and that empty path is still saved and sent.
            if (set.ItemExist(512))
            {
                imagePath = set.GetString(512);
            }

            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_IMAGE_PATH, imagePath);
            // Clearing the texture path is what lets OnRunPictureFill reach its image branch,
            // since it tests the texture path first.
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_TEXTURE_PATH, string.Empty);

            // Item 512 is overwritten only after its path has been read, because the same item
            // first holds the path and then the fill kind.
            set.SetInt(512, 2, 3);
            set.SetString(521, imagePath);

            return base.OnExecute(set);
        }
    }
}
