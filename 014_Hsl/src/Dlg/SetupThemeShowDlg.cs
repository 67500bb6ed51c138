/*
 * Drives a dialog for choosing a slide-show theme, skin, transition effect, effect option and
 * transition sound, and keeps each choice in the dialog's parameter set Set under ItemId keys.
 * OnInitDialog fills the combos from HslThemeShowHelper and HslTransitionUtil and selects items
 * from Set. Only then does it wire the Commanding handlers, so those setup selections never reach
 * them. Most handlers write their choice into Set, mark the theme as Custom (ID 0) unless a preset
 * theme list was used, resync the dependent controls and call StartPreview. StartPreview converts
 * Set through ToEngineSet and plays it in a native child window; after a resize, a still bitmap
 * drawn through GetImage replaces the live preview.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Hsl.Controls.Widget;
using Hsl.Util;
using TalretecParameterSetModule;
using HslAppModule;
using System.Drawing;
using Image = Talretec.Controls.Image;
using Talretec.Presenter;

namespace Hsl.Dlg
{
    /// <summary>
    /// Implements IHslDrawPreviewThemeShow so that DrawPreview can hand this dialog to the bitmap
    /// preview widget as its drawing source.
    /// </summary>
    sealed class SetupThemeShowDlg : ParameterSetDlg, IHslDrawPreviewThemeShow
    {
        #region ThemeShow Resource

        /// <summary>
        /// Created in the constructor and disposed and set to null in Dispose. Theme data,
        /// attribute lookups, sound stops and both kinds of preview all go through this helper.
        /// </summary>
        private HslThemeShowHelper ThemeShowHelper { get; set; }

        private Image cachedWarningImage;

        /// <summary>
        /// Replacing the cached warning strip disposes the previous image and adds one to the new
        /// image's RefCount. Assigning the same instance does nothing, and assigning null only
        /// disposes; Dispose uses this to release it. The four type-strip properties below follow
        /// the same rule.
        /// </summary>
        private Image CachedWarningImage
        {
            get { return cachedWarningImage; }
            set
            {
                if (cachedWarningImage != value)
                {
                    if (cachedWarningImage != null)
                        cachedWarningImage.Dispose();

                    cachedWarningImage = value;

                    // 유저 매니저에서 Retain 됨을 알림
                    if (cachedWarningImage != null)
                        cachedWarningImage.RefCount += 1;
                }
            }
        }

        private Image cachedTypeMediaImage;

        private Image CachedTypeMediaImage
        {
            get { return cachedTypeMediaImage; }
            set
            {
                if (cachedTypeMediaImage != value)
                {
                    if (cachedTypeMediaImage != null)
                        cachedTypeMediaImage.Dispose();

                    cachedTypeMediaImage = value;

                    // 유저 매니저에서 Retain 됨을 알림
                    if (cachedTypeMediaImage != null)
                        cachedTypeMediaImage.RefCount += 1;
                }
            }
        }

        private Image cachedTypeSeasonImage;

        private Image CachedTypeSeasonImage
        {
            get { return cachedTypeSeasonImage; }
            set
            {
                if (cachedTypeSeasonImage != value)
                {
                    if (cachedTypeSeasonImage != null)
                        cachedTypeSeasonImage.Dispose();

                    cachedTypeSeasonImage = value;

                    // 유저 매니저에서 Retain 됨을 알림
                    if (cachedTypeSeasonImage != null)
                        cachedTypeSeasonImage.RefCount += 1;
                }
            }
        }

        private Image cachedTypeOtherImage;

        private Image CachedTypeOtherImage
        {
            get { return cachedTypeOtherImage; }
            set
            {
                if (cachedTypeOtherImage != value)
                {
                    if (cachedTypeOtherImage != null)
                        cachedTypeOtherImage.Dispose();

                    cachedTypeOtherImage = value;

                    // 유저 매니저에서 Retain 됨을 알림
                    if (cachedTypeOtherImage != null)
                        cachedTypeOtherImage.RefCount += 1;
                }
            }
        }

        private Image cachedTypeCustomImage;

        private Image CachedTypeCustomImage
        {
            get { return cachedTypeCustomImage; }
            set
            {
                if (cachedTypeCustomImage != value)
                {
                    if (cachedTypeCustomImage != null)
                        cachedTypeCustomImage.Dispose();

                    cachedTypeCustomImage = value;

                    // 유저 매니저에서 Retain 됨을 알림
                    if (cachedTypeCustomImage != null)
                        cachedTypeCustomImage.RefCount += 1;
                }
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// True only while Dispose runs. ThemeShowTypeList_Commanding checks it, so list selection
        /// events raised during teardown neither rewrite Set nor start a preview.
        /// </summary>
        private bool IsDisposing { get; set; }

        /// <summary>
        /// Filled by InitUserSound and InitTemplateSound from the frame's sound list.
        /// InitSoundControlData finds a stored sound's combo row by matching its file name against
        /// UserSoundNames.
        /// </summary>
        private List<string> UserSoundNames { get; set; }
        private List<string> SoundNames { get; set; }

        /// <summary>
        /// The four theme lists, whose combined selection encodes the theme ID (see
        /// GetThemeShowID). They are null until InitCtrlMember finds them, and null again after
        /// Dispose.
        /// </summary>
        private List Media { get; set; }
        private List Season { get; set; }
        private List Others { get; set; }
        private List Custom { get; set; }

        #endregion

        #region Image path

        /// <summary>
        /// Sprite strip of 13×13 cells, cut by GetWarningImage; only cell 1 is taken from it.
        /// </summary>
        readonly string WaringImageSourcePath = "dlg_transition_h24.png";

        /// <summary>
        /// Each type strip holds one 63×52 cell per row of the matching list; GetTypeImage cuts the
        /// cell starting at x = row × 63.
        /// </summary>
        readonly string TypeMediaImageSourcePath = "dlg_themeshowimglistmedia.png";
        readonly string TypeSeasonImageSourcePath = "dlg_themeshowimglistseason.png";
        readonly string TypeOtherImageSourcePath = "dlg_themeshowimglistothers.png";
        readonly string TypeCustomImageSourcePath = "dlg_themeshowimglistcustom.png";

        readonly int WaringItemWidth = 13;
        readonly int WaringItemHeight = 13;
        
        readonly int TypeItemWidth = 63;
        readonly int TypeItemHeight = 52;
        #endregion

        // IDC_ThemeSHowPrivew의 HwndHost의 Size 값과 같아야 한다.
        readonly int previewWidth = 200;
        readonly int previewHeight = 150;

        // HwndHost의 handle
        IntPtr m_PreviewHandle = IntPtr.Zero;

        /// <summary>
        /// Loads the dialog layout from the named XML through the base class. The theme lists stay
        /// null here and are looked up in OnInitDialog.
        /// </summary>
        public SetupThemeShowDlg(Engine engine)
            : base(engine, "hshow_setup_theme_show_dlg.xml")
        {
            ThemeShowHelper = new HslThemeShowHelper();
            IsDisposing = false;

            Media = null;
            Season = null;
            Others = null;
            Custom = null;
        }

        #region ParameterSetDlg Event Handler

        /// <summary>
        /// Stops the sound before the helper is disposed, then releases the five cached strips
        /// through their setters, which dispose the held images. IsDisposing stays true across
        /// base.Dispose, so events raised by the base teardown are ignored by the theme list
        /// handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            IsDisposing = true;
            
            if (ThemeShowHelper != null)
            {
                ThemeShowHelper.StopSound();
                ThemeShowHelper.Dispose();
                ThemeShowHelper = null;
            }

            CachedWarningImage = null;

            CachedTypeMediaImage = null;
            CachedTypeSeasonImage = null;
            CachedTypeOtherImage = null;
            CachedTypeCustomImage = null;

            Media = null;
            Season = null;
            Others = null;
            Custom = null;

            base.Dispose(disposing);

            IsDisposing = false;
        }

        /// <summary>
        /// Order matters here. The skin ID reaches the helper first, falling back to skin 0 when
        /// Set has no entry for it. InitCtrl must fill the combos before SetCtrlData selects items
        /// in them. InitCommanding runs after SetCtrlData, so those programmatic selections do not
        /// fire the handlers and overwrite Set.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            if (Set.ItemExist((uint)ItemId.IDC_SkinID))
                ThemeShowHelper.SetSkinID((int)Set.GetUInt((uint)ItemId.IDC_SkinID));
            else
                ThemeShowHelper.SetSkinID(0);

            InitCtrlMember();

            InitCtrl();
            SetupBinder();

            SetCtrlData();

            InitCommanding();
            EnableCtrl();

            // The option controls depend on the attribute type of the stored transition, so they
            // are built last.
            int transitionID = (int)Set.GetUInt((uint)ItemId.IDC_TransitionID);
            SetAttributeCtrl(transitionID);
        }

        protected override void OnOK()
        {
            // Sound and live preview stop before the DRM check, so they stay stopped even when the
            // check fails and the dialog remains open.
            ThemeShowHelper.StopSound();
            ThemeShowHelper.StopPreview();

            var widget = Find("IDC_Ok") as DialogButton;
            if (widget == null) return;

            // base.OnOK runs only when the OK button is found and the check passes; in every other
            // case this method returns without closing the dialog.
            if (!OnCheckDRMCommand(widget))
                return;

            base.OnOK();
        }

        protected override void OnSizeChanged()
        {
            // On resize, the native preview host is hidden and the bitmap widget is shown and
            // repainted through DrawPreview. The still frame stays until the next StartPreview
            // switches back to the live host.
            var hwndHostWidget = Find("IDC_ThemeShowPreview") as Talretec.Controls.Widgets.HwndHostWidget;
            if (hwndHostWidget != null)
            {
                hwndHostWidget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
            }

            var owner = Find("IDC_ThemeShowPreviewBitmap") as HslPreviewThemeShow;
            if (owner != null)
            {
                if (owner.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                    owner.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

                DrawPreview();
            }

            // 비율변경 시 엔진으로 넘기지는 않지만 xml 파일에는 각 설정 값이 들어가 있는 상황
            // 그렇기 때문에 다시 미리보기를 돌린다 (StartPreview 하는 것과는 다름. Stop만 하고 자동으로 돌아갈 땐 xml에 있는 값을 그대로 읽어 재생해야 한다)
            ThemeShowHelper.StopPreview();
            base.OnSizeChanged();
        }

        #endregion
        #region Utility Functions

        /// <summary>
        /// Values count up from 0 in declaration order and are cast to uint as Set keys. IDC_SkinID
        /// is key 16 and IDC_CustomSkinPath is key 20, so inserting or reordering a member moves
        /// the key of every member after it.
        /// </summary>
        public enum ItemId
        {
            // Group
            None = -1,

            IDS_ThemeShowSelect = 0,              //!< 쇼 타입, 버튼 이미지 ID
            IDC_SelectSkin,                     //!< Skin 콤보박스
            IDC_TransitionEffect,               //!< 화면 효과 콤보박스
            IDC_UseTransitionSetDocument,       //!< 문서에서 지정된 쇼 사용 체크
            IDC_ByClick,                        //!< 클릭할 때 화면 전환 체크
            IDC_TransitionAfterTime,            //!< 자동으로 화면 전환 체크
            IDC_TransitionAfterTimeSpin,        //!< 자동으로 화면 전환의 초 값 Spin
            IDC_TransitionTypeLabel,            //!< 효과 옵션(방향) 라벨
            IDC_TransitionType,                 //!< 효과 옵션(방향) 콤보박스
            IDC_TransitionColor,                //!< 옵션 컬러 시 표시되는 ColorButton (SelectAttributeMenuOptionButtonDlg 사용
            IDC_TransitionColorPicker,          //!< 옵션 컬러 피커
            IDC_TransitionNum,                  //!< 옵션 숫자 시 표시되는 Spin 버튼        
            IDC_TransitionSpeed,                //!< 전환 속도
            IDC_TransitionSound,                //!< 전환 사운드
            IDC_TransitionSoundLoop,            //!< 전환 사운드 반복

            // 이하는 파라미터 셋의 value로만 세팅/사용된다.
            IDC_ThemeShowID,                    //!< 사용된 쇼 아이디
            IDC_SkinID,                         //!< Skin 아이디
            IDC_TransitionID,                   //!< 전환 아이디
            IDC_AttributeID,                    //!< 옵션 아이디
            IDC_SoundFilePath,                  //!< 전환 사운드 경로

            IDC_CustomSkinPath,                 //!< 커스텀 화면효과를 선택했을 때 저장되는 경로
        }

        public enum SetId
        {
            Main = 0,               //!< 메뉴 아이템
        }

        /// <summary>
        /// Names the editor shown for a transition's option: none, a direction combo, a colour
        /// button or a number spin. GetTransitionControlType chooses it and SetAttributeCtrl
        /// applies it.
        /// </summary>
        enum TransitionControlType
        {
            None,
            Direction,
            Color,
            Edit,
        }

        /// <summary>
        /// Resolves the four theme lists for InitCommanding and SelectTypeList;
        /// UnSelectThemeShowList looks them up again each time it runs.
        /// </summary>
        void InitCtrlMember()
        {
            Media = Find("IDC_ThemeShowMedia") as List;
            Season = Find("IDC_ThemeShowSeason") as List;
            Others = Find("IDC_ThemeShowOthers") as List;
            Custom = Find("IDC_ThemeShowCustom") as List;
        }

        /// <summary>
        /// Fills the skin, transition and sound combos and hooks the native preview host. It must
        /// run before SetCtrlData, which selects items in these combos.
        /// </summary>
        void InitCtrl()
        {
            InitSelectSkinCombo();
            InitTransitionEffectCombo();

            InitSoundCombo();

            InitPreviewCtrl();
        }

        void InitPreviewCtrl()
        {
            var hwndHostWidget = Find("IDC_ThemeShowPreview") as Talretec.Controls.Widgets.HwndHostWidget;
            if (hwndHostWidget != null)
            {
                // The host requests its native window through this event, and
                // preview_BuildWindowCore answers with the helper's preview handle.
                hwndHostWidget.BuildWindowCore += preview_BuildWindowCore;
            }
        }

        /// <summary>
        /// Builds the rows in a fixed order that InitSoundControlData and SoundCombo_Commanding
        /// depend on: row 0 no sound, row 1 stop sound, then the user sounds, then the sound list's
        /// names, and last the "other sound" row. With 2 user and 5 listed sounds, rows 2–3 are
        /// user sounds, rows 4–8 listed sounds and row 9 is other. SelectOtherSound clears the
        /// combo and calls this again to rebuild it.
        /// </summary>
        void InitSoundCombo()
        {
            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo == null)
                return;

            // 소리 없음
            soundCombo.Add(new Data(Engine.StringManager.GetString("IDS_SoundNone", false)));
            // 소리 중지
            soundCombo.Add(new Data(Engine.StringManager.GetString("IDS_SoundStop", false)));
            // 사용자 지정 소리

            InitUserSound();
            InitTemplateSound();

            // 다른 소리
            soundCombo.Add(new Data(Engine.StringManager.GetString("IDS_SoundOther", false)));
        }

        void InitUserSound()
        {
            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame != null)
            {
                HslSoundList soundList = frame.GetSoundList();
                if (soundList != null)
                    UserSoundNames = soundList.GetUserSoundNames();
                foreach (string name in UserSoundNames)
                    soundCombo.Add(new Data(name));
            }
        }

        void InitTemplateSound()
        {
            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame != null)
            {
                HslSoundList soundList = frame.GetSoundList();
                if (soundList != null)
                    SoundNames = soundList.GetSoundNames();
                foreach (string name in SoundNames)
                    soundCombo.Add(new Data(name));
            }
        }

        /// <summary>
        /// Maps the stored sound back to a combo row. A stored index of 0 with a file name means a
        /// user sound, whose row is its position in UserSoundNames plus 2: the second user sound
        /// (position 1) selects row 3, and an unknown name falls back to row 0. Index 1 selects the
        /// stop row. Any other index is shifted past the user rows, so index 4 with 2 user sounds
        /// selects row 6.
        /// </summary>
        void InitSoundControlData()
        {
            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            // Row 0 is selected first, so a stored index 0 with an empty file name ends on "no
            // sound".
            soundCombo.SelectedIndex = 0;

            int soundListIndex = (int)Set.GetUInt((uint)ItemId.IDC_TransitionSound);
            if (soundListIndex == 0)
            {
                // default, 다른 방식으로 콤보박스 개수 구함
                string strCurrentSoundName = Set.GetString((uint)ItemId.IDC_SoundFilePath);

                if (!String.IsNullOrEmpty(strCurrentSoundName))
                {
                    bool bFindList = false;
                    int index = 0;
                    // String.Compare with two arguments is culture-sensitive and case-sensitive,
                    // so names that differ only in letter case do not match.
                    foreach (string strSoundName in UserSoundNames)
                    {
                        if (String.Compare(strCurrentSoundName, strSoundName) == 0)
                        {
                            bFindList = true;
                            break;
                        }
                        index++;
                    }

                    if (bFindList)
                    {
                        // default + none + stop(1)
                        soundCombo.SelectedIndex = index + 2;
                    }
                    else
                    {
                        soundCombo.SelectedIndex = 0;
                    }
                    return;
                }
            }
            else if (soundListIndex == 1)
            {
                soundCombo.SelectedIndex = 1;
                return;
            }
            else
            {
                int extendCombo = 0;
                HslSoundList soundList = frame.GetSoundList();
                if (soundList != null)
                    extendCombo = soundList.GetUserSoundCount();

                // + 등록된 사용자 소리
                soundCombo.SelectedIndex = soundListIndex + extendCombo;
            }
        }

        /// <summary>
        /// The four theme lists share one handler, which tells them apart by the sender's Id. The
        /// colour picker is hooked through CurrentColorChanged instead of Commanding.
        /// </summary>
        void InitCommanding()
        {
            if (Media != null)
                 Media.Commanding += ThemeShowTypeList_Commanding;
            if (Season != null)
                Season.Commanding += ThemeShowTypeList_Commanding;
            if (Others != null)
                Others.Commanding += ThemeShowTypeList_Commanding;
            if (Custom != null)
                Custom.Commanding += ThemeShowTypeList_Commanding;

            var skinCombo = Find("IDC_SelectSkin") as Combo;
            if (skinCombo != null)
                skinCombo.Commanding += SkinCombo_Commanding;

            var transitionCombo = Find("IDC_TransitionEffect") as Combo;
            if (transitionCombo != null)
                transitionCombo.Commanding += TransitionEffectCombo_Commanding;

            var useTransitionCheck = Find("IDC_UseTransitionSetDocument") as Check;
            if (useTransitionCheck != null)
                useTransitionCheck.Commanding += UseTransitionCheck_Commanding;

            var afterTimeCheck = Find("IDC_TransitionAfterTime") as Check;
            if (afterTimeCheck != null)
                afterTimeCheck.Commanding += TransitionAfterTimeCheck_Commanding;

            var transitionTypeCombo = Find("IDC_TransitionType") as Combo;
            if (transitionTypeCombo != null)
                transitionTypeCombo.Commanding += TransitionTypeCombo_Commanding;

            var transitionNum = Find("IDC_TransitionNum") as Spin;
            if (transitionNum != null)
                transitionNum.Commanding += TransitionNumCombo_Commanding;

            var colorPicker = Find("IDC_TransitionColorPicker") as ColorPicker;
            if (colorPicker != null)
                colorPicker.CurrentColorChanged += ColorPicker_CurrentColorChanged;

            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo != null)
                soundCombo.Commanding += SoundCombo_Commanding;
        }

        /// <summary>
        /// Binds the check boxes and the two spins directly to their Set keys, so their values
        /// reach Set without a handler of their own.
        /// </summary>
        void SetupBinder()
        {
            var useTransitionCheck = Find("IDC_UseTransitionSetDocument") as ITalretecCheckable;
            if (useTransitionCheck != null)
                Binder.BindCheck(useTransitionCheck, Set, (uint)ItemId.IDC_UseTransitionSetDocument, false);

            var byClickCheck = Find("IDC_ByClick") as ITalretecCheckable;
            if (byClickCheck != null)
                Binder.BindCheck(byClickCheck, Set, (uint)ItemId.IDC_ByClick, false);

            var transitionAfterTimeCheck = Find("IDC_TransitionAfterTime") as ITalretecCheckable;
            if (transitionAfterTimeCheck != null)
                Binder.BindCheck(transitionAfterTimeCheck, Set, (uint)ItemId.IDC_TransitionAfterTime, false);

            var soundLoopCheck = Find("IDC_TransitionSoundLoop") as ITalretecCheckable;
            if (soundLoopCheck != null)
                Binder.BindCheck(soundLoopCheck, Set, (uint)ItemId.IDC_TransitionSoundLoop, false);

            var transitionAfterTimeSpin = Find("IDC_TransitionAfterTimeSpin") as ITalretecNumberEditable;
            if (transitionAfterTimeSpin != null)
                Binder.BindNumberEdit(transitionAfterTimeSpin, Set, (uint)ItemId.IDC_TransitionAfterTimeSpin, 10);

            var transitionSpeedSpin = Find("IDC_TransitionSpeed") as ITalretecNumberEditable;
            if (transitionSpeedSpin != null)
                Binder.BindNumberEdit(transitionSpeedSpin, Set, (uint)ItemId.IDC_TransitionSpeed, 10);
        }

        void EnableCtrl()
        {
            EnableCtrlUseTransition();
            EnableTransitionAfterTimeSpin(null);
        }

        /// <summary>
        /// A checked "use the document's transition" box disables the transition controls listed
        /// below, and an indeterminate or unchecked box enables them. The after-time spin does not
        /// follow that box; it follows the after-time check instead.
        /// </summary>
        void EnableCtrlUseTransition()
        {
            var useTransitionCheck = Find("IDC_UseTransitionSetDocument") as Check;
            bool isEnabled = true;
            if (useTransitionCheck.IsChecked.HasValue)
            {
                if (useTransitionCheck.IsChecked.Value)
                    isEnabled = false;
            }

            var transitionCombo = Find("IDC_TransitionEffect") as Combo;
            if (transitionCombo != null)
                transitionCombo.IsEnabled = isEnabled;

            var byClickCheck = Find("IDC_ByClick") as Check;
            if (byClickCheck != null)
                byClickCheck.IsEnabled = isEnabled;

            var afterTimeCheck = Find("IDC_TransitionAfterTime") as Check;
            if (afterTimeCheck != null)
                afterTimeCheck.IsEnabled = isEnabled;

            var afterTimeSpin = Find("IDC_TransitionAfterTimeSpin") as Spin;
            if (afterTimeSpin != null)
                afterTimeSpin.IsEnabled = afterTimeCheck.IsChecked.Value;

            var transitionTypeCombo = Find("IDC_TransitionType") as Combo;
            if (transitionTypeCombo != null)
                transitionTypeCombo.IsEnabled = isEnabled;

            var colorButton = Find("IDC_TransitionColor") as ColorButton;
            if (colorButton != null)
                colorButton.IsEnabled = isEnabled;

            var transitionNum = Find("IDC_TransitionNum") as Spin;
            if (transitionNum != null)
                transitionNum.IsEnabled = isEnabled;

            var speedSpin = Find("IDC_TransitionSpeed") as Spin;
            if (speedSpin != null)
                speedSpin.IsEnabled = isEnabled;

            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo != null)
                soundCombo.IsEnabled = isEnabled;

            var soundLoopCheck = Find("IDC_TransitionSoundLoop") as Check;
            if (soundLoopCheck != null)
                soundLoopCheck.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Called with null during initialisation, when the check is looked up, and with the sender
        /// from the check's handler. A disabled check leaves the spin untouched. Otherwise the spin
        /// is enabled only for a checked box, and a disabled spin is reset to 0 so it holds no old
        /// delay.
        /// </summary>
        void EnableTransitionAfterTimeSpin(Check check)
        {
            if (check == null)
                check = Find("IDC_TransitionAfterTime") as Check;
            if (check == null)
                return;

            if (!check.IsEnabled)
                return;

            var afterTimeSpin = Find("IDC_TransitionAfterTimeSpin") as Spin;
            if (afterTimeSpin == null)
                return;

            if (check.IsChecked.HasValue)
                afterTimeSpin.IsEnabled = check.IsChecked.Value;
            else
                afterTimeSpin.IsEnabled = false;

            if (!afterTimeSpin.IsEnabled)
                afterTimeSpin.Cur = 0d;
        }

        /// <summary>
        /// Classifies a transition by the name of its first attribute (index 0). The tests run in
        /// order: ID 0 gives None, "Number" gives Edit, and "Color" gives Color except for
        /// transition 4113. An empty name gives None, and any other name gives Direction, including
        /// the "Color" attribute of 4113.
        /// </summary>
        TransitionControlType GetTransitionControlType(int transitionID)
        {
            if (transitionID == 0)
                return TransitionControlType.None;

            int attributeID = ThemeShowHelper.GetAttributeID(transitionID, 0);
            string attributeName = HslTransitionUtil.GetAttributeName(transitionID, attributeID);

            if (attributeName == "Number")
                return TransitionControlType.Edit;

            if (transitionID != 4113 && attributeName == "Color")
                return TransitionControlType.Color;

            if (attributeName.Length == 0)
                return TransitionControlType.None;

            return TransitionControlType.Direction;
        }

        /// <summary>
        /// Reads the theme, skin and transition from Set and selects them in the widgets; none of
        /// the called methods writes to Set.
        /// </summary>
        void SetCtrlData()
        {
            SelectTypeList((int)Set.GetUInt((uint)ItemId.IDC_ThemeShowID));
            SelectItemSkinCombo((int)Set.GetUInt((uint)ItemId.IDC_SkinID));
            SelectItemTransitionEffectCombo((int)Set.GetUInt((uint)ItemId.IDC_TransitionID));

            InitSoundControlData();
        }

        void InitSelectSkinCombo()
        {
            var combo = Find("IDC_SelectSkin") as Combo;
            if (combo == null)
                return;

            // The skin combo's row index is used as the skin ID by SelectItemSkinCombo and
            // SkinCombo_Commanding, so the names have to arrive in ID order.
            var skinNames = HslTransitionUtil.GetThemeSkinNames();
            foreach (string name in skinNames)
                combo.Add(new Data(name));
        }

        /// <summary>
        /// Each row's Tag carries its transition ID, because row index and ID differ once the
        /// additional types are appended. Row 0 is "none" with ID 0, and the next rows take IDs 1
        /// to typeCount − addTypeCount − 1. Each additional type is then added under its own ID
        /// unless IsJsType reports it. For example, typeCount 30 and addTypeCount 4 give IDs 1–25
        /// before the additional ones.
        /// </summary>
        void InitTransitionEffectCombo()
        {
            var combo = Find("IDC_TransitionEffect") as Combo;
            if (combo == null)
                return;

            int typeCount = ThemeShowHelper.GetExtTransitionTypeCount();
            int addTypeCount = ThemeShowHelper.GetAdditionalExtTransitionTypeCount();

            //  없음
            Data data = new Data(Engine.StringManager.GetString("IDS_TransitionNone", false));
            data.Tag = 0;
            // Rows without a warning still get a blank image of 13×13, so every row added here
            // carries an image of the same size.
            data.Image = GetWarningImage(false);
            combo.Add(data);

            for (int i = 1; i < typeCount - addTypeCount; i++)
            {
                data = new Data(HslTransitionUtil.GetExtTransitionTypeName(i));
                data.Tag = i;
                data.Image = GetWarningImage(ThemeShowHelper.IsWarning(i));
                combo.Add(data);
            }

            for (int i = 0; i < addTypeCount; i++)
            {
                int addTypeId = ThemeShowHelper.GetAdditionalExtTransitionTypeID(i);
                if (!ThemeShowHelper.IsJsType(addTypeId))
                {
                    data = new Data(HslTransitionUtil.GetExtTransitionTypeName(addTypeId));
                    data.Tag = addTypeId;
                    data.Image = GetWarningImage(ThemeShowHelper.IsWarning(addTypeId));
                    combo.Add(data);
                }
            }
        }

        /// <summary>
        /// Loads the warning strip once into the cache and cuts cell 1, the rectangle x = 13, y =
        /// 0, 13×13, into a new Image on each call. Returns null when the strip or its source
        /// cannot be loaded. The non-warning case needs no strip at all.
        /// </summary>
        Image GetWarningImage(bool isWarning)
        {
            if (isWarning)
            {
                if (CachedWarningImage == null)
                    CachedWarningImage = Engine.ImageManager.GetImage(WaringImageSourcePath);

                if (CachedWarningImage == null || CachedWarningImage.Source == null)
                    return null;

                const int warningIndex = 1;
                BitmapSource bitmapSource = PixelsUtil.PixelsToBitmapSource(
                                                PixelsUtil.BitmapSourceToPixels(CachedWarningImage.Source as BitmapSource
                                                    , new Int32Rect(warningIndex * WaringItemWidth, 0, WaringItemWidth, WaringItemHeight)));
                Image image = new Image(Engine, bitmapSource);

                return image;
            }
            else
            {
                Image image = Image.CreateNullImage(Engine, WaringItemWidth, WaringItemHeight);
                return image;
            }
        }

        /// <summary>
        /// Cuts the row's cell from its list's strip, so row 2 gives the rectangle x = 126, y = 0,
        /// 63×52. An unknown list ID or a strip that failed to load yields a blank image of the
        /// cell size.
        /// </summary>
        Image GetTypeImage(string id, int itemIndex)
        {
            BitmapSource orgBitmapSource = GetTypeImageSource(id);
            if (orgBitmapSource == null)
            {
                Image image = Image.CreateNullImage(Engine, TypeItemWidth, TypeItemHeight);
                return image;
            }
            else
            {
                BitmapSource bitmapSource = PixelsUtil.PixelsToBitmapSource(
                                                PixelsUtil.BitmapSourceToPixels(orgBitmapSource
                                                    , new Int32Rect(itemIndex * TypeItemWidth, 0, TypeItemWidth, TypeItemHeight)));
                Image image = new Image(Engine, bitmapSource);

                return image;
            }
        }

        /// <summary>
        /// Loads each list's strip into its cache property on first use and reuses it afterwards.
        /// If loading returns null, the cache stays null and the next call tries again.
        /// </summary>
        BitmapSource GetTypeImageSource(string id)
        {
            switch (id)
            {
                case "IDC_ThemeShowMedia":
                    {
                        if (CachedTypeMediaImage == null)
                        {
                            CachedTypeMediaImage = Engine.ImageManager.GetImage(TypeMediaImageSourcePath);
                            if (CachedTypeMediaImage == null)
                                return null;
                        }
                        return CachedTypeMediaImage.Source as BitmapSource;
                    }
                case "IDC_ThemeShowSeason":
                    {
                        if (CachedTypeSeasonImage == null)
                        {
                            CachedTypeSeasonImage = Engine.ImageManager.GetImage(TypeSeasonImageSourcePath);
                            if (CachedTypeSeasonImage == null)
                                return null;
                        }
                        return CachedTypeSeasonImage.Source as BitmapSource;
                    }
                case "IDC_ThemeShowOthers":
                    {
                        if (CachedTypeOtherImage == null)
                        {
                            CachedTypeOtherImage = Engine.ImageManager.GetImage(TypeOtherImageSourcePath);
                            if (CachedTypeOtherImage == null)
                                return null;
                        }
                        return CachedTypeOtherImage.Source as BitmapSource;
                    }
                case "IDC_ThemeShowCustom":
                    {
                        if (CachedTypeCustomImage == null)
                        {
                            CachedTypeCustomImage = Engine.ImageManager.GetImage(TypeCustomImageSourcePath);
                            if (CachedTypeCustomImage == null)
                                return null;
                        }
                        return CachedTypeCustomImage.Source as BitmapSource;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns a list and a row into the theme ID stored under IDC_ThemeShowID. Media rows start
        /// at 1, Season rows at 4 and Others rows at 8, while any Custom row maps to 0, so Season
        /// row 2 becomes 6. For an unknown list the row index comes back unchanged. SelectTypeList
        /// performs the reverse mapping.
        /// </summary>
        int GetThemeShowID(string id, int index)
        {
            int themeShowID = index;

            switch (id)
            {
                case "IDC_ThemeShowMedia":
                    themeShowID += 1;
                    break;
                case "IDC_ThemeShowSeason":
                    themeShowID += 4;
                    break;
                case "IDC_ThemeShowOthers":
                    themeShowID += 8;
                    break;
                case "IDC_ThemeShowCustom":
                    themeShowID = 0;
                    break;
                default:
                    break;
            }

            return themeShowID;
        }

        /// <summary>
        /// Reverses GetThemeShowID. ID 0 selects Custom row 0, 1–3 select Media, 4–7 Season and
        /// 8–13 Others, so 6 selects Season row 2. IDs outside 0–13 change nothing. The custom
        /// expander is shown only for ID 0.
        /// </summary>
        void SelectTypeList(int themeShowID)
        {
            List targetList = null;

            bool visibleCustomImage = false;
            int itemIndex = -1;

            if (themeShowID == 0)
            {
                targetList = Custom;
                itemIndex = 0;
                visibleCustomImage = true;
            }
            else if (1 <= themeShowID
                    && themeShowID <= 3)
            {
                targetList = Media;
                itemIndex = themeShowID - 1;
            }
            else if (4 <= themeShowID
                    && themeShowID <= 7)
            {
                targetList = Season;
                itemIndex = themeShowID - 4;
            }
            else if (8 <= themeShowID
                    && themeShowID <= 13)
            {
                targetList = Others;
                itemIndex = themeShowID - 8;
            }
            else
                return;

            if (targetList == null) return;

            targetList.SelectedIndex = itemIndex;
            ApplyTypeButtonImage(targetList.Id, itemIndex, targetList.SelectedItem.Caption);

            VisibleCustomThemeImage(visibleCustomImage);
        }

        /// <summary>
        /// The skin ID is used directly as the combo row.
        /// </summary>
        void SelectItemSkinCombo(int skinID)
        {
            var skinCombo = Find("IDC_SelectSkin") as Combo;
            if (skinCombo == null)
                return;

            skinCombo.SelectedIndex = skinID;
        }

        /// <summary>
        /// Searches the rows by Tag, because transition IDs are not row positions. If no row
        /// matches, the previous selection stays.
        /// </summary>
        void SelectItemTransitionEffectCombo(int transitionID)
        {
            var transitionCombo = Find("IDC_TransitionEffect") as Combo;
            if (transitionCombo == null)
                return;

            for (int i = 0; i < transitionCombo.Count; i++)
            {
                ITalretecData data = transitionCombo.GetItemAt(i);
                if (data != null && (int)data.Tag == transitionID)
                {
                    transitionCombo.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the chosen type's cell on the IDC_ThemeShowSelect button and uses the list item's
        /// caption as its tooltip.
        /// </summary>
        void ApplyTypeButtonImage(string id, int index, string caption)
        {
            var button = Find("IDC_ThemeShowSelect") as Button;
            if (button != null)
            {
                button.Image = GetTypeImage(id, index);
                button.ToolTip = caption;
            }
        }

        /// <summary>
        /// Shown for the Custom theme and collapsed for a preset theme.
        /// </summary>
        void VisibleCustomThemeImage(bool isVisible)
        {
            var customExpander = Find("IDC_ThemeShowCustomExpander") as Expander;
            if (customExpander != null)
            {
                if (isVisible)
                    customExpander.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                else
                    customExpander.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the option editor that matches GetTransitionControlType, hides the others and sets
        /// the label text. The Direction and Color cases also write IDC_AttributeID into Set.
        /// </summary>
        void SetAttributeCtrl(int transitionID)
        {
            var directionCombo = Find("IDC_TransitionType") as Combo;
            var colorButton = Find("IDC_TransitionColor") as ColorButton;
            var numberSpin = Find("IDC_TransitionNum") as Spin;
            var label = Find("IDC_TransitionTypeLabel") as Label;

            TransitionControlType transitionCtrlType = GetTransitionControlType(transitionID);
            switch (transitionCtrlType)
            {
                // With no option to edit, the direction combo stays visible but is emptied and
                // disabled.
                case TransitionControlType.None:
                    if (directionCombo != null)
                    {
                        directionCombo.Visibility = AttrType.Visibility.Visible;
                        directionCombo.Clear();
                        directionCombo.IsEnabled = false;
                    }
                    if (colorButton != null)
                        colorButton.Visibility = AttrType.Visibility.Collapsed;
                    if (numberSpin != null)
                        numberSpin.Visibility = AttrType.Visibility.Collapsed;
                    if (label != null)
                        label.Caption = Engine.StringManager.GetString("IDS_DocType", false);
                    break;

                case TransitionControlType.Direction:
                    if (directionCombo != null)
                    {
                        directionCombo.Visibility = AttrType.Visibility.Visible;
                        directionCombo.IsEnabled = true;

                        directionCombo.Clear();
                        int attributeCount = ThemeShowHelper.GetAttributeCount(transitionID);
                        for (int i = 0; i < attributeCount; i++)
                        {
                            directionCombo.Add(new Data(HslTransitionUtil.GetAttributeName(
                                    transitionID, ThemeShowHelper.GetAttributeID(transitionID, i))));
                        }

                        // Picks the attribute in this order of precedence: a preset theme's own
                        // attribute, else the stored attribute, else, when that is 0, the
                        // transition's first attribute (0 is passed as the index to
                        // GetAttributeID). The result is written back, so Set and the combo agree.
                        int attributeID = (int)Set.GetUInt((uint)ItemId.IDC_AttributeID);
                        int currentThemeShowID = (int)Set.GetUInt((uint)ItemId.IDC_ThemeShowID);

                        if (currentThemeShowID != 0)
                            attributeID = ThemeShowHelper.GetThemeAttributeID(currentThemeShowID);
                        else if (attributeID == 0)
                            attributeID = ThemeShowHelper.GetAttributeID(transitionID, attributeID);
                        Set.SetUInt((uint)ItemId.IDC_AttributeID, 8, attributeID);

                        // The combo was filled in attribute-index order, so the stored ID is
                        // mapped back to its row.
                        directionCombo.SelectedIndex = ThemeShowHelper.GetIndexbyAttributeID(transitionID, attributeID);
                    }
                    if (colorButton != null)
                        colorButton.Visibility = AttrType.Visibility.Collapsed;
                    if (numberSpin != null)
                        numberSpin.Visibility = AttrType.Visibility.Collapsed;
                    if (label != null)
                        label.Caption = Engine.StringManager.GetString("IDS_DocType", false);
                    break;

                case TransitionControlType.Color:
                    if (directionCombo != null)
                    {
                        directionCombo.Visibility = AttrType.Visibility.Collapsed;
                        directionCombo.IsEnabled = false;
                    }
                    if (colorButton != null)
                    {
                        colorButton.Visibility = AttrType.Visibility.Visible;

                        // InitColorPicker resets the button to the scheme's Accent1, so each time
                        // this branch runs the stored attribute becomes that colour.
                        InitColorPicker("IDC_TransitionColor", "IDC_TransitionColorPicker");

                        ColorInfo colorInfo = colorButton.ColorInfo;
                        // Packs the colour as the bytes R, G, B, 0 and drops alpha. On a
                        // little-endian machine, R = 0x12, G = 0x34, B = 0x56 becomes 0x00563412,
                        // which is the Win32 COLORREF byte order.
                        uint colorValue = BitConverter.ToUInt32(new byte[4] { colorInfo.Argb.R, colorInfo.Argb.G, colorInfo.Argb.B, 0 }, 0);
                        Set.SetInt((uint)ItemId.IDC_AttributeID, 8, (int)colorValue); // 인터페이스 호출도 할 수 없어 해당 코드 사용
                    }
                    if (numberSpin != null)
                        numberSpin.Visibility = AttrType.Visibility.Collapsed;
                    if (label != null)
                        label.Caption = Engine.StringManager.GetString("IDS_ThemeShowAttributeColor", false);
                    break;

                case TransitionControlType.Edit:
                    if (directionCombo != null)
                    {
                        directionCombo.Visibility = AttrType.Visibility.Collapsed;
                        directionCombo.IsEnabled = false;
                    }
                    if (colorButton != null)
                        colorButton.Visibility = AttrType.Visibility.Collapsed;
                    if (numberSpin != null)
                    {
                        numberSpin.Visibility = AttrType.Visibility.Visible;
                        // In Edit mode the attribute slot holds the number itself rather than an
                        // attribute ID.
                        numberSpin.Cur = (double)Set.GetUInt((uint)ItemId.IDC_AttributeID);
                    }
                    if (label != null)
                        label.Caption = Engine.StringManager.GetString("IDS_ThemeShowAttributeNumber", false);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Takes the current parameter set from the frame's UI helper, converts it to a ColorScheme
        /// and fills the picker's default palette with the scheme's ten slots. A missing picker,
        /// frame, helper or set ends the method before the picker or the button changes.
        /// </summary>
        void InitColorPicker(string buttonID, string pickerId)
        {
            var colorpicker = Find(pickerId) as ColorPicker;
            if (colorpicker == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet set = uiHelper.GetParameterSet(ParameterType.Current, -1, -1);
            if (set == null)
                return;

            ColorScheme colorScheme = ParameterSetUtil.ToColorScheme(set);
            colorpicker.ColorScheme = colorScheme;

            ColorInfo[] color = new ColorInfo[10] {
                    new ColorInfo(ColorSchemeStyle.Light1),
					new ColorInfo(ColorSchemeStyle.Dark1),
					new ColorInfo(ColorSchemeStyle.Light2),
					new ColorInfo(ColorSchemeStyle.Dark2),
					new ColorInfo(ColorSchemeStyle.Accent1),
					new ColorInfo(ColorSchemeStyle.Accent2),
					new ColorInfo(ColorSchemeStyle.Accent3),
					new ColorInfo(ColorSchemeStyle.Accent4),
					new ColorInfo(ColorSchemeStyle.Accent5),
					new ColorInfo(ColorSchemeStyle.Accent6)
                };

            colorpicker.SetDefaultPaletteColors(color, null);

            // Accent1, resolved against the scheme, becomes the current colour of both the picker
            // and the button.
            ColorInfo currentColor = new ColorInfo(ColorSchemeStyle.Accent1, colorScheme);
            colorpicker.CurrentColor = currentColor;

            var colorButton = Find(buttonID) as ColorButton;
            if (colorButton != null)
                colorButton.ColorInfo = currentColor;

            // The set is disposed only on this path; each early return above happens before a set
            // has been obtained.
            set.Dispose();
        }

        /// <summary>
        /// Stores the preset theme's sound index and clears any user file name, so that
        /// InitSoundControlData does not match a user sound while it reselects the combo row.
        /// </summary>
        void SetSoundCtrl(int themeShowID)
        {
            int soundIndex = ThemeShowHelper.GetThemeSoundIndex(themeShowID);
            Set.SetUInt((uint)ItemId.IDC_TransitionSound, 6, soundIndex);
            Set.SetString((uint)ItemId.IDC_SoundFilePath, "");
            InitSoundControlData();
        }

        /// <summary>
        /// Leaves a selection only in the given list by setting the other three lists to -1. The
        /// four fields are refreshed through Find first. An Id other than the four list IDs changes
        /// no selection.
        /// </summary>
        void UnSelectThemeShowList(List list)
        {
            if (list == null)
                return;

            Media = Find("IDC_ThemeShowMedia") as List;
            Season = Find("IDC_ThemeShowSeason") as List;
            Others = Find("IDC_ThemeShowOthers") as List;
            Custom = Find("IDC_ThemeShowCustom") as List;

            string senderID = list.Id;
            switch (senderID)
            {
                case "IDC_ThemeShowMedia":
                    {
                        if (Season != null)
                            Season.SelectedIndex = -1;
                        if (Others != null)
                            Others.SelectedIndex = -1;
                        if (Custom != null)
                            Custom.SelectedIndex = -1;

                        break;
                    }
                case "IDC_ThemeShowSeason":
                    {
                        if (Media != null)
                            Media.SelectedIndex = -1;
                        if (Others != null)
                            Others.SelectedIndex = -1;
                        if (Custom != null)
                            Custom.SelectedIndex = -1;

                        break;
                    }
                case "IDC_ThemeShowOthers":
                    {
                        if (Media != null)
                            Media.SelectedIndex = -1;
                        if (Season != null)
                            Season.SelectedIndex = -1;
                        if (Custom != null)
                            Custom.SelectedIndex = -1;

                        break;
                    }
                case "IDC_ThemeShowCustom":
                    {
                        if (Media != null)
                            Media.SelectedIndex = -1;
                        if (Season != null)
                            Season.SelectedIndex = -1;
                        if (Others != null)
                            Others.SelectedIndex = -1;

                        break;
                    }
            }
        }

        /// <summary>
        /// Asks for an image file and stores its path under IDC_CustomSkinPath only if
        /// System.Drawing can load it. The loaded image is disposed at once because it is needed
        /// only for that test. Cancelling or a failed load leaves the stored path as it was.
        /// </summary>
        void OnCustomSkin()
        {
            HslFileDialogManager.HslFileDialogInfo fileInfo = null;
            if (!HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.ThemeShowCustom, "", out fileInfo, true, false, GetHandle(), null, null, null))
                return;

            if (fileInfo == null)
                return;

            try
            {
                // Image.FromFile throws for a missing file or an unsupported format, which ends
                // the method in the catch below.
                System.Drawing.Image.FromFile(fileInfo.FileName).Dispose();
            }
            catch (Exception)
            {
                return;
            }

            Set.SetString((uint)ItemId.IDC_CustomSkinPath, fileInfo.FileName);
        }

        /// <summary>
        /// Lets the user pick a sound file. A file that HslPathUtil.IsSoundFileType rejects shows a
        /// warning and moves the combo back to row 0 without changing Set. An accepted file is
        /// added to the frame's sound list, the combo is rebuilt, and Set stores index 0 with the
        /// bare file name, which InitSoundControlData then looks up among the user sounds.
        /// </summary>
        void SelectOtherSound()
        {
            var soundCombo = Find("IDC_TransitionSound") as Combo;
            if (soundCombo == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslFileDialogManager.HslFileDialogInfo fileInfo = null;
            if (!HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenWaveSound, "", out fileInfo, true, false, GetHandle(), null, null, null))
                return;

            string soundPath = fileInfo.FileName;
            if (!HslPathUtil.IsSoundFileType(soundPath))
            {
                Engine.Framework.WarningMessageUsingKey("IDS_FileReadError");
                soundCombo.SelectedIndex = 0;
                return;
            }

            HslSoundList soundList = frame.GetSoundList();
            if (soundList != null)
                soundList.InsertExternalSoundItem(soundPath, true);

            // Cleared first, because InitSoundCombo only appends rows.
            soundCombo.Clear();
            InitSoundCombo();

            Set.SetUInt((uint)ItemId.IDC_TransitionSound, 6, 0);
            // Only the file name is stored; ToEngineSet turns it back into a path through
            // GetUserSoundPath.
            string soundName = System.IO.Path.GetFileName(soundPath);
            Set.SetString((uint)ItemId.IDC_SoundFilePath, soundName);

            InitSoundControlData();
        }
        #endregion
        #region Commanding
                
        /// <summary>
        /// For a preset theme (ID not 0), copies the theme's skin, transition, attribute and sound
        /// into Set and resyncs the skin, transition, option and sound controls. The Custom row
        /// keeps the current settings and shows the custom expander. In both cases the theme ID is
        /// stored and the type button updated before the preview restarts.
        /// </summary>
        void ThemeShowTypeList_Commanding(object sender, EventArgs e)
        {
            if (IsDisposing) return;

            List senderList = sender as List;
            if (senderList == null)
                return;

            UnSelectThemeShowList(senderList);

            bool isVisibleCustomType = true;

            int themeShowId = GetThemeShowID(senderList.Id, senderList.SelectedIndex);
            if (themeShowId != 0)
            {
                int skinID = ThemeShowHelper.GetThemeSkinID(themeShowId);
                int transitionID = ThemeShowHelper.GetThemeTransitionID(themeShowId);
                int attributeID = ThemeShowHelper.GetThemeAttributeID(themeShowId);
                int soundID = ThemeShowHelper.GetThemeSoundIndex(themeShowId);
                Set.SetUInt((uint)ItemId.IDC_SkinID, 8, skinID);
                Set.SetUInt((uint)ItemId.IDC_TransitionID, 8, transitionID);
                Set.SetUInt((uint)ItemId.IDC_AttributeID, 8, attributeID);
                Set.SetUInt((uint)ItemId.IDC_TransitionSound, 8, soundID);        // 테마 전용 사운드가 들어 있으므로 해당 값 대입
                Set.SetString((uint)ItemId.IDC_SoundFilePath, "");

                SelectItemSkinCombo(skinID);
                SelectItemTransitionEffectCombo(transitionID);
                SetAttributeCtrl(transitionID);
                SetSoundCtrl(themeShowId);
                isVisibleCustomType = false;
            }
                        
            Set.SetUInt((uint)ItemId.IDC_ThemeShowID, 8, themeShowId);
            ApplyTypeButtonImage(senderList.Id, senderList.SelectedIndex, senderList.SelectedItem.Caption);
            VisibleCustomThemeImage(isVisibleCustomType);
            
            StartPreview();
        }

        void UseTransitionCheck_Commanding(object sender, EventArgs e)
        {
            Check checkWidget = sender as Check;
            if (checkWidget == null)
                return;

            EnableCtrlUseTransition();
            ThemeShowHelper.StopSound();
        }

        /// <summary>
        /// Stores the selected row as the skin ID, and the last row also opens the custom skin file
        /// dialog. A skin change turns the theme into Custom (ID 0): Custom row 0 is selected, the
        /// other lists are cleared and the custom expander is shown before the preview restarts.
        /// </summary>
        void SkinCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;

            // Stored before OnCustomSkin runs, so the skin ID stays set even when the file dialog
            // is cancelled.
            Set.SetUInt((uint)ItemId.IDC_SkinID, 8, combo.SelectedIndex);

            if (combo.SelectedIndex == combo.Count - 1)     //  사용자 지정 화면효과 선택
            {
                OnCustomSkin();
            }

            Set.SetUInt((uint)ItemId.IDC_ThemeShowID, 8, 0x0);
            UnSelectThemeShowList(Custom);
            Custom.SelectedIndex = 0; // 0번 인덱스 선택
            ApplyTypeButtonImage(Custom.Id, Custom.SelectedIndex, Custom.SelectedItem.Caption);
            VisibleCustomThemeImage(true);
            StartPreview();
        }
        
        /// <summary>
        /// The attribute and the theme ID are both reset to 0 before SetAttributeCtrl runs. A
        /// direction transition therefore starts from its first attribute instead of one kept from
        /// the previous transition or theme.
        /// </summary>
        void TransitionEffectCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null) return;

            ITalretecData itemData = combo.GetItemAt(combo.SelectedIndex);
            if (itemData == null) return;

            int transitionID = (int)itemData.Tag;

            Set.SetUInt((uint)ItemId.IDC_TransitionID, 8, transitionID);
            Set.SetUInt((uint)ItemId.IDC_AttributeID, 8, 0);
            Set.SetUInt((uint)ItemId.IDC_ThemeShowID, 8, 0);

            if (Custom != null)
            {
                UnSelectThemeShowList(Custom);
                Custom.SelectedIndex = 0; // 0번 인덱스 선택
                ApplyTypeButtonImage(Custom.Id, Custom.SelectedIndex, Custom.SelectedItem.Caption);
            }

            VisibleCustomThemeImage(true);
            SetAttributeCtrl(transitionID);
            StartPreview();
        }

        /// <summary>
        /// Only the spin's enabled state changes here; the check's own value reaches Set through
        /// the binder.
        /// </summary>
        void TransitionAfterTimeCheck_Commanding(object sender, EventArgs e)
        {
            Check afterTimeCheck = sender as Check;
            if (afterTimeCheck == null) return;

            EnableTransitionAfterTimeSpin(afterTimeCheck);
            ThemeShowHelper.StopSound();
        }

        /// <summary>
        /// Maps the direction combo's row back to an attribute ID for the stored transition.
        /// SetAttributeCtrl filled the combo by attribute index, so the row and the index agree.
        /// </summary>
        void TransitionTypeCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null) return;

            int transitionID = (int)Set.GetUInt((uint)ItemId.IDC_TransitionID);
            
            Set.SetUInt((uint)ItemId.IDC_AttributeID, 8, ThemeShowHelper.GetAttributeID(transitionID, combo.SelectedIndex));
            Set.SetUInt((uint)ItemId.IDC_ThemeShowID, 8, 0);

            if (Custom != null)
            {
                UnSelectThemeShowList(Custom);
                Custom.SelectedIndex = 0; // 0번 인덱스 선택
                ApplyTypeButtonImage(Custom.Id, Custom.SelectedIndex, Custom.SelectedItem.Caption);
            }

            VisibleCustomThemeImage(true);
            StartPreview();
        }

        /// <summary>
        /// The spin value is truncated to an int, so 3.7 is stored as 3. Unlike the other option
        /// handlers, this one leaves the theme ID as it is.
        /// </summary>
        void TransitionNumCombo_Commanding(object sender, EventArgs e)
        {
            Spin numSpin = sender as Spin;
            if (numSpin == null) return;

            Set.SetUInt((uint)ItemId.IDC_AttributeID, 8, (int)numSpin.Cur);
            StartPreview();
        }

        /// <summary>
        /// Mirrors the picked colour onto the button and stores it with the same R, G, B, 0 packing
        /// that SetAttributeCtrl uses.
        /// </summary>
        void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker colorPicker = sender as ColorPicker;
            if (colorPicker == null) return;

            ColorInfo colorInfo = colorPicker.CurrentColor;

            ColorButton colorButton = Find("IDC_TransitionColor") as ColorButton;
            if (colorButton != null)
            {
                colorButton.ColorInfo = colorInfo;
            }

            uint colorValue = BitConverter.ToUInt32(new byte[4] { colorInfo.Argb.R, colorInfo.Argb.G, colorInfo.Argb.B, 0 }, 0);
            Set.SetInt((uint)ItemId.IDC_AttributeID, 8, (int)colorValue); // 인터페이스 호출도 할 수 없어 해당 코드 사용
            StartPreview();
        }

        /// <summary>
        /// Reverses the row layout built by InitSoundCombo. totalCount is 3 fixed rows plus the
        /// sound list and user counts, so with 2 user and 5 listed sounds it is 10. Rows 2–3 store
        /// index 0 with the row text as the file name, and rows 4–8 store row − 2, so 4 becomes 2.
        /// Row 9 opens SelectOtherSound. Rows 0 and 1 store 0 and 1 with no file name.
        /// </summary>
        void SoundCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslSoundList soundList = frame.GetSoundList();
            if (soundList == null)
                return;

            int index = combo.SelectedIndex;

            if (index == 0)     // no sound
            {
                Set.SetUInt((uint)ItemId.IDC_TransitionSound, 6, 0);
                Set.SetString((uint)ItemId.IDC_SoundFilePath, "");
            }
            else if (index == 1)    // sound stop
            {
                Set.SetUInt((uint)ItemId.IDC_TransitionSound, 6, 1);
                Set.SetString((uint)ItemId.IDC_SoundFilePath, "");
            }
            else if (index > 1)
            {
                int totalCount = 3;
                totalCount += soundList.GetSoundListCount();

                int userSoundCount = 0;
                userSoundCount = soundList.GetUserSoundCount();

                totalCount += userSoundCount;

                if (index < (userSoundCount + 2))
                {
                    Set.SetUInt((uint)ItemId.IDC_TransitionSound, 6, 0);

                    string selectSoundName = combo.ItemsSource.GetAt(combo.SelectedIndex).ToString();
                    Set.SetString((uint)ItemId.IDC_SoundFilePath, selectSoundName);
                }
                else if (index < (totalCount - 1))
                {
                    int soundIndexAtList = index - userSoundCount;

                    Set.SetUInt((uint)ItemId.IDC_TransitionSound, 6, soundIndexAtList);
                    Set.SetString((uint)ItemId.IDC_SoundFilePath, "");
                }
                else if (index == (totalCount - 1))
                {
                    SelectOtherSound();
                }
            }

            // Any sound choice turns the theme into Custom, as the skin and transition handlers
            // do.
            Set.SetUInt((uint)ItemId.IDC_ThemeShowID, 8, 0);

            if (Custom != null)
            {
                UnSelectThemeShowList(Custom);
                Custom.SelectedIndex = 0; // 0번 인덱스 선택
                ApplyTypeButtonImage(Custom.Id, Custom.SelectedIndex, Custom.SelectedItem.Caption);
            }

            VisibleCustomThemeImage(true);
            StartPreview();
        }
        #endregion
        #region Preview Logic

        /// <summary>
        /// Supplies the host's native child window. The helper creates it under the host's parent
        /// window at the preview size converted from DIPs to pixels, and the handle is kept for
        /// StartPreview.
        /// </summary>
        private void preview_BuildWindowCore(object sender, BuildWindowCoreEventArgs e)
        {
            int pixelWidth = (int)CoordinateUtil.DipToPixel(previewWidth, true);
            int pixelHeight = (int)CoordinateUtil.DipToPixel(previewHeight, false);

            m_PreviewHandle = ThemeShowHelper.GetPreviewHandle(e.HwndParent.Handle, pixelWidth, pixelHeight);
            e.NativeHandle = m_PreviewHandle;
        }

        /// <summary>
        /// Switches from the still bitmap to the live host, then gives the helper a new engine set
        /// from ToEngineSet together with the stored native handle and the pixel size.
        /// </summary>
        void StartPreview()
        {
            var hwndHostWidget = Find("IDC_ThemeShowPreview") as Talretec.Controls.Widgets.HwndHostWidget;
            if (hwndHostWidget != null)
            {
                hwndHostWidget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }

            var bitmap = Find("IDC_ThemeShowPreviewBitmap") as HslPreviewThemeShow;
            if (bitmap != null)
            {
                bitmap.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }

            TalretecParameterSet parameterSet = ToEngineSet();
            int pixelWidth = (int)CoordinateUtil.DipToPixel(previewWidth, true);
            int pixelHeight = (int)CoordinateUtil.DipToPixel(previewHeight, false);

            ThemeShowHelper.StartPreview(parameterSet, m_PreviewHandle, pixelWidth, pixelHeight);
        }

        /// <summary>
        /// Renders a still preview. The helper draws into the device context of a GDI+ bitmap of
        /// the requested size, the result is copied into a frozen WPF BitmapSource, and the GDI
        /// objects are released. The custom skin path is passed only when the skin ID is 14;
        /// otherwise an empty string is passed.
        /// </summary>
        public Image GetImage(double width, double height)
        {
            Bitmap bmp = new Bitmap((int)width, (int)height);
            Graphics g = Graphics.FromImage(bmp);

            string path = "";

            if (Set.GetUInt((uint)ItemId.IDC_SkinID) == 14)
                path = Set.GetString((uint)ItemId.IDC_CustomSkinPath);

            // No other Graphics call may run between GetHdc and ReleaseHdc, so the release follows
            // the draw directly.
            ThemeShowHelper.DrawPreview(g.GetHdc(), (int)width, (int)height, path);
            g.ReleaseHdc();
            g.Flush();

            // GetHbitmap creates a new GDI bitmap that the caller must free, so DeleteObject
            // follows once CreateBitmapSourceFromHBitmap has copied it.
            IntPtr hbitmap = bmp.GetHbitmap();
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            NativeMethods.DeleteObject(hbitmap);
            // Freezing makes the source read-only, so it can be used from any thread.
            bitmapSource.Freeze();

            Image image = new Image(Engine, bitmapSource);

            bmp.Dispose();
            bmp = null;

            g.Dispose();
            g = null;

            return image;
        }

        #endregion
        #region Setter ToEgineSet

        //엔진으로 보내는 셋
        public TalretecParameterSet ToEngineSet()
        {
            // Builds a new set for the engine from Set, using numeric keys from 16384 upward.
            // Theme, skin and transition come first, then the options, timings and sound.
            TalretecParameterSet parameterSet = new TalretecParameterSet(572);

            //Skin Id 순으로 Skin,Transition,Attribute
            parameterSet.SetUInt(16384, 8, Set.GetUInt((uint)ItemId.IDC_ThemeShowID));  //이거 안대입하면 기본값나옴.
            parameterSet.SetUInt(16385, 8, Set.GetUInt((uint)ItemId.IDC_SkinID));
            parameterSet.SetUInt(16386, 8, Set.GetUInt((uint)ItemId.IDC_TransitionID));

            // The engine value is the inverse of the check: a checked "use the document's
            // transition" (non-zero) becomes 0, and an unchecked one becomes 1.
            parameterSet.SetInt(16387, 4, (Set.GetInt((uint)ItemId.IDC_UseTransitionSetDocument)) != 0 ? 0 : 1);
            parameterSet.SetInt(16388, 4, Set.GetInt((uint)ItemId.IDC_ByClick));
            parameterSet.SetInt(16389, 4, Set.GetInt((uint)ItemId.IDC_TransitionAfterTime));

            // Float values are scaled by 1000 and truncated, so 2.5 becomes 2500; the speed below
            // is converted the same way.
            parameterSet.SetUInt(16390, 8, (int)(Set.GetFloat((uint)ItemId.IDC_TransitionAfterTimeSpin) * 1000f));

            parameterSet.SetUInt(16391, 8, Set.GetUInt((uint)ItemId.IDC_AttributeID));   //속성도 변경됬을 시 해당값에 넣는 일은 없지만 default값과 같게 대입.

            parameterSet.SetUInt(16392, 8, (int)(Set.GetFloat((uint)ItemId.IDC_TransitionSpeed) * 1000f));

            // sound info
            parameterSet.SetUInt(16393, 8, Set.GetUInt((uint)ItemId.IDC_TransitionSound));
            parameterSet.SetUInt(16395, 8, Set.GetUInt((uint)ItemId.IDC_TransitionSoundLoop));

            // A user sound is stored by name, and the frame's sound list resolves that name to the
            // path the engine receives.
            string soundPath = Set.GetString((uint)ItemId.IDC_SoundFilePath);
            HslFrame frame = HslApp.Instance.Current;
            if (frame != null)
            {
                HslSoundList soundList = frame.GetSoundList();
                if (soundList != null)
                    soundPath = soundList.GetUserSoundPath(soundPath);
            }
            parameterSet.SetString(16394, soundPath);

            //Custom 화면 효과
            if (Set.GetUInt((uint)ItemId.IDC_SkinID) == 14)
            {
                // The custom skin path is added only when the skin ID is 14, the same test
                // GetImage uses.
                parameterSet.SetString(16396, Set.GetString((uint)ItemId.IDC_CustomSkinPath));
            }

            return parameterSet;
        }
        #endregion


        /// <summary>
        /// Registers this dialog as the bitmap widget's drawing source if none is set yet, then
        /// invalidates the widget so it repaints.
        /// </summary>
        void DrawPreview()
        {
            var bitmap = Find("IDC_ThemeShowPreviewBitmap") as HslPreviewThemeShow;
            if (bitmap != null)
            {
                if (bitmap.DrawPreviewIntf == null)
                    bitmap.DrawPreviewIntf = this;

                bitmap.InvalidateVisual();
            }
        }
    }
}
