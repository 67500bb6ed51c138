using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl;
using HslAppModule;
using System;
using System.Collections.Generic;

namespace Hsl.Updater
{
    /// <summary>
    /// 업데이트 클래스
    /// </summary>
    /// <remarks>
    /// 위젯에 대한 기본 업데이트를 담당하는 클래스입니다.
    /// </remarks>
    internal class HslUpdater : IUpdater
    {
        #region 프로퍼티

        /// <summary>
        /// Action의 ID 정보를 조회하거나 설정합니다.
        /// </summary>
        /// <returns>Action ID</returns>
        /// <remarks>DRM과 연동하여, 문서 배포용인 경우 사용하는 Icommand와 같은 기능의 actionid 입니다.</remarks>
        protected int ActionId
        {
            get;
            private set;
        }

        #endregion

        #region 함수

        /// <summary>
        /// 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그 값</param>
        public virtual void Update(Widget widget, int flag)
        {
            // A null widget is ignored without touching ActionId, so ActionId keeps its value from
            // the previous call.
            if (widget == null)
            {
                return;
            }

            HslCommand hslCommand = null;
            // Widgets without an HslCommand skip the flag filter and are updated on every pass;
            // their updaters serve no command, so ActionId stays 0.
            if (widget.CommandRef is HslCommand)
            {
                hslCommand = widget.CommandRef as HslCommand;

                // 문서 배포 기능 DRM 연동
                this.ActionId = hslCommand.ActionId;

                // Stops before any state change, so a widget outside this update pass keeps its
                // current enabled state and value.
                if (!this.IsUpdaterRun(flag, hslCommand.UpdateFlag))
                {
                    return;
                }
            }

            if (!this.IsEnabled(hslCommand))
            {
                // Order matters: disable first, then let the subclass set visibility, then drop
                // any list selection so a disabled list shows nothing selected.
                widget.IsEnabled = false;
                this.OnVisible(widget);
                this.UnselectWidget(widget);

                // 비활성화 인경우도 데이터를 갱신할지를 결정
                if (this.IsDisableUpdate())
                {
                    this.OnUpdate(widget, flag);
                }

                return;
            }

            // OnVisible runs on both paths, so visibility is decided independently of enabling.
            widget.IsEnabled = true;
            this.OnVisible(widget);
            this.OnUpdate(widget, flag);
        }

        /// <summary>
        /// 하위 클래스에서 컨트롤의 활성화에 대한 조건을 추가합니다.
        /// </summary>
        /// <returns>활성화 조건 만족 여부</returns>
        protected virtual bool OnIsEnabled()
        {
            return true;
        }

        /// <summary>
        /// 하위 클래스에서 컨트롤의 보이기에 대한 조건을 추가합니다.
        /// </summary>
        /// <param name="widget">보이기를 추가로 설정할 컨트롤</param>
        protected virtual void OnVisible(Widget widget)
        {
        }

        /// <summary>
        /// 하위 클래스에서 컨트롤의 특정 업데이트 처리를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected virtual void OnUpdate(Widget widget, int flag)
        {
        }

        /// <summary>
        /// 비활성화 상태인 경우에도 데이터를 업데이트 할지를 결정합니다.
        /// </summary>
        /// <returns>데이터를 갱신할건지</returns>
        protected virtual bool IsDisableUpdate()
        {
            return false;
        }

        /// <summary>
        /// Layout 활성화 일때만 Enable 체크를 할 것인지 여부를 반환한다.
        /// </summary>
        /// <returns>Layout 활성화 여부 또는 Layout 활성화 or 비활성화 모드 반환 여부</returns>
        protected virtual bool OnIsCheckLayout()
        {
            return true;
        }

        /// <summary>
        /// 하위 클래스에서 DRM의 활성화에 대한 조건을 추가합니다.
        /// </summary>
        /// <returns>DRM 활성화 여부</returns>
        protected virtual bool OnIsDRMEnabled(string drmCommandName)
        {
            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return false;
            }

            // A positive ActionId takes precedence over the command name; zero or negative falls
            // back to the name check.
            if (this.ActionId > 0)
            {
                return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionEnable(this.ActionId, moFrame.FrameWindow.GetWindowHandle(true));
            }

            return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionEnable(drmCommandName, moFrame.FrameWindow.GetWindowHandle(true));
        }

        /// <summary>
        /// 문서 보호 기능에서 해제할 CommandName을 가져옵니다.
        /// </summary>
        /// <returns>DRM 해제될 CommandName</returns>
        protected virtual string GetDRMCommandName()
        {
            return string.Empty;
        }

        /// <summary>
        /// 위젯의 활성화 조건을 반환합니다.
        /// </summary>
        /// <param name="command">활성화 조건을 확인할 hslCommand</param>
        /// <returns>활성화 조건 만족 여부</returns>
        private bool IsEnabled(HslCommand command)
        {
            // A subclass can turn off the layout check altogether; when it is on, the command's
            // own IsCheckLayout can still turn it off.
            bool useUpdateFlag = this.OnIsCheckLayout();
            if (useUpdateFlag)
            {
                if (command != null)
                {
                    useUpdateFlag = command.IsCheckLayout;
                }

                if (useUpdateFlag && this.IsNullLayout())
                {
                    return false;
                }
            }

            // A bound command's name always replaces the subclass's DRM name.
            string drmCommandName = this.GetDRMCommandName();
            if (command != null)
            {
                drmCommandName = command.Name;
            }

            // Order of checks: layout, then DRM, then subclass conditions, then the command's own
            // state; the first failure disables the widget.
            if (!this.OnIsDRMEnabled(drmCommandName))
            {
                return false;
            }

            if (!this.OnIsEnabled())
            {
                return false;
            }

            if (command != null)
            {
                return command.IsEnabled;
            }

            return true;
        }

        /// <summary>
        /// 리본 UI를 비활성화 할지의 여부를 반환합니다.
        /// </summary>
        /// <returns>비활성화 여부</returns>
        private bool IsNullLayout()
        {
            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return true;
            }

            if (!moFrame.IsLoaded)
            {
                return true;
            }

            if (moFrame.LayoutManager == null)
            {
                return true;
            }

            // Layout type 0 counts as no layout, the same as a missing or unloaded frame.
            if (moFrame.LayoutManager.GetActiveLayoutType() == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 열리지 않은 창과 관련된 데이터를 해제합니다.
        /// </summary>
        /// <param name="widget">해제할 워젯</param>
        private void UnselectWidget(Widget widget)
        {
            if (widget == null)
            {
                return;
            }

            // Buttons have no selection to clear.
            if (widget is Button)
            {
                return;
            }

            if (widget is List)
            {
                (widget as List).SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Decides whether a widget bound to a command with checkFlag takes part in the update pass
        /// for flag.
        /// </summary>
        private bool IsUpdaterRun(int flag, int checkFlag)
        {
            // 인자로 입력받은 업데이트 쓰레드의 모든 컨트롤을 업데이트 해주는 경우
            if (HslUpdaterFlag.IsEqual(flag, -1))
            {
                return true;
            }

            // 스레드 인경우 체크
            if (HslUpdaterFlag.IsContain(flag, checkFlag))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
