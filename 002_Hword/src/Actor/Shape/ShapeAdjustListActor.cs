/*
 * Turns ribbon gallery, list, button and dialog events for shapes and pictures into engine actions
 * on the active frame. Many actors ask the active frame's marker for the selection type, then pick
 * a shape action when a shape is selected and a picture or other-object action otherwise. List
 * actors turn the sending widget's id into a group index and its selected item into an item index,
 * then pass both to HwordFrameWidgetEventHandleHelper. Empty and color actors instead set ActionId
 * and let their base classes run it. The WS subclasses clear isSaveDefaultColor so their picks
 * leave the app-wide default shape or outline color alone, and the option-dialog actors only
 * choose the tab and zone the object-property workspace opens on.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using Hword.Util;
using HwordAppModule;
namespace Hword.Actor.Shape
{
    /// <summary>
    /// Changes the geometry of the selected shape from one of eight shape galleries: the gallery's
    /// widget id gives the group number and its selected entry gives the item, and both go to the
    /// helper with SetActionShapeFormat.
    /// </summary>
    class ChangeShapeListActor : HwordFrameActor
    {
        const string RECTID = "IDC_RectShape";
        const string BASEID = "IDC_BaseShape";
        const string BLOCKARROWID = "IDC_BlockArrowShape";
        const string MATHID = "IDC_MathShape";
        const string FLOWCHARTID = "IDC_FlowChartShape";
        const string STARID = "IDC_StarShape";
        const string CALLOUTID = "IDC_CalloutShape";
        const string EXECUTEBUTTONID = "IDC_ExecuteButtonShape";
        /// <summary>
        /// Lookup from gallery widget id to group number, held per actor instance and filled on
        /// first run by CreateShapeMap.
        /// </summary>
        Dictionary<string, int> shapeMap = new Dictionary<string, int>();

        /// <summary>
        /// The Count check makes repeat calls do nothing; without it the second run would call
        /// Dictionary.Add with keys already present, which throws ArgumentException.
        /// </summary>
        private void CreateShapeMap()
        {
            if (shapeMap.Count > 0)
                return;
            shapeMap.Add(RECTID, 0);
            shapeMap.Add(BASEID, 1);
            shapeMap.Add(BLOCKARROWID, 2);
            shapeMap.Add(MATHID, 3);
            shapeMap.Add(FLOWCHARTID, 4);
            shapeMap.Add(STARID, 5);
            shapeMap.Add(CALLOUTID, 6);
            shapeMap.Add(EXECUTEBUTTONID, 7);
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            // The map must be filled before the TryGetValue lookup below, so this call comes first
            // on every run.
            CreateShapeMap();
            List list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            int Index = -1;
            // A list whose id is not one of the eight gallery ids ends the run with false and no
            // action.
            if (!shapeMap.TryGetValue(list.Id, out Index))
                return false;
            // The pick is copied out before the list is reset to -1, so the reset cannot lose it;
            // the reset happens even when the checks just below then return false.
            int listIndex = list.SelectedIndex;
            list.SelectedIndex = -1;

            // The map only holds 0 to 7, so the run stops here only when no item was selected.
            // Example: IDC_StarShape with item 3 selected gives group 5 and item 3.
            if (Index < 0 || listIndex < 0)
                return false;
            bool bRet = false;
            // Sends SetActionShapeFormat with group and item; for the example above the helper
            // gets (proxy, SetActionShapeFormat, 5, 3).
            bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetActionShapeFormat, Index, listIndex);
            // Group 7 is the action-button gallery. After the shape is changed, the actor manager
            // runs the SetActionDlg command where the program has one, and its result replaces the
            // result of the shape change.
            if (Index == 7)//执行按钮对话框
            {
                // A missing SetActionDlg command leaves bRet holding the result of the shape
                // change.
                Talretec.Controls.Command command = HwordApp.CommandManager.GetCommand("SetActionDlg");
                if (command != null)
                    bRet = HwordApp.ActorManager.Run(command);
            }
            return bRet;
        }
    }

    /// <summary>
    /// Applies a shape-style gallery pick. The group index comes from OnGetGroupIndex and the item
    /// index from the sender's selection; OnModifyIndex in the base class may adjust both before
    /// they go to the helper with SetShapeStyle.
    /// </summary>
    class ShapeStyleListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Holds the command type of the most recent run; it is written on each run once args and
        /// the frame are present.
        /// </summary>
        CommandType commandType = CommandType.None;
        protected override bool OnRun(RunEventArgs args)
        {
            System.Console.WriteLine("ShapeStyleListActor");
            if (args == null)
            {
                return false;
            }
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            commandType = args.CommandType;
            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (sender == null)
            {
                return false;
            }
            // OnGetGroupIndex in this class returns 0 for any id, so the run goes on to the item
            // check.
            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }
            // -1 means the sender has no selected item, so there is nothing to apply.
            int itemIndex = sender.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }
            // Both indices are passed by ref, so the helper receives whatever values OnModifyIndex
            // leaves in them.
            OnModifyIndex(sender as Widget, sender.Id, ref groupIndex, ref itemIndex);
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetShapeStyle, groupIndex, itemIndex);
        }
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
    }

    /// <summary>
    /// Follows the same steps as ShapeStyleListActor, but sends SetActionStyle to the helper and
    /// writes nothing to the console.
    /// </summary>
    class ShapeAnotherStyleListActor : HwordSelectEditableActor
    {
        CommandType commandType = CommandType.None;
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            commandType = args.CommandType;
            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (sender == null)
            {
                return false;
            }
            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }
            int itemIndex = sender.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }
            OnModifyIndex(sender as Widget, sender.Id, ref groupIndex, ref itemIndex);
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)ActionType.SetActionStyle, groupIndex, itemIndex);
        }
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
    }

    /// <summary>
    /// Reuses the picture dialog as a fill source: when a shape is selected and the dialog result
    /// carries an image path, the image becomes the shape's fill brush; in every other case
    /// InsertPictureDlgActor.OnExecute handles the result.
    /// </summary>
    class FillPictureDlgActor : InsertPictureDlgActor
    {
        /// <summary>
        /// The empty body turns the base class's image-bounds step into a no-op for this actor.
        /// </summary>
        protected override void SetImageBounds(ref TalretecParameterSetModule.TalretecParameterSet engineSet, ref HwordFileDialogManager.HwordFileDialogInfo fileInfo)
        { }

        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var type = MarkerProxy.GetSelectionType();
            var uiHelper = frame.FrameProxy.GetUIHelper();
            // Both conditions must hold: a shape selection and an ImagePath item in the dialog's
            // parameter set; otherwise control falls through to the base class.
            if (type == SelectionType.SelectionIsShape && set.ItemExist((int)HwordShapePropertyType.ImagePath))
            {
                var imagePath = set.GetString((int)HwordShapePropertyType.ImagePath);
                if (string.IsNullOrEmpty(imagePath))
                {
                    return false;
                }
                // The brush set is built from the path with index 0; FillTextureListActor uses the
                // other form, a list index with an empty path.
                var imgBrushSet = uiHelper.GetImageBrush(0, imagePath);
                if (imgBrushSet == null)
                {
                    return false;
                }
                var ret = frame.ExecuteSetAction((int)HwordActionId.SetActionShapeFillImage, imgBrushSet);
                // The brush set is disposed right after the action returns, whatever the action's
                // result.
                imgBrushSet.Dispose();
                imgBrushSet = null;
                return ret;
            }
            return base.OnExecute(set);
        }
    }

    /// <summary>
    /// Does for the clipart dialog what FillPictureDlgActor does for the picture dialog: a shape
    /// selection with an image path gets an image fill brush, and anything else goes to
    /// InsertClipartDlgActor.OnExecute.
    /// </summary>
    class FillInsertClipartDlgActor : InsertClipartDlgActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            var frame = HwordFrameManager.Instance.ActiveFrame;
            var markerProxy = frame.Marker;
            var type = markerProxy.GetSelectionType();
            var uiHelper = frame.FrameProxy.GetUIHelper();
            if (type == SelectionType.SelectionIsShape && set.ItemExist((int)HwordShapePropertyType.ImagePath))
            {
                var imagePath = set.GetString((int)HwordShapePropertyType.ImagePath);
                if (string.IsNullOrEmpty(imagePath))
                {
                    return false;
                }
                var imgBrushSet = uiHelper.GetImageBrush(0, imagePath);
                if (imgBrushSet == null)
                {
                    return false;
                }
                var ret = frame.ExecuteSetAction((int)HwordActionId.SetActionShapeFillImage, imgBrushSet);
                imgBrushSet.Dispose();
                imgBrushSet = null;
                return ret;
            }
            return base.OnExecute(set);
        }
    }

    /// <summary>
    /// Gradient fill gallery with two groups, picked by the sending widget's id.
    /// </summary>
    class FillGradationListActor : HwordSelectEditableActor
    {
        const string BRIGHTID = "IDC_Bright";
        const string DARKID = "IDC_Dark";

        /// <summary>
        /// Maps IDC_Bright to group 0 and IDC_Dark to group 1; a null or any other id gives -1.
        /// Example: IDC_Dark gives 1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            switch (id)
            {
                case BRIGHTID:
                    return 0;
                case DARKID:
                    return 1;
            }
            return -1;
        }

        /// <summary>
        /// The same gradient pick goes to a different engine action depending on the selection
        /// type. A shape selection gets the shape-fill gradient action id, and everything else
        /// gets the picture-fill one.
        /// </summary>
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var type = MarkerProxy.GetSelectionType();
            int ActionId = 0;
            if (type == SelectionType.SelectionIsShape)
                ActionId = (int)HwordActionId.SetActionShapeFillGradationType;
            else
                ActionId = (int)HwordActionId.SetPictureFillGradationType;
            return ActionId;
        }
    }

    /// <summary>
    /// Sets the gradient kind of a shape fill. The button's widget id selects an item, the UI
    /// helper supplies the matching parameter set, and SetActionShapeFillGradationStr runs with
    /// that set, or with no parameters when none is returned.
    /// </summary>
    class FillGradientTypeActor : HwordFrameActor
    {
        /// <summary>
        /// Linear 0, Radar 1, Square 2, Path 3, Title 4; any other id gives -1, and that value is
        /// still passed to GetParameterSet.
        /// </summary>
        int GetItemIndex(string widgetId)
        {
            switch (widgetId)
            {
                case "IDC_Gradient_Linear":
                    return 0;
                case "IDC_Gradient_Radar":
                    return 1;
                case "IDC_Gradient_Square":
                    return 2;
                case "IDC_Gradient_Path":
                    return 3;
                case "IDC_Gradient_Title":
                    return 4;
                default:
                    return -1;
            }
        }

        protected int OnGetActionId()
        {
            return (int)HwordActionId.SetActionShapeFillGradationStr;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            Widget widget = args.Sender;
            if (widget == null)
                return false;

            // The UI helper comes from the static HwordFrame.GetUIHelper rather than from the
            // active frame's proxy; if it is null, parameterSet stays null and the action runs
            // without parameters.
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameterSet = null;
            if (uiHelper != null)
                parameterSet = uiHelper.GetParameterSet(ParameterType.Outline, 0, GetItemIndex(widget.Id));

            int ActionId = OnGetActionId();
            bool ret = true;
            // OnGetActionId returns a fixed id here, so this branch is taken on every run that
            // gets past the null checks.
            if (ActionId != -1)
            {
                if (parameterSet == null)
                {
                    ret = frame.ExecuteAction(ActionId);
                }
                else
                {
                    ret = frame.ExecuteSetAction(ActionId, parameterSet);
                    // The parameter set is disposed only on the path that created it.
                    parameterSet.Dispose();
                    parameterSet = null;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Applies a texture fill from the texture gallery, using different engine actions for shape
    /// selections and for other selections.
    /// </summary>
    class FillTextureListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null || list.Id == null)
                return false;

            // A negative SelectedIndex falls back to texture 0 instead of ending the run. Example:
            // SelectedIndex -1 gives index 0.
            int index = 0;
            if (list.SelectedIndex >= 0)
                index = list.SelectedIndex;

            HwordMarkerProxy MarkerProxy = frame.Marker;
            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();

            if (uiHelper == null)
                return false;
            var type = MarkerProxy.GetSelectionType();
            bool ret = false;
            if (type == SelectionType.SelectionIsShape)
            {
                // For shapes, the brush set is built from the list index, and the empty string is
                // passed as the path.
                var parameterSet = uiHelper.GetImageBrush(index, "");
                if (parameterSet == null)
                    return false;
                ret = frame.ExecuteSetAction((int)HwordActionId.SetActionShapeFillImage, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }
            else
            {
                // For other selections, a FILL_TEXTURE set is built with the texture image path
                // that the UI engine resource site returns for the index; the using block disposes
                // the set even if ExecuteSetAction throws.
                using (TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet((int)HwordParameterConst.FILL_TEXTURE))
                {
                    string imagePath = HwordApp.Instance.UIEngineResSite.GetTextureImage(index);
                    set.SetString((int)HwordParameterConst.TEXTURE_IMAGE, imagePath);
                    ret = frame.ExecuteSetAction((int)HwordActionId.SetShapeFillTexture, set);
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Opens the object-property workspace on tab 0 at the IDC_Fill zone; FillHatchOptionDlgActor
    /// below opens the same tab and zone.
    /// </summary>
    class FillTextureOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillTextureOptionDlgActor()
        {
            TabIndex = 0;
            ZoneId = "IDC_Fill";
        }
    }

    class FillHatchOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillHatchOptionDlgActor()
        {
            TabIndex = 0;
            ZoneId = "IDC_Fill";
        }
    }

    /// <summary>
    /// Removes the fill. The action is chosen at run time from the selection, and when it succeeds
    /// the stored default shape color is reset to white.
    /// </summary>
    class FillEmptyActor : HwordActor
    {
        /// <summary>
        /// When true, a successful run writes white as the app's default shape color;
        /// FillEmptyWSActor clears it.
        /// </summary>
        protected bool isSaveDefaultColor = true;

        /// <summary>
        /// Returns -1 when there is no active frame; otherwise it stores the chosen id in the
        /// inherited ActionId and returns it.
        /// </summary>
        protected override int OnGetActionId(HwordCommand command)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var type = MarkerProxy.GetSelectionType();
            if (type == SelectionType.SelectionIsShape)
                ActionId = (int)HwordActionId.SetActionShapeFillNull;
            else
                ActionId = (int)HwordActionId.SetActionShapeFillNotAvail;
            return ActionId;
        }

        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            bool result = base.OnExecute(set);
            // The default color is written only after the base execution reports success, so a
            // failed action leaves the stored default unchanged.
            if (result && isSaveDefaultColor)
            {
                ColorInfo colorInfo = new ColorInfo(System.Windows.Media.Color.FromRgb(255, 255, 255));
                TalretecParameterSetModule.TalretecParameterSet colorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);

                HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR, colorSet);
            }
            return result;
        }
    }

    class FillEmptyWSActor : FillEmptyActor
    {
        public FillEmptyWSActor()
        {
            isSaveDefaultColor = false;
        }
    }

    /// <summary>
    /// Fill color button backed by the PROPERTY_SHAPE_COLOR app property; the picked color goes to
    /// a solid-fill action for shapes or for pictures.
    /// </summary>
    class FillColorActor : HwordColorButtonActor
    {
        protected bool isSaveDefaultColor = true;

        public FillColorActor() : base(HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR, "FillEmpty")
        {
        }

        /// <summary>
        /// ActionId is chosen from the selection type at the moment OnInit runs, and only when the
        /// base init succeeds; a failed base init returns false and leaves ActionId untouched.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordMarkerProxy MarkerProxy = frame.Marker;
                var SelectType = MarkerProxy.GetSelectionType();
                if (SelectType == SelectionType.SelectionIsShape)
                    ActionId = (int)HwordActionId.SetActionShapeFillSolidColor;
                else
                    ActionId = (int)HwordActionId.SetPictureFillSolidColor;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The base class saves the color set only when isSaveDefaultColor is true, so the WS
        /// subclass never changes the stored default.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (isSaveDefaultColor)
                base.OnSaveColorSet(set);
        }
    }

    /// <summary>
    /// Fill color button that saves no default color and takes the color it shows from the current
    /// selection's fill.
    /// </summary>
    class FillColorWSActor : FillColorActor
    {
        public FillColorWSActor()
        {
            isSaveDefaultColor = false;
        }

        /// <summary>
        /// Reads the SHAPE_FILL sub-set of the shape property set and uses its SOLID_COLOR entry;
        /// when that gives no color it falls back to the Fill parameter set, then attaches the
        /// color scheme. It returns null when the helper, the shape property set, SHAPE_FILL or the
        /// fallback set is missing.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSetModule.TalretecParameterSet set = uiHelper.GetParameterSet(ParameterType.ShapeProperty, -1, -1);
            if (set == null)
            {
                return null;
            }
            // 获取当前颜色
            if (!set.ItemExist((int)HwordParameterConst.SHAPE_FILL))
            {
                return null;
            }
            ColorInfo info = null;
            TalretecParameterSetModule.TalretecParameterSet fillset = set.GetItemSet((int)HwordParameterConst.SHAPE_FILL);
            if (fillset.ItemExist((int)HwordParameterConst.SOLID_COLOR))
            {
                TalretecParameterSetModule.TalretecParameterSet solidSet = fillset.GetItemSet((int)HwordParameterConst.SOLID_COLOR);
                info = HwordParameterSetUtil.ToColorInfo(solidSet);
                solidSet.Dispose();
                solidSet = null;
            }
            // Reached when the fill has no SOLID_COLOR entry or that entry gave no color.
            if (info == null)
            {
                TalretecParameterSetModule.TalretecParameterSet backColorSet = uiHelper.GetParameterSet(ParameterType.Fill, -1, -1);
                if (backColorSet == null)
                {
                    return null;
                }
                info = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(backColorSet);
                backColorSet.Dispose();
                backColorSet = null;
            }

            // When there is no color-scheme set, schemeRef stays null and null is what gets
            // assigned to ColorSchemeRef.
            TalretecParameterSetModule.TalretecParameterSet lineSet = uiHelper.GetParameterSet(ParameterType.ColorScheme, -1, -1);
            ColorScheme schemeRef = null;
            if (lineSet != null)
            {
                schemeRef = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(lineSet);
                lineSet.Dispose();
                lineSet = null;
            }
            info.ColorSchemeRef = schemeRef;
            return info;
        }
    }

    /// <summary>
    /// Color-picker form of FillColorActor: same property key, same action choice in OnInit and the
    /// same save switch.
    /// </summary>
    class FillColorListActor : HwordColorPickerActor
    {
        protected bool isSaveDefaultColor = true;

        public FillColorListActor() : base(HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR)
        {
        }

        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordMarkerProxy MarkerProxy = frame.Marker;
                var SelectType = MarkerProxy.GetSelectionType();
                if (SelectType == SelectionType.SelectionIsShape)
                    ActionId = (int)HwordActionId.SetActionShapeFillSolidColor;
                else
                    ActionId = (int)HwordActionId.SetPictureFillSolidColor;
                return true;
            }
            return false;
        }

        protected override void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (isSaveDefaultColor)
                base.OnSaveColorSet(set);
        }
    }

    /// <summary>
    /// Picker that never saves its color as the default shape color.
    /// </summary>
    class FillColorListWSActor : FillColorListActor
    {
        public FillColorListWSActor()
        {
            isSaveDefaultColor = false;
        }
    }

    /// <summary>
    /// Removes the outline, with the same flow as FillEmptyActor; a successful run writes white to
    /// the default outline color property.
    /// </summary>
    class OutlineEmptyActor : HwordActor
    {
        protected bool isSaveDefaultColor = true;

        protected override int OnGetActionId(HwordCommand command)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
                ActionId = (int)HwordActionId.SetActionShapeOutlineLineNull;
            else
                ActionId = (int)HwordActionId.SetActionShapeOutlineLineNotAvail;
            return ActionId;
        }

        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            bool result = base.OnExecute(set);
            if (result && isSaveDefaultColor)
            {
                ColorInfo colorInfo = new ColorInfo(System.Windows.Media.Color.FromRgb(255, 255, 255));
                TalretecParameterSetModule.TalretecParameterSet colorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);

                HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR, colorSet);
            }
            return result;
        }
    }

    class OutlineEmptyWSActor : OutlineEmptyActor
    {
        public OutlineEmptyWSActor()
        {
            isSaveDefaultColor = false;
        }
    }

    /// <summary>
    /// Outline color button backed by PROPERTY_OUTLINE_COLOR, choosing the shape or picture
    /// line-color action in OnInit from the selection at that moment.
    /// </summary>
    class OutlineColorActor : HwordColorButtonActor
    {
        protected bool isSaveDefaultColor = true;

        public OutlineColorActor() : base(HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR, "FillEmpty")
        {
        }

        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordMarkerProxy MarkerProxy = frame.Marker;
                var SelectType = MarkerProxy.GetSelectionType();
                if (SelectType == SelectionType.SelectionIsShape)
                    ActionId = (int)HwordActionId.SetActionShapeOutlineLineColor;
                else
                    ActionId = (int)HwordActionId.SetActionPictureOutlineLineColor;
                return true;
            }
            return false;
        }

        protected override void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (isSaveDefaultColor)
                base.OnSaveColorSet(set);
        }
    }

    /// <summary>
    /// Outline color button that saves no default and shows the line color of the current
    /// selection.
    /// </summary>
    class OutlineColorWSActor : OutlineColorActor
    {
        public OutlineColorWSActor()
        {
            isSaveDefaultColor = false;
        }

        /// <summary>
        /// Unlike the fill version, there is no fallback here: a missing Line parameter set returns
        /// null straight away, and the color scheme is attached only when one is available.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            TalretecParameterSetModule.TalretecParameterSet lineSet = uiHelper.GetParameterSet(ParameterType.Line, -1, -1);
            if (lineSet == null)
            {
                return null;
            }
            ColorInfo info = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(lineSet);
            lineSet.Dispose();
            lineSet = null;

            TalretecParameterSetModule.TalretecParameterSet backColorSet = uiHelper.GetParameterSet(ParameterType.ColorScheme, -1, -1);
            ColorScheme schemeRef = null;
            if (backColorSet != null)
            {
                schemeRef = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(backColorSet);
                backColorSet.Dispose();
                backColorSet = null;
            }
            info.ColorSchemeRef = schemeRef;
            return info;
        }
    }

    /// <summary>
    /// Color-picker form of OutlineColorActor, using the same property key, action choice and save
    /// switch.
    /// </summary>
    class OutlineColorListActor : HwordColorPickerActor
    {
        protected bool isSaveDefaultColor = true;

        public OutlineColorListActor() : base(HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR)
        {
        }

        protected override bool OnInit(HwordCommand command)
        {
            if (base.OnInit(command))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordMarkerProxy MarkerProxy = frame.Marker;
                var SelectType = MarkerProxy.GetSelectionType();
                if (SelectType == SelectionType.SelectionIsShape)
                    ActionId = (int)HwordActionId.SetActionShapeOutlineLineColor;
                else
                    ActionId = (int)HwordActionId.SetActionPictureOutlineLineColor;
                return true;
            }
            return false;
        }

        protected override void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (isSaveDefaultColor)
                base.OnSaveColorSet(set);
        }
    }

    /// <summary>
    /// Picker that never saves its color as the default outline color.
    /// </summary>
    class OutlineColorListWSActor : OutlineColorListActor
    {
        public OutlineColorListWSActor()
        {
            isSaveDefaultColor = false;
        }
    }

    /// <summary>
    /// Dash-style gallery. For shapes, item 0 means "no line" and gets no parameter set and the
    /// line-null action; other items use the shape dash parameter type and action. Non-shape
    /// selections use the Outline parameter type.
    /// </summary>
    class DashStyleListActor : HwordSelectEditableActor
    {
        public DashStyleListActor()
        {
            ParameterType = ParameterType.ShapePropertyOutlineLineDashLineStyle;
        }

        /// <summary>
        /// The instance field ParameterType is switched to Outline before the base call for
        /// non-shape selections; for shapes the value set in the constructor is used.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return null;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return null;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
            {
                if (itemIndex == 0)
                    return null;
                else
                    return base.OnGetParameterSet(groupIndex, itemIndex);
            }
            ParameterType = ParameterType.Outline;
            return base.OnGetParameterSet(groupIndex, itemIndex);
        }

        /// <summary>
        /// Must agree with OnGetParameterSet on item 0: shape item 0 returns
        /// SetActionShapeOutlineLineNull directly, without calling the base. Example: a shape with
        /// item 3 sets ActionId to SetShapeOutlineLineDashLineStyle and lets the base compute the
        /// returned id.
        /// </summary>
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;
            if (itemIndex == -1)
                return -1;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
            {
                if (itemIndex == 0)
                    return (int)HwordActionId.SetActionShapeOutlineLineNull;
                ActionId = (int)HwordActionId.SetShapeOutlineLineDashLineStyle;
            }
            else
                ActionId = (int)HwordActionId.SetOutlineLineDashLineStyle;
            return base.OnGetActionId(groupIndex, itemIndex);
        }
    }

    // 线条：线宽特殊功能
    class PenWidthStyleListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Same structure as DashStyleListActor but with no item-0 special case: every item for a
        /// shape uses the internal pen-width parameter type and SetShapeOutlineLineWidth, while
        /// other selections use Outline and SetOutlineLineWidth.
        /// </summary>
        public PenWidthStyleListActor()
        {
            ParameterType = ParameterType.ShapePropInternalPenWidth;
        }

        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return null;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return null;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
            {
                return base.OnGetParameterSet(groupIndex, itemIndex);
            }
            ParameterType = ParameterType.Outline;
            return base.OnGetParameterSet(groupIndex, itemIndex);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;
            if (itemIndex == -1)
                return -1;
            HwordMarkerProxy MarkerProxy = frame.Marker;
            var SelectType = MarkerProxy.GetSelectionType();
            if (SelectType == SelectionType.SelectionIsShape)
            {
                ActionId = (int)HwordActionId.SetShapeOutlineLineWidth;
            }
            else
                ActionId = (int)HwordActionId.SetOutlineLineWidth;
            return base.OnGetActionId(groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// Opens the object-property workspace on tab 0 at the IDC_Line zone; ArrowOptionDlgActor
    /// inherits this unchanged.
    /// </summary>
    class OutlineOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public OutlineOptionDlgActor()
        {
            TabIndex = 0;
            ZoneId = "IDC_Line";
        }
    }

    class ArrowOptionDlgActor : OutlineOptionDlgActor
    {
    }

    /// <summary>
    /// Sends the selected arrow-style item to the helper's list-change handler with
    /// SetShapeOutlineLineArrowStyle; there is no group index and no selection-type check.
    /// </summary>
    class ArrowStyleListActor : HwordFrameActor
    {
        float[] penWidthValueArray = { 0.25f, 0.5f, 0.75f, 1.0f, 1.5f, 2.25f, 3.0f, 4.5f, 6.0f };

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            var list = args.Sender as List;
            if (list == null)
                return false;

            int itemIndex = list.SelectedIndex;
            if (itemIndex < 0)
                return false;

            return HwordFrameWidgetEventHandleHelper.OnListChange(frame.FrameProxy, (int)ActionType.SetShapeOutlineLineArrowStyle, itemIndex);
        }
    }
}
