using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;
using System.Windows;
using HwordDefine;
using HwordAppModule;
using TalretecParameterSetModule;

using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hword.Updater
{
    /// <summary>
    /// Updater Base
    /// </summary>
    internal class HwordUpdater : IUpdater
    {
        #region Protected
        /// <summary>
        /// 액션 아이디
        /// </summary>
        protected int ActionID { get; set; }

        /// <summary>
        /// Widget의 상태를 갱신한다.
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        public void Update(Widget widget, int flag)
        {
            // A null widget is ignored, so callers may pass any lookup result without checking it.
            if (widget == null)
                return;

            // Action ID를 얻는다.
            HwordCommand command = null;

            // Only widgets bound to an HwordCommand carry an action id; every other widget runs
            // with ActionID 0, which later skips the engine and action-manager queries.
            if (widget.CommandRef is HwordCommand)
            {
                command = widget.CommandRef as HwordCommand;
                ActionID = command.ActionId;

                //컨트롤 실행 가능여부 판단
                if (PreUpdateUI(widget, flag) == false)
                    return;
            }
            else
                ActionID = 0;

            // The widget starts enabled, and each later branch may turn it off, so every path
            // leaves a decided state.
            widget.IsEnabled = true;

            //Document를 구해온다.
            HwordDocProxy doc = HwordFrameManager.Instance.ActiveFrame.Document;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            // With no document there is no view either, so only the command's actor flags decide
            // enabling, and OnUpdate is never reached.
            if (doc == null) //!< 문서가 없는 경우(문서도 없고 뷰도 없음)
            {
                if (command != null)
                {
                    // The first mask clears bit 0x20000000 and the second keeps 0x20000040, so the
                    // test comes down to bit 0x40 alone.
                    if ((command.ActorFlagsEx & 0xDFFFFFFFu & 0x20000040u) != 0)
                        widget.IsEnabled = true;
                    else
                        widget.IsEnabled = false;
                }
                else
                    widget.IsEnabled = false;

                // OnVisible and ForcedUpdate still run on this early exit so subclasses can set
                // visibility and forced state without a document.
                OnVisible(widget);
                ForcedUpdate(widget);

                return;
            }
            else
            // 액션 가능한지 확인한다.
            {
                if (IsEnabled(command) == false)
                {
                    widget.IsEnabled = false;

                    // A disabled control must not keep showing a checked button or a selected list
                    // row.
                    UnselectWidget(widget);

                    OnVisible(widget);
                    ForcedUpdate(widget);

                    return;
                }

                OnVisible(widget);

                // OnUpdate runs only for a visible widget while the frame's view is active;
                // otherwise the widget is disabled even though IsEnabled passed.
                if (HwordFrameManager.Instance.ActiveFrame.FrameProxy.IsActiveView() && widget.Visibility == Visibility.Visible)
                {
                    OnUpdate(widget, flag);

                    // Enabling a child re-enables a disabled parent and grandparent, so the child
                    // stays reachable in the ribbon tree.
                    if (widget.IsEnabled && widget.Parent != null)
                    {
                        if (!widget.Parent.IsEnabled)
                            widget.Parent.IsEnabled = true;

                        if (widget.Parent.Parent != null && widget.Parent.Parent.IsEnabled == false)
                        {
                            widget.Parent.Parent.IsEnabled = true;
                            // The return makes no difference here, because this is already the end
                            // of the method.
                            return;
                        }
                    }
                }
                else
                    widget.IsEnabled = false;
            }
        }

        /// <summary>
        /// On update를 강제로 호출하기 위해 재정의된다.
        /// </summary>
        /// <param name="widget"></param>
        protected virtual void ForcedUpdate(Widget widget)
        {
        }
        /// <summary>
        /// On Update 호출한다.
        /// </summary>
        /// <param name="widget">및 갱신 상태를 나타내는 플래그자</param>
        /// <param name="flag"></param>
        protected virtual void OnUpdate(Widget widget, int flag)
        {
            // A widget can match both casts if Check derives from Button, and then both helpers
            // run on it.
            Button button = widget as Button;

            if (button != null)
                _OnUpdateButton(button);

            Check checkButton = widget as Check;

            if (checkButton != null)
                _OnUpdateCheck(checkButton);
        }

        /// <summary>
        /// Checks that are global to the document: protection, licence, edit rights, read-only
        /// mode, online-service option and OLE server mode. For a non-null command the actor flags
        /// can exempt it from some of these.
        /// </summary>
        protected bool PreEnabled(HwordCommand command)
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;

            // A null command has no actor flags, so every document-level restriction applies
            // without exemptions.
            if (command == null)
            {
                //현재 문서가 문서보호상태이면
                if (marker != null && marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().IsDocumentProtectionState())
                {
                    return false;
                }

                //라이센스 만료
                if (HwordApp.Instance.EngineProxy.IsLicenseExpired())
                {
                    return false;
                }

                HwordDocProxy docProxy = HwordFrameManager.Instance.ActiveFrame.Document;
                if (docProxy != null && HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(docProxy.GetDRMAuthority()) == false)
                {
                    return false;
                }

                if (docProxy != null && docProxy.GetReadOnlyMode())
                {
                    return false;
                }
                return true;
            }

            //현재 문서가 문서 보호 상태일 때
            if (marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().IsDocumentProtectionState())
            {
                //보호모드에서 활성화해야 하는 액션일때
                if ((command.ActorFlagsEx & 0x20000080u) == 0x20000080u)
                {
                    return true;
                }

                return false;
            }

            //라이센스 만료상태에서 활성화할 수 없는 액션이면
            if ((command.ActorFlagsEx & 0x20000020u) != 0x20000020u && HwordApp.Instance.EngineProxy.IsLicenseExpired())
            {
                return false;
            }

            //실시간 서비스 가능 옵션이 off 이고 실시간 서비스 가능 옵션을 가지고 있으면
            if ((command.ActorFlagsEx & 0x20000008u) == 0x20000008u && HwordApp.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }

            //읽기 전용 문서에서 실행할 수 없는 액션이면
            if ((command.ActorFlagsEx & 0x20000004u) != 0x20000004u)
            {
                //DRM에 의해 편집 권한이 없거나 읽기 전용이면
                if (!HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(HwordFrameManager.Instance.ActiveFrame.Document.GetDRMAuthority()) ||
                    HwordFrameManager.Instance.ActiveFrame.Document.GetReadOnlyMode())
                {
                    return false;
                }
            }

            //DRM에 의해 메모보기/숨기기 옵션이 서명자에게 읽기 전용이면
            if ((command.ActorFlagsEx & 0x20000100u) == 0x20000100u && !HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(HwordFrameManager.Instance.ActiveFrame.Document.GetDRMAuthority()))
            {
                return false;
            }

            //DRM에 의해 문서정보 옵션이 서명자에게 읽기 전용이면
            if ((command.ActorFlagsEx & 0x20000200u) == 0x20000200u && !HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(HwordFrameManager.Instance.ActiveFrame.Document.GetDRMAuthority()))
            {
                return false;
            }

            //OLE 서버 모드면서 OLE 서버에서 불가능한 옵션이면
            if ((command.ActorFlagsEx & 0x20000400u) == 0x20000400u && HwordFrameManager.Instance.ActiveFrame.IsOleServerMode())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 주어진 Action이 현 상태에서 실행될수 있는가를 확인한다.
        /// </summary>
        /// <returns>실행될수 있으면 true, 아니면 false</returns>
        public virtual bool IsEnabled(HwordCommand command)
        {
            if (command != null && command.ActionId > 0)
            {
                if (HwordApp.Instance.EngineProxy.CheckActionEnable(command.ActionId) == false)
                    return false;
            }

            if (!PreEnabled(command))
                return false;

            if (!OnIsEnabled())
                return false;

            if (command != null)
            {
                // Commands without a positive id, or with no registered action, are enabled once
                // the earlier checks pass.
                if (command.ActionId <= 0)
                {
                    return true;
                }

                if (HwordActionManager.GetInstance().IsExitsAction(command.ActionId) == false)
                {
                    return true;
                }

                return HwordActionManager.GetInstance().IsEnabledAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, command.ActionId);
            }

            return true;
        }

        /// <summary>
        /// 실행 가능 상태를 리턴한다.
        /// </summary>
        /// <returns></returns>
        protected virtual bool OnIsEnabled()
        {
            return true;
        }

        /// <summary>
        /// 가시 상태다.
        /// </summary>
        /// <param name="widget"></param>
        protected virtual void OnVisible(Widget widget)
        {
        }
        #endregion Talretec.Word.Updater.Updater implementation

        #region Private Member

        /// <summary>
        /// On Update 호출로 UI 갱신한다.
        /// </summary>
        /// <param name="button">및 갱신 상태를 나타내는 플래그자</param>
        private void _OnUpdateButton(Button button)
        {
            // ActionID comes from the last Update call; UpdateAction sets both the enabled and
            // checked state when it handles the action.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            bool bEnable = false;
            bool bChecked = false;

            if (ActionID > 0 && HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, ActionID, ref bEnable, ref bChecked))
            {
                button.IsChecked = bChecked;
                button.IsEnabled = bEnable;
            }
            else
                button.IsEnabled = OnIsEnabled();
        }

        private void _OnUpdateCheck(Check checkButton)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;
            bool bEnable = false;
            // The current checked value is the default, so it is kept when UpdateAction leaves
            // bChecked as it is. A null IsChecked throws here.
            bool bChecked = checkButton.IsChecked.Value;

            if (ActionID > 0 && HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, ActionID, ref bEnable, ref bChecked))
            {
                checkButton.IsChecked = bChecked;
                checkButton.IsEnabled = bEnable;
            }
            else
                checkButton.IsEnabled = OnIsEnabled();
        }

        /// <summary>
        /// Returns false when the update flag does not concern this command, and Update then stops
        /// before any state is touched.
        /// </summary>
        private bool PreUpdateUI(Widget widget, int flag)
        {
            if (widget == null)
                return false;

            HwordCommand command = widget.CommandRef as HwordCommand;
            if (command == null)
                return false;

            if (!IsUpdaterRun(flag, command.UpdateFlag))
                return false;

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return false;

            bool bEnabledFlag = true;

            //컨트롤 실행 가능여부 판단 
            widget.IsEnabled = bEnabledFlag;
            return bEnabledFlag;
        }

        private void UnselectWidget(Widget widget)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button != null)
            {
                if (button.IsChecked == true)
                    button.IsChecked = false;

                // A button is never treated as a list.
                return;
            }

            List list = widget as List;
            if (list != null)
                list.SelectedIndex = -1;
        }

        private bool IsUpdaterRun(int flag, int checkFlag)
        {
            // A flag of -1 means "update all" and matches every command. Otherwise any shared bit
            // is enough, for example flag 0x6 with UpdateFlag 0x2.
            if (flag == -1)
                return true;

            if ((flag & checkFlag) != 0)
                return true;

            return false;
        }
        #endregion Member
    }
}
