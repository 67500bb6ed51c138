/*
 * Defines the actors behind slide master and master layout commands. Many of them add nothing to
 * their base class, or only refresh the layout master list after running. The others fill the
 * engine parameter set in one of four ways: default values in OnGetDefault, an item set taken from
 * the UI helper for a gallery pick, a dialog converter that maps dialog slots to engine keys, or a
 * file dialog opened in OnPopup. The placeholder family shares one flow: each subclass constructor
 * sets RealActionID, and CreatePlaceholderActor.OnGetDefault stores that ID in the UI helper,
 * reads it back, and turns it into a placeholder type and a direction.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using System;
using HnCs = Hsl.App.Selection.Clip.Shape.Level3;

namespace Hsl.Actor.Master
{
    /// <summary>
    /// Declares no overrides, so all of its behavior comes from HslActor.
    /// </summary>
    class InsertSlideMasterActor : HslActor
    {
        public InsertSlideMasterActor()
        {
        }
    }

    class InsertMasterLayoutActor : HslActor
    {
        /// <summary>
        /// Lets the base fill the set first and stops with false if that fails, so no flags are
        /// written to a set the base rejected.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (!base.OnGetDefault(ref set))
            {
                return false;
            }

            // Both flags are written as VT_BOOL with the value YES, so the engine gets "after" and
            // "use the selected master as the layout" unless a later step changes them.
            set.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_AFTER, (uint)WTYPE.VT_BOOL, (uint)NormalYN.YES);
            set.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_USE_SELECT_MASTER_AS_LAYOUT, (uint)WTYPE.VT_BOOL, (uint)NormalYN.YES);

            return true;
        }
    }

    /// <summary>
    /// Gallery actor whose items come from the UI helper's master entries, chosen by group and item
    /// index.
    /// </summary>
    class InsertMasterLayoutListActor : HslSelectEditableActor
    {
        public InsertMasterLayoutListActor()
        {
            // ParameterType must be set before OnGetParameterSet runs, because it selects which
            // list the UI helper reads from.
            ParameterType = ParameterType.Master;
        }

        /// <summary>
        /// Returns null when there is no current frame or no UI helper. Otherwise the set found for
        /// the clicked item is nested under the slide master layout key inside a new set that
        /// carries this actor's SetId.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            // The item set is nested exactly as the UI helper returns it; no check is made on its
            // contents here.
            var parameterSet = uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
            var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            set.SetItemSet((uint)HslDef.HslParameter.HSL_PARAMETER_SLIDEMASTERLAYOUT, parameterSet);
            return set;
        }

        /// <summary>
        /// Maps a group control ID to a group index from 0 to 3. Any other ID returns -1, which the
        /// existing comment treats as the layout that is currently selected.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case HslUIDefine.IDC_Body:          return 0; // 본문
                case HslUIDefine.IDC_Contents:      return 1; // 미디어
                case HslUIDefine.IDC_BodyContents:  return 2; // 내용
                case HslUIDefine.IDC_Etc:           return 3; // 기타
                default:                                   // 현재 선택된 Layout
                    return -1;
            }
        }
    }

    class DeleteMasterActor : HslActor
    {
        public DeleteMasterActor()
        {
        }
    }

    //슬라이드 마스터 레이아웃 이름 바꾸기
    class ChangeMasterNameActor : HslDlgActor
    {
        /// <summary>
        /// Dialog-side sets use ID 0, and engine-side sets use this actor's SetId.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ChangeMasterNameParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// Refreshes the layout master list after the command so it shows the new name.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_LAYOUTMASTERLIST);
        }

        //슬라이드 마스터 레이아웃 이름 바꾸기
        private class ChangeMasterNameParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// ID given to the set built for the dialog in ToDlgSet.
            /// </summary>
            private int dlgSetId;
            /// <summary>
            /// ID given to the set built for the engine in ToEngineSet.
            /// </summary>
            private int engineSetId;

            public ChangeMasterNameParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Fills dialog slots by fixed position: slot 0 holds the current layout name, slot 1
            /// the array of existing layout master names, and slot 2 the duplicate-name flag as
            /// VT_BOOL. The dialog must read these same positions.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                var dlgSet = new TalretecParameterSet(this.dlgSetId);

                dlgSet.SetString(0, engineSet.GetString((uint)HslDef.HslParameter.HSL_PARAMETER_LAYOUTNAME));
                dlgSet.SetUInt(2, (uint)WTYPE.VT_BOOL, engineSet.GetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_DUPLICATIONNAME));

                // The name list goes to the dialog as an array, and the dialog can compare the new
                // name against it.
                TalretecParameterArray layoutMasterTitles = engineSet.GetItemArray((uint)HslDef.HslParameter.HSL_PARAMETER_LAYOUTMASTERNAMELIST);
                dlgSet.SetItemArray(1, layoutMasterTitles);

                return dlgSet;
            }

            /// <summary>
            /// Only slot 0, the edited name, goes back to the engine. The name list and the
            /// duplicate flag travel one way, from engine to dialog.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                var engineSet = new TalretecParameterSet(this.engineSetId);

                engineSet.SetString((uint)HslDef.HslParameter.HSL_PARAMETER_LAYOUTNAME, dlgSet.GetString(0));

                return engineSet;
            }
        }
    }

    class KeepMasterActor : HslActor
    {
        /// <summary>
        /// After the command runs, the layout master list is refreshed so the list UI matches the
        /// document.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_LAYOUTMASTERLIST);
        }
    }

    class ResetMasterActor : HslActor
    {
        /// <summary>
        /// Refreshes the layout master list in the same way as KeepMasterActor.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)HslDef.HslFrameProperty.HSL_PROPERTY_LAYOUTMASTERLIST);
        }
    }

    /// <summary>
    /// Maps five dialog checkboxes, slots 0 to 4, to five engine layout keys as VT_BOOL values.
    /// </summary>
    class MasterLayoutDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var setConvert = new ParameterSetConverter(0, base.SetId);
            // Each entry uses DialogToParameterSet, so values flow only from the dialog into the
            // engine set and are not loaded from the engine.
            setConvert.Add(0, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_LAYOUTSLIDECOUNTER, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(1, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_LAYOUTSLIDEALLSLIDE, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(2, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_LAYOUTSLIDENONPLCHILD, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(3, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_LAYOUTNONSOURCE, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(4, (uint)WTYPE.VT_BOOL, (uint)DefTalretec.HSCENE_LAYOUTALLLAYOUT, (uint)WTYPE.VT_BOOL,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);

            return setConvert;
        }
    }

    #region 슬라이드 마스터 레이아웃
    class CreatePlaceholderActor : HslActor
    {
        /// <summary>
        /// Sentinel value. While RealActionID still equals it, OnGetDefault leaves the remembered
        /// placeholder object in the UI helper unchanged.
        /// </summary>
        private const int DefaultActionID = 34055;

        /// <summary>
        /// Set only in constructors. Each subclass puts its own placeholder action ID here, and the
        /// base class keeps the sentinel.
        /// </summary>
        protected int RealActionID
        {
            get;
            set;
        }

        public CreatePlaceholderActor()
        {
            RealActionID = DefaultActionID;
        }

        /// <summary>
        /// Order matters: a subclass ID is stored in the UI helper before the last object is read
        /// back. A plain CreatePlaceholderActor keeps the sentinel, skips the store, and so reuses
        /// whichever placeholder was remembered last. It returns false if the base default fails,
        /// or if there is no frame or UI helper.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (!base.OnGetDefault(ref set))
            {
                return false;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // Example: CreateTablePlaceholderActor has TablePH here, so TablePH is stored and then
            // read back on the next line.
            if (RealActionID != DefaultActionID)
            {
                uiHelper.SetLasterSlideMasterLayoutObject(RealActionID);
            }

            // This is the ID both mappings below read. Example: VertBodyPH gives type body and
            // direction vert.
            int actionID = uiHelper.GetLasterSlideMasterLayoutObject();

            // Type and direction are written as VT_I4 enum values taken from the same action ID.
            set.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_PLACEHOLDERTYPE, (uint)WTYPE.VT_I4, (uint)GetObjectType(actionID));
            set.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_DIRECTION, (uint)WTYPE.VT_I4, (uint)GetDirection(actionID));

            return true;
        }

        /// <summary>
        /// Contents and vertical contents both map to obj, and body and vertical body both map to
        /// body; GetDirection carries the vertical difference. Any ID not listed falls back to obj.
        /// </summary>
        private HslDef.ST_PlaceholderType GetObjectType(int actionID)
        {
            var returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_obj;

            switch (actionID)
            {
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_ContentsPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_obj; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_VertContentsPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_obj; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_BodyPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_body; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_VertBodyPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_body; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_TablePH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_tbl; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_PicturePH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_pic; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_MediaPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_media; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_ClipArtPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_clipArt; break;
                case (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_ChartPH:
                    returnValue = HslDef.ST_PlaceholderType.ST_PlaceholderType_chart; break;
            }

            return returnValue;
        }

        /// <summary>
        /// Only VertContentsPH and VertBodyPH give vert. Every other ID, including ones
        /// GetObjectType does not list, gives horz.
        /// </summary>
        private HslDef.ST_Direction GetDirection(int actionID)
        {
            HslDef.ST_Direction returnValue = HslDef.ST_Direction.ST_Direction_horz;

            if (actionID == (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_VertContentsPH ||
                actionID == (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_VertBodyPH)
            {
                returnValue = HslDef.ST_Direction.ST_Direction_vert;
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Like every placeholder subclass below, it only picks RealActionID; all other work happens in
    /// CreatePlaceholderActor.OnGetDefault.
    /// </summary>
    class CreateContentsPlaceholderActor : CreatePlaceholderActor
    {
        public CreateContentsPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_ContentsPH;
        }
    }

    class CreateVertContentsPlaceholderActor : CreatePlaceholderActor
    {
        public CreateVertContentsPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_VertContentsPH;
        }
    }

    class CreateBodyPlaceholderActor : CreatePlaceholderActor
    {
        public CreateBodyPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_BodyPH;
        }
    }

    class CreateVertBodyPlaceholderActor : CreatePlaceholderActor
    {
        public CreateVertBodyPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_VertBodyPH;
        }
    }

    class CreateTablePlaceholderActor : CreatePlaceholderActor
    {
        public CreateTablePlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_TablePH;
        }
    }

    class CreatePicturePlaceholderActor : CreatePlaceholderActor
    {
        public CreatePicturePlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_PicturePH;
        }
    }

    class CreateMediaPlaceholderActor : CreatePlaceholderActor
    {
        public CreateMediaPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_MediaPH;
        }
    }

    class CreateClipartPlaceholderActor : CreatePlaceholderActor
    {
        public CreateClipartPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_ClipArtPH;
        }
    }

    class CreateChartPlaceholderActor : CreatePlaceholderActor
    {
        public CreateChartPlaceholderActor()
        {
            RealActionID = (int)HnCs.MasterLayout.Body.TALRETEC_P_MasterLayout_Body_ChartPH;
        }
    }
    #endregion

    #region 슬라이드 마스터 레이아웃 - 표/그림/미디어/클립아트/차트 PH 삽입
    /// <summary>
    /// Maps dialog slots 0 and 1 to the table row and column keys as VT_BSTR strings, from the
    /// dialog to the engine only.
    /// </summary>
    class InsertTablePlaceholderActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var setConvert = new ParameterSetConverter(0, SetId);
            setConvert.Add(0, (uint)WTYPE.VT_BSTR, (uint)DefTalretec.HSCENE_TABLEROW, (uint)WTYPE.VT_BSTR, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet); 
            setConvert.Add(1, (uint)WTYPE.VT_BSTR, (uint)DefTalretec.HSCENE_TABLECOL, (uint)WTYPE.VT_BSTR, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            return setConvert;
        }
    }

    class InsertPicturePlaceholderActor : HslDlgActor
    {
        /// <summary>
        /// Returns CANCEL when there is no current frame, before any dialog is shown. Files are
        /// chosen in an image dialog and written to the engine set.
        /// </summary>
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return (int)HslDef.HslError.HSL_ERROR_CANCEL;
            }

            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            var success = HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.Image, "", out fileDialogInfo, false);
            if (true == success && fileDialogInfo == null)
            {
                // 파일을 선택하지 않은 경우 에러 처리를 하지 않는다.
                return (int)HslDef.HslError.HSL_ERROR_CANCEL;
            }

            // A null or empty file list cancels the command, so the engine is never given an empty
            // file array.
            if (fileDialogInfo.FileNames == null || fileDialogInfo.FileNames.Length == 0)
            {
                return (int)HslDef.HslError.HSL_ERROR_CANCEL;
            }
            // The array size matches the number of files, filled in dialog order. Example: 3 files
            // fill slots 0, 1 and 2.
            var inGraphicsType = new TalretecParameterSetModule.TalretecParameterArray(fileDialogInfo.FileNames.Length);
            int idx = 0;
            foreach (var fileName in fileDialogInfo.FileNames)
            {
                inGraphicsType.SetString(idx++, fileName);
            }

            engineSet.SetItemArray((uint)HslDef.HslParameter.HSL_PARAMETER_FILENAME, inGraphicsType);
            // Tells the engine whether the user chose to include the files in the document: YES
            // when IsIncludeDocument is true, otherwise NO.
            engineSet.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_INCLUDEDOCUMENT, (uint)WTYPE.VT_BOOL, fileDialogInfo.IsIncludeDocument ? (uint)NormalYN.YES : (uint)NormalYN.NO);
            return (int)HslDef.HslError.HSL_ERROR_SUCCESS;
        }
    }

    class InsertMediaPlaceholderActor : HslDlgActor
    {
        /// <summary>
        /// Opens a multimedia file dialog and cancels if it reports failure or returns no info.
        /// Only the single FileName is used, and its extension decides the media type.
        /// </summary>
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            var success = HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.Multimedia, "", out fileDialogInfo, false);
            if (!success)
            {
                // 파일을 선택하지 않은 경우 에러 처리를 하지 않는다.
                return (int)HslDef.HslError.HSL_ERROR_CANCEL;
            }

            if (fileDialogInfo == null)
            {
                return (int)HslDef.HslError.HSL_ERROR_CANCEL;
            }

            var inGraphicsType = new TalretecParameterSetModule.TalretecParameterArray(fileDialogInfo.FileNames.Length);

            var fileName = fileDialogInfo.FileName;
            inGraphicsType.SetString(0, fileName);
            // Movie types are checked first, so a name matched by both checks counts as a movie
            // (media type 1). Sound gives 0. Anything else shows a read error and cancels.
            if (HslPathUtil.IsMovieFileType(fileName) == true)
            {
                engineSet.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_TYPE, (uint)WTYPE.VT_BOOL, 1);
            }
            else if (HslPathUtil.IsSoundFileType(fileName) == true)
            {
                engineSet.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIA_TYPE, (uint)WTYPE.VT_BOOL, 0);
            }
            else
            {
                HslApp.Framework.ErrorMessageUsingKey("IDS_FILE_READERROR");
                return (int)HslDef.HslError.HSL_ERROR_CANCEL;
            }

            // The file name array is nested in its own set, created with the media video file ID,
            // and that set is attached under the media object key.
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet((int)DefTalretec.HSCENE_MEDIAVIDEOFILE);
            set.SetItemArray((uint)HslDef.HslParameter.HSL_PARAMETER_FILENAME, inGraphicsType);
            engineSet.SetItemSet((uint)HslDef.HslParameter.HSL_PARAMETER_MEDIAOBJECTSET, set);
            // Auto-play is always switched on for a media placeholder inserted here.
            engineSet.SetUInt((uint)HslDef.HslParameter.HSL_PARAMETER_INSERTAUTOPLAY, (uint)WTYPE.VT_BOOL, 1);
            engineSet.SetUInt(28673, (uint)WTYPE.VT_BOOL, fileDialogInfo.IsIncludeDocument ? (uint)NormalYN.YES : (uint)NormalYN.NO);
            set.Dispose();
            return (int)HslDef.HslError.HSL_ERROR_SUCCESS;
        }
    }

    /// <summary>
    /// Reuses the clipart insert dialog actor unchanged.
    /// </summary>
    class InsertClipartPlaceholderActor : Insert.InsertClipartDlgActor
    {
        public InsertClipartPlaceholderActor()
          : base()
        {
        }
    }

    /// <summary>
    /// Reuses InsertPicturePlaceholderActor's file dialog flow unchanged.
    /// </summary>
    class InsertPictureObjectPlaceholderActor : InsertPicturePlaceholderActor
    {
        public InsertPictureObjectPlaceholderActor()
            : base()
        {
        }
    }

    /// <summary>
    /// Maps dialog slots 0 and 1 to the chart row and column keys as strings, from the dialog to
    /// the engine only.
    /// </summary>
    class InsertChartPlaceholderActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var setConvert = new ParameterSetConverter(0, SetId);
            setConvert.Add(0, (uint)WTYPE.VT_BSTR, (uint)DefTalretec.HSCENE_CHARTROW, (uint)WTYPE.VT_BSTR, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            setConvert.Add(1, (uint)WTYPE.VT_BSTR, (uint)DefTalretec.HSCENE_CHARTCOL, (uint)WTYPE.VT_BSTR, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            return setConvert;
        }
    }

    /// <summary>
    /// Maps only dialog slot 1, to the diagram layout key; dialog slot 0 is not mapped.
    /// </summary>
    class InsertDiagramPlaceholderActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var setConvert = new ParameterSetConverter(0, SetId);
            setConvert.Add(1, (uint)WTYPE.VT_BSTR, (uint)DefTalretec.HSCENE_DIAGRAM2LAYOUT, (uint)WTYPE.VT_BSTR, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DialogToParameterSet);
            return setConvert;
        }
    }
    #endregion

    /// <summary>
    /// Like the other toggle and close actors below, it declares no overrides and relies on
    /// HslActor.
    /// </summary>
    class ToggleMasterTitleActor : HslActor
    {
        public ToggleMasterTitleActor()
        {
        }
    }

    class ToggleMasterFooterActor : HslActor
    {
        public ToggleMasterFooterActor()
        {
        }
    }

    class CloseMasterActor : HslActor
    {
        public CloseMasterActor()
        {
        }
    }

    class ToggleHeaderActor : HslActor
    {
        public ToggleHeaderActor()
        {
        }
    }

    class ToggleDateActor : HslActor
    {
        public ToggleDateActor()
        {
        }
    }

    class ToggleBottomTextActor : HslActor
    {
        public ToggleBottomTextActor()
        {
        }
    }

    class TogglePageNumActor : HslActor
    {
        public TogglePageNumActor()
        {
        }
    }

    class ToggleSlideAreaActor : HslActor
    {
        public ToggleSlideAreaActor()
        {
        }
    }
}
