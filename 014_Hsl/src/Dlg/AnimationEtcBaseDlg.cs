/*
 * Hosts four effect lists from which the user picks one animation effect, then previews it or
 * applies it to the current selection. The constructor stores the animation type and builds two
 * tables of item positions to gray out per list; OnInitDialog loads the saved preview and
 * keep-apply checkbox states, hooks the widget handlers, sets the caption and picks the first
 * enabled base effect. OnInitDialog and each visible Update recompute which lists and items are
 * enabled from the frame's current selection. Picking in one list clears the other lists and
 * raises ExecutePreviewEffect when preview is checked. The Apply button raises ExecuteApply with
 * the selected list and closes the dialog unless keep-apply is checked, while checkbox changes are
 * written back to application properties.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;
using HslAppModule;
using static Hsl.Define.HslDef;
using static Hsl.Define.HslAnimationDef;

namespace Hsl.Dlg
{
    /// <summary>
    /// 动画对话框类
    /// </summary>
    internal class AnimationEtcBaseDlg : ParameterSetDlg
    {
        /// <summary>
        /// 控件ＩＤ
        /// </summary>
        public enum ItemId
        {
            None = -1,
            /// <summary>
            /// 基本效果动画列表
            /// </summary>
            IDC_BaseEffectList = 0,
            /// <summary>
            /// 温和效果动画列表
            /// </summary>
            IDC_SoftEffectList,
            /// <summary>
            /// 适中效果动画列表
            /// </summary>
            IDC_MildEffectList,
            /// <summary>
            /// 华丽效果动画列表
            /// </summary>
            IDC_SpectacularEffectList,
            /// <summary>
            /// 预览
            /// </summary>
            IDC_Preview,
            /// <summary>
            /// 保持应用
            /// </summary>
            IDC_KeepApply
        }


        public enum SetId
        {
            Main = 0
        };

        /// <summary>
        /// 新建OR編集
        /// </summary>
        public bool IsModify
        {
            // SetCaption reads this to choose between the new and the change caption, and
            // SetCaption runs inside OnInitDialog, so a caller must set it after construction
            // (which resets it to false) but before the dialog initializes.
            get;
            set;
        }
        /// <summary>
        /// Fixed by the constructor; InitDisableMap and SetCaption both switch on it, so it decides
        /// which items can be grayed out and which title string is shown.
        /// </summary>
        private AnimationType Type
        {
            get;
            set;
        }
        /// <summary>
        /// Maps a list's widget name to the item positions grayed out when the selection holds a
        /// group shape or a table; keys are the same names Find looks up, and InitDisableMap fills
        /// it.
        /// </summary>
        private Dictionary<string, List<int>> GroupDisableMap
        {
            get;
            set;
        }
        /// <summary>
        /// Maps a list's widget name to the item positions grayed out when the selection holds no
        /// text object and no group or table; for every type set up here, each list's entries are a
        /// subset of its GroupDisableMap entries.
        /// </summary>
        private Dictionary<string, List<int>> NotTextDisableMap
        {
            get;
            set;
        }
        /// <summary>
        /// This class never reads it; it is only set by callers and cleared to null during managed
        /// dispose.
        /// </summary>
        public IActor EventHandlerOwner
        {
            get;
            set;
        }

        /// <summary>
        /// Raised by OnExecutePreviewEffect with the changed list as sender, and only while the
        /// preview checkbox is checked.
        /// </summary>
        public event EventHandler ExecutePreviewEffect;
        /// <summary>
        /// Raised by OnExecuteApply with the selected list as sender and null event arguments; a
        /// handler reads the chosen effect from that list.
        /// </summary>
        public event RoutedEventHandler ExecuteApply;
        /// <summary>
        /// Makes Dispose run its body once, so repeated calls neither unregister twice nor call
        /// base.Dispose again.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 回りくどいが、基本コンストラクタ
        /// </summary>
        /// <param name="engine">エンジン</param>
        /// <param name="uxXmlPath">Uxフレームワーク上のダイアログ用xmlファイル</param>
        public AnimationEtcBaseDlg(Engine engine, string uxXmlPath, AnimationType type)
            : base(engine, uxXmlPath)
        {
            // Type has to be assigned before InitDisableMap, because that method switches on Type
            // to decide which maps to fill.
            Type = type;
            IsModify = false;
            InitDisableMap();
        }

        #region Dispose

        /// <summary>
        /// Standard dispose pattern: the managed branch unregisters both event delegates and drops
        /// the owner reference, then the base releases its own resources and the flag is set last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                EventHandlerOwner = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            Talretec.Controls.Native.ExtensionMethods.Dispose(ExecutePreviewEffect);
            Talretec.Controls.Native.ExtensionMethods.Dispose(ExecuteApply);
        }

        #endregion

        /// <summary>
        ///画面初期化
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The stored preview preference is copied into the parameter set as 1 or 0 before
            // BindCheck runs, so the checkbox opens in its saved state; OnExecutePreview later
            // treats 0 as unchecked.
            bool previewCheck = (bool)HslApp.Instance.AppProperty.GetProperty(HslFrameProperty.HSL_PROPERTY_PREVIEW_ANIMATION);
            Set.SetUInt((int)ItemId.IDC_Preview, 6, (previewCheck) ? (uint)1 : (uint)0);
            // Same restore for the keep-apply preference, which OnExecuteApply checks to decide
            // whether the dialog closes after applying.
            bool continueApplyCheck = (bool)HslApp.Instance.AppProperty.GetProperty(HslFrameProperty.HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC);
            Set.SetUInt((int)ItemId.IDC_KeepApply, 6, (continueApplyCheck) ? (uint)1 : (uint)0);

            //プレビューチェック
            Talretec.Controls.Widgets.Check check = Find("IDC_Preview", true) as Talretec.Controls.Widgets.Check;
            if (check != null)
            {
                // Binding after SetUInt lets the check widget take the restored value from the
                // parameter set.
                Binder.BindCheck(check, Set, (int)ItemId.IDC_Preview, false);
                // Each click writes the new preview state back to the application property, so the
                // next dialog opens with it.
                check.Commanding += PreviewCheck_Commanding;
            }

            //継続適用チェック
            Talretec.Controls.Widgets.Check keepApplyCheck = Find("IDC_KeepApply", true) as Talretec.Controls.Widgets.Check;
            if (keepApplyCheck != null)
            {
                Binder.BindCheck(keepApplyCheck, Set, (int)ItemId.IDC_KeepApply, false);
                // Each click persists the keep-apply state through OnExecuteKeepApply.
                keepApplyCheck.Commanding += KeepApplyCheck_Commanding;
            }

            //基本効果リストの選択変更
            Talretec.Controls.Widgets.List baseList = Find("IDC_BaseEffectList", true) as Talretec.Controls.Widgets.List;
            if (baseList != null)
            {
                // All four lists share EffectList_Commanding, which keeps a single selection
                // across lists and then previews it.
                baseList.Commanding += EffectList_Commanding;
            }
            //温和リストの選択変更
            Talretec.Controls.Widgets.List softList = Find("IDC_SoftEffectList", true) as Talretec.Controls.Widgets.List;
            if (softList != null)
            {
                softList.Commanding += EffectList_Commanding;
            }
            //適度リストの選択変更
            Talretec.Controls.Widgets.List mildList = Find("IDC_MildEffectList", true) as Talretec.Controls.Widgets.List;
            if (mildList != null)
            {
                mildList.Commanding += EffectList_Commanding;
            }
            //華麗リストの選択変更
            Talretec.Controls.Widgets.List spectList = Find("IDC_SpectacularEffectList", true) as Talretec.Controls.Widgets.List;
            if (spectList != null)
            {
                spectList.Commanding += EffectList_Commanding;
            }
            //適用ボタン
            Talretec.Controls.Widgets.Button applyButton = Find("IDC_Apply", true) as Talretec.Controls.Widgets.Button;
            if (applyButton != null)
            {
                // The apply button is found by widget name only; it has no ItemId entry and no
                // parameter-set value.
                applyButton.Commanding += Apply_Commanding;
            }

            // The caption depends on IsModify as it stands when initialization runs.
            SetCaption();

            // EnableCtrl returns false when there is no current frame or nothing is selected; the
            // lists then stay disabled and no per-item rule is applied.
            if (EnableCtrl())
            {
                EnableAnimationListCtrl();
            }

            //リストにフォーカスを設定し、対象リストを選択
            if (baseList != null)
            {
                // Focus goes to the base list, and the loop below selects its first item that is
                // still enabled after the gray-out rules.
                baseList.Focus();
                int dataIndex = 0;
                // dataIndex counts every item, including disabled ones, so it matches the list
                // position; for example, an imposing dialog with a group shape selected grays out
                // positions 0 to 3, so position 4 is selected. If every item is disabled, nothing
                // is selected.
                foreach (Talretec.Controls.Data data in baseList.ItemsSource)
                {
                    if (data.IsEnabled)
                    {
                        baseList.SelectedIndex = dataIndex;
                        break;
                    }
                    ++dataIndex;
                }
            }
        }

        public override void Update(int flag)
        {
            // 非表示ならスルー
            if (Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            // Enabling is recomputed on every visible update, so the lists follow changes to the
            // frame's selection while the dialog stays open.
            if (EnableCtrl())
            {
                EnableAnimationListCtrl();
            }

            base.Update(flag);
        }

        #region EventHandler

        /// <summary>
        /// プレビュー選択変更（プレビュー処理を実行）
        /// </summary>
        private void PreviewCheck_Commanding(object sender, EventArgs e)
        {
            OnExecutePreview();
        }

        /// <summary>
        /// 継続適用チェック
        /// </summary>
        private void KeepApplyCheck_Commanding(object sender, EventArgs e)
        {
            OnExecuteKeepApply();
        }

        /// <summary>
        /// リスト選択変更
        /// </summary>
        private void EffectList_Commanding(object sender, EventArgs e)
        {
            // Other lists are cleared before the preview runs, so only the list that changed holds
            // a selection when handlers see it.
            OnChangedSelection(sender, e);
            OnExecutePreviewEffect(sender, e);
        }

        /// <summary>
        /// 適用ボタンクリック（適用処理を実行する）
        /// </summary>
        private void Apply_Commanding(object sender, EventArgs e)
        {
            // Apply runs the selected effect and may close the dialog; see OnExecuteApply.
            OnExecuteApply();
        }
        #endregion

        #region Method

        /// <summary>
        /// 適用可否リスト設定
        /// </summary>
        private void InitDisableMap()
        {
            // Both maps are rebuilt from scratch, so the Add calls below never hit a duplicate
            // key. Each map gets its own List instances.
            GroupDisableMap = new Dictionary<string, List<int>>();
            NotTextDisableMap = new Dictionary<string, List<int>>();
            switch (Type)
            {
                // Appearing and disappearing use identical positions in both maps, so for these
                // types a group or table selection and a non-text selection gray out the same
                // items.
                case AnimationType.AnimationTypeAppear:
                    {
                        // 温和ペイン
                        List<int> frip = new List<int>();
                        frip.Add(1);
                        GroupDisableMap.Add("IDC_SoftEffectList", frip);
                        List<int> fipNotText = new List<int>();
                        fipNotText.Add(1);
                        NotTextDisableMap.Add("IDC_SoftEffectList", fipNotText);

                        // 適度ペイン
                        List<int> zoomAndBlinds = new List<int>();
                        zoomAndBlinds.Add(8);
                        zoomAndBlinds.Add(9);
                        GroupDisableMap.Add("IDC_MildEffectList", zoomAndBlinds);
                        List<int> zoomAndBlindsNotText = new List<int>();
                        zoomAndBlindsNotText.Add(8);
                        zoomAndBlindsNotText.Add(9);
                        NotTextDisableMap.Add("IDC_MildEffectList", zoomAndBlindsNotText);

                        // 華麗ペイン
                        List<int> zoomAndScaleAndBounce = new List<int>();
                        zoomAndScaleAndBounce.Add(9);
                        zoomAndScaleAndBounce.Add(13);
                        zoomAndScaleAndBounce.Add(16);
                        GroupDisableMap.Add("IDC_SpectacularEffectList", zoomAndScaleAndBounce);
                        List<int> zoomAndScaleAndBounceNotText = new List<int>();
                        zoomAndScaleAndBounceNotText.Add(9);
                        zoomAndScaleAndBounceNotText.Add(13);
                        zoomAndScaleAndBounceNotText.Add(16);
                        NotTextDisableMap.Add("IDC_SpectacularEffectList", zoomAndScaleAndBounceNotText);
                    }
                    break;

                case AnimationType.AnimationTypeDisappear:
                    {
                        // 温和ペイン
                        List<int> frip = new List<int>();
                        frip.Add(1);
                        GroupDisableMap.Add("IDC_SoftEffectList", frip);
                        List<int> fipNotText = new List<int>();
                        fipNotText.Add(1);
                        NotTextDisableMap.Add("IDC_SoftEffectList", fipNotText);

                        // 適度ペイン
                        List<int> zoomAndBlinds = new List<int>();
                        zoomAndBlinds.Add(8);
                        zoomAndBlinds.Add(9);
                        GroupDisableMap.Add("IDC_MildEffectList", zoomAndBlinds);
                        List<int> zoomAndBlindsNotText = new List<int>();
                        zoomAndBlindsNotText.Add(8);
                        zoomAndBlindsNotText.Add(9);
                        NotTextDisableMap.Add("IDC_MildEffectList", zoomAndBlindsNotText);

                        // 華麗ペイン
                        List<int> zoomAndScaleAndBounce = new List<int>();
                        zoomAndScaleAndBounce.Add(9);
                        zoomAndScaleAndBounce.Add(13);
                        zoomAndScaleAndBounce.Add(16);
                        GroupDisableMap.Add("IDC_SpectacularEffectList", zoomAndScaleAndBounce);
                        List<int> zoomAndScaleAndBounceNotText = new List<int>();
                        zoomAndScaleAndBounceNotText.Add(9);
                        zoomAndScaleAndBounceNotText.Add(13);
                        zoomAndScaleAndBounceNotText.Add(16);
                        NotTextDisableMap.Add("IDC_SpectacularEffectList", zoomAndScaleAndBounceNotText);
                    }
                    break;
                // Imposing restricts all four lists, and its group lists are supersets of its
                // non-text lists: in the base list, for example, a non-text selection grays out
                // positions 0 to 3, and a group or table selection also grays out 6 and 7.
                case AnimationType.AnimationTypeImpose:
                    {
                        // 基本ペイン
                        List<int> except =
                            new List<int>
                            {
                                0,
                                1,
                                2,
                                3,
                                6,
                                7
                            };
                        GroupDisableMap.Add("IDC_BaseEffectList", except);
                        List<int> exceptNotText =
                            new List<int>
                            {
                                0,
                                1,
                                2,
                                3
                            };
                        NotTextDisableMap.Add("IDC_BaseEffectList", exceptNotText);

                        // 温和ペイン
                        List<int> except1 =
                            new List<int>
                            {
                                0,
                                1,
                                2,
                                3,
                                4,
                                5,
                                6,
                                7,
                                8,
                                9,
                                10,
                                12,
                                13
                            };
                        GroupDisableMap.Add("IDC_SoftEffectList", except1);
                        List<int> exceptNotText1 =
                            new List<int>
                            {
                                0,
                                2,
                                5,
                                7
                            };
                        NotTextDisableMap.Add("IDC_SoftEffectList", exceptNotText1);

                        // 適度ペイン
                        List<int> except2 =
                            new List<int>
                            {
                                1,
                                4,
                                5
                            };
                        GroupDisableMap.Add("IDC_MildEffectList", except2);
                        List<int> exceptNotText2 =
                            new List<int>
                            {
                                4,
                                5
                            };
                        NotTextDisableMap.Add("IDC_MildEffectList", exceptNotText2);

                        // 華麗ペイン
                        List<int> except3 =
                            new List<int>
                            {
                                0,
                                2,
                                3,
                                4
                            };
                        GroupDisableMap.Add("IDC_SpectacularEffectList", except3);
                        List<int> exceptNotText3 =
                            new List<int>
                            {
                                0,
                                2,
                                4
                            };
                        NotTextDisableMap.Add("IDC_SpectacularEffectList", exceptNotText3);
                    }
                    break;
                // Motion-path dialogs leave both maps empty, so EnableAnimationListCtrl only
                // enables whole lists and grays out no item.
                case AnimationType.AnimationTypeMotion:
                    break;
            }
        }

        /// <summary>
        /// プレビューチェック可否
        /// </summary>
        private bool EnableCtrl()
        {
            // Without a current frame the method returns false and leaves every control's enabled
            // state unchanged.
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }
            bool isEnabled = true;

            // 何も選択されていなかったら、無効化する
            int shapeCount = hslFrame.GetSelectShapeCount();
            int animationObjCount = hslFrame.GetSelectAnimationAddOnCount();
            // Controls are disabled only when both counts are zero; one selected animation object
            // with no shapes (shapes 0, objects 1) still enables them.
            if (shapeCount == 0 && animationObjCount == 0)
            {
                isEnabled = false;
            }

            //基本効果リストの有効化
            Talretec.Controls.Widgets.List baseList = Find("IDC_BaseEffectList", true) as Talretec.Controls.Widgets.List;
            if (baseList != null)
            {
                baseList.IsEnabled = isEnabled;
            }
            //温和リストの有効化
            Talretec.Controls.Widgets.List softList = Find("IDC_SoftEffectList", true) as Talretec.Controls.Widgets.List;
            if (softList != null)
            {
                softList.IsEnabled = isEnabled;
            }
            //適度リストの有効化
            Talretec.Controls.Widgets.List mildList = Find("IDC_MildEffectList", true) as Talretec.Controls.Widgets.List;
            if (mildList != null)
            {
                mildList.IsEnabled = isEnabled;
            }
            //華麗リストの有効化
            Talretec.Controls.Widgets.List spectList = Find("IDC_SpectacularEffectList", true) as Talretec.Controls.Widgets.List;
            if (spectList != null)
            {
                spectList.IsEnabled = isEnabled;
            }

            //プレビューチェックの有効化
            Talretec.Controls.Widgets.Check check = Find("IDC_Preview", true) as Talretec.Controls.Widgets.Check;
            if (check != null)
            {
                check.IsEnabled = isEnabled;
            }

            //継続適用チェックの有効化
            Talretec.Controls.Widgets.Check keepApplyCheck = Find("IDC_KeepApply", true) as Talretec.Controls.Widgets.Check;
            if (keepApplyCheck != null)
            {
                keepApplyCheck.IsEnabled = isEnabled;
            }

            //適用ボタンの有効化
            Talretec.Controls.Widgets.Button applyButton = Find("IDC_Apply", true) as Talretec.Controls.Widgets.Button;
            if (applyButton != null)
            {
                applyButton.IsEnabled = isEnabled;
            }

            // Callers use this result to decide whether the per-item rules in
            // EnableAnimationListCtrl are applied.
            return isEnabled;
        }

        /// <summary>
        /// 各アニメーションパレットリストの有効、無効化
        /// </summary>
        private void EnableAnimationListCtrl()
        {
            // Run after EnableCtrl has returned true; returning here leaves every item's enabled
            // state unchanged.
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            // 選択オブジェクトが画像、図形の場合は各リストを有効化にする
            foreach (string key in GroupDisableMap.Keys)
            {
                Talretec.Controls.Widgets.List list = Find(key, true) as Talretec.Controls.Widgets.List;
                if (list != null)
                {
                    List<int> disableList = null;
                    if (GroupDisableMap.TryGetValue(key, out disableList))
                    {
                        foreach (int itemNum in disableList)
                        {
                            ITalretecData item = list.GetItemAt(itemNum);
                            if (!item.IsEnabled)
                            {
                                item.IsEnabled = true;
                            }
                        }
                    }
                }
            }

            // テキストのみの場合
            foreach (string key in NotTextDisableMap.Keys)
            {
                Talretec.Controls.Widgets.List list = Find(key, true) as Talretec.Controls.Widgets.List;
                if (list != null)
                {
                    List<int> disableList = null;
                    if (NotTextDisableMap.TryGetValue(key, out disableList))
                    {
                        foreach (int itemNum in disableList)
                        {
                            ITalretecData item = list.GetItemAt(itemNum);
                            if (!item.IsEnabled)
                            {
                                item.IsEnabled = true;
                            }
                        }
                    }
                }
            }

            // 各リストが有効化されているかチェック
            Talretec.Controls.Widgets.List baseList = Find("IDC_BaseEffectList", true) as Talretec.Controls.Widgets.List;
            // Whole lists are enabled unconditionally here, which relies on this method being
            // called only after EnableCtrl found a selection.
            if (baseList != null)
            {
                // 無効ならば有効化、有効ならば何もしない
                baseList.IsEnabled = true;
            }
            Talretec.Controls.Widgets.List softList = Find("IDC_SoftEffectList", true) as Talretec.Controls.Widgets.List;
            if (softList != null)
            {
                // 無効ならば有効化、有効ならば何もしない
                softList.IsEnabled = true;
            }
            Talretec.Controls.Widgets.List mildList = Find("IDC_MildEffectList", true) as Talretec.Controls.Widgets.List;
            if (mildList != null)
            {
                // 無効ならば有効化、有効ならば何もしない
                mildList.IsEnabled = true;
            }
            Talretec.Controls.Widgets.List spectList = Find("IDC_SpectacularEffectList", true) as Talretec.Controls.Widgets.List;
            if (spectList != null)
            {
                // 無効ならば有効化、有効ならば何もしない
                spectList.IsEnabled = true;
            }

            // テキストのみかチェック
            bool containsTextObject = HslEnableUtilHelper.ContainsTextObjectShape(hslFrame.FrameProxy);
            bool containsGroupShape = HslEnableUtilHelper.ContainsGroupShape(hslFrame.FrameProxy);
            bool containsTable = HslEnableUtilHelper.ContainsTable(hslFrame.FrameProxy);
            // A group shape or table takes precedence and applies GroupDisableMap; otherwise a
            // selection without any text object applies NotTextDisableMap. A selection that
            // contains text and no group or table grays out nothing. For example, on the imposing
            // dialog a picture alone grays out base positions 0 to 3, and adding a group also
            // grays out 6 and 7.
            if (containsGroupShape || containsTable)
            {
                // グループ化された図形が含まれていたら、
                // 各リストの全体をグレーアウト
                foreach (string key in GroupDisableMap.Keys)
                {
                    Talretec.Controls.Widgets.List list = Find(key, true) as Talretec.Controls.Widgets.List;
                    if (list != null)
                    {
                        List<int> disableList = null;
                        if (GroupDisableMap.TryGetValue(key, out disableList))
                        {
                            foreach (int itemNum in disableList)
                            {
                                ITalretecData item = list.GetItemAt(itemNum);
                                if (item.IsEnabled)
                                {
                                    item.IsEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
            else if (!containsTextObject)
            {
                // アニメーションの一部を制限する必要がある場合
                foreach (string key in NotTextDisableMap.Keys)
                {
                    Talretec.Controls.Widgets.List list = Find(key, true) as Talretec.Controls.Widgets.List;
                    if (list != null)
                    {
                        List<int> disableList = null;
                        if (NotTextDisableMap.TryGetValue(key, out disableList))
                        {
                            foreach (int itemNum in disableList)
                            {
                                ITalretecData item = list.GetItemAt(itemNum);
                                if (item.IsEnabled)
                                {
                                    item.IsEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ダイアログタイトルを設定する
        /// </summary>
        private void SetCaption()
        {
            // Any type not handled below returns early, so the caption keeps whatever value it
            // already has.
            string strCaption = null;
            switch (Type)
            {
                case AnimationType.AnimationTypeAppear:
                    if (IsModify)
                    {
                        strCaption = "IDS_AnimationEtcChangeAppear";
                    }
                    else
                    {
                        strCaption = "IDS_AnimationEtcAppear";
                    }
                    break;
                case AnimationType.AnimationTypeImpose:
                    if (IsModify)
                    {
                        strCaption = "IDS_AnimationEtcChangeImposing";
                    }
                    else
                    {
                        strCaption = "IDS_AnimationEtcImposing";
                    }
                    break;
                case AnimationType.AnimationTypeDisappear:
                    if (IsModify)
                    {
                        strCaption = "IDS_AnimationEtcChangeDisappear";
                    }
                    else
                    {
                        strCaption = "IDS_AnimationEtcDisappear";
                    }
                    break;
                case AnimationType.AnimationTypeMotion:
                    if (IsModify)
                    {
                        strCaption = "IDS_AnimationEtcChangeMotionPath";
                    }
                    else
                    {
                        strCaption = "IDS_AnimationEtcMotionPath";
                    }
                    break;
                default:
                    return;
            }

            // The IDS_ names are resource keys resolved through the engine's string manager, not
            // display text.
            string caption = Engine.StringManager.GetString(strCaption, false);
            Caption = caption;
        }

        /// <summary>
        /// プレビュー処理
        /// </summary>
        private void OnExecutePreview()
        {
            // The value comes from the parameter set bound to the checkbox: 0 means unchecked and
            // any other value means checked. It is then persisted for the next dialog.
            bool isPreviewChecked = true;
            // プレビューチェックを保持
            if (Set.GetUInt((int)ItemId.IDC_Preview) == 0)
            {
                isPreviewChecked = false;
            }
            HslApp.Instance.AppProperty.SetProperty(HslFrameProperty.HSL_PROPERTY_PREVIEW_ANIMATION, isPreviewChecked);
        }

        /// <summary>
        /// 継続適用処理
        /// </summary>
        private void OnExecuteKeepApply()
        {
            // Same conversion as the preview setting; OnExecuteApply reads the widget itself, so
            // this stored value only affects the next OnInitDialog.
            bool isContinueChecked = true;
            // 継続適用チェックを保持
            if (Set.GetUInt((int)ItemId.IDC_KeepApply) == 0)
            {
                isContinueChecked = false;
            }
            HslApp.Instance.AppProperty.SetProperty(HslFrameProperty.HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC, isContinueChecked);
        }

        /// <summary>
        /// 効果の選択変更タイミング（プレビュー処理を実行）
        /// </summary>
        private void OnExecutePreviewEffect(object sender, EventArgs e)
        {
            // The widget's IsChecked is read directly; a missing checkbox or a null
            // (indeterminate) state counts as unchecked, so no preview event is raised.
            bool? isPreviewChecked = false;
            // プレビューチェック
            Talretec.Controls.Widgets.Check check = Find("IDC_Preview", true) as Talretec.Controls.Widgets.Check;
            if (check != null)
            {
                isPreviewChecked = check.IsChecked;
            }

            if (isPreviewChecked.HasValue && isPreviewChecked.Value)
            {
                if (ExecutePreviewEffect != null)
                {
                    ExecutePreviewEffect(sender, e);
                }
            }
        }

        /// <summary>
        /// 編集パレットのいずれかのリストが
        /// 選択が変更されたら、他パレットのリストは指定リストを除いて
        /// 選択解除する
        /// </summary>
        private void OnChangedSelection(object sender, EventArgs e)
        {
            // A sender that is not a List is ignored. Every other list with a selection is reset
            // to -1, which leaves at most one list selected for GetSelectList to find.
            Talretec.Controls.Widgets.List changedList = sender as Talretec.Controls.Widgets.List;
            if (changedList != null)
            {
                Talretec.Controls.Widgets.List baseList = Find("IDC_BaseEffectList", true) as Talretec.Controls.Widgets.List;
                if (baseList != null)
                {
                    // The changed list is skipped so that its new selection survives; the -1 test
                    // avoids touching lists that have nothing selected.
                    if ((baseList.SelectedIndex != -1) &&
                        !baseList.Equals(changedList))
                    {
                        baseList.SelectedIndex = -1;
                    }
                }
                Talretec.Controls.Widgets.List softList = Find("IDC_SoftEffectList", true) as Talretec.Controls.Widgets.List;
                if (softList != null)
                {
                    if ((softList.SelectedIndex != -1) &&
                        !softList.Equals(changedList))
                    {
                        softList.SelectedIndex = -1;
                    }
                }
                Talretec.Controls.Widgets.List mildList = Find("IDC_MildEffectList", true) as Talretec.Controls.Widgets.List;
                if (mildList != null)
                {
                    if ((mildList.SelectedIndex != -1) &&
                        !mildList.Equals(changedList))
                    {
                        mildList.SelectedIndex = -1;
                    }
                }
                Talretec.Controls.Widgets.List spectList = Find("IDC_SpectacularEffectList", true) as Talretec.Controls.Widgets.List;
                if (spectList != null)
                {
                    if ((spectList.SelectedIndex != -1) &&
                        !spectList.Equals(changedList))
                    {
                        spectList.SelectedIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// 適用ボタン（適用処理を実行する）
        /// </summary>
        private void OnExecuteApply()
        {
            // 全List検索
            Talretec.Controls.Widgets.List list = GetSelectList();
            if (list == null)
            {
                OnCancel();
                return;
            }

            //適用イベント登録がされている場合は、そのハンドラを実行
            if (ExecuteApply != null)
            {
                // The selected list is passed as sender; without a subscriber, the code still goes
                // on to the close decision below.
                ExecuteApply(list, null);
            }
            //継続適用チェックがOnなら閉じない
            bool? isContinueChecked = false;
            Talretec.Controls.Widgets.Check keepCheck = Find("IDC_KeepApply", true) as Talretec.Controls.Widgets.Check;
            if (keepCheck != null)
            {
                isContinueChecked = keepCheck.IsChecked;
            }

            // The dialog closes through OnOK unless keep-apply is checked; a missing checkbox or
            // null state counts as unchecked, so the dialog closes. While checked, the user can
            // apply more effects without reopening it.
            if (!isContinueChecked.HasValue || (isContinueChecked.Value == false))
            {
                OnOK();
            }
        }

        /// <summary>
        /// 選択状態の対象リストを返却
        /// </summary>
        private Talretec.Controls.Widgets.List GetSelectList()
        {
            // Lists are checked in the fixed order base, soft, mild, spectacular, and the first
            // with a selection is returned. Because OnChangedSelection leaves one list selected,
            // the order only matters if more than one selection survives.
            Talretec.Controls.Widgets.List baseList = Find("IDC_BaseEffectList", true) as Talretec.Controls.Widgets.List;
            if (baseList != null)
            {
                if (baseList.SelectedIndex != -1)
                {
                    return baseList;
                }
            }
            Talretec.Controls.Widgets.List softList = Find("IDC_SoftEffectList", true) as Talretec.Controls.Widgets.List;
            if (softList != null)
            {
                if (softList.SelectedIndex != -1)
                {
                    return softList;
                }
            }
            Talretec.Controls.Widgets.List mildList = Find("IDC_MildEffectList", true) as Talretec.Controls.Widgets.List;
            if (mildList != null)
            {
                if (mildList.SelectedIndex != -1)
                {
                    return mildList;
                }
            }
            Talretec.Controls.Widgets.List spectList = Find("IDC_SpectacularEffectList", true) as Talretec.Controls.Widgets.List;
            if (spectList != null)
            {
                if (spectList.SelectedIndex != -1)
                {
                    return spectList;
                }
            }

            // Null means no list holds a selection, which OnExecuteApply treats as a cancel.
            return null;
        }

        #endregion
    }
}
