/*
 * UI Automation peer for WorkspaceImpl that exposes the workspace as a toolbar named by its
 * caption. When the caption is empty, the automation name falls back to "Workspace" while
 * GetCaption returns an empty string. The element counts as a control only while a caption is set.
 * Its only child is the peer of the selected content, when that content is a UIElement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class WorkspaceImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        readonly string originName;

        public WorkspaceImplAutomationPeer(WorkspaceImpl owner)
            : base(owner)
        {
            this.originName = "Workspace";
        }

        protected override string GetClassNameCore()
        {
            return "WorkspaceImpl";
        }

        public override string GetCaption()
        {
            return this.GetNameOrId(string.Empty);
        }

        protected override string GetNameCore()
        {
            return this.GetNameOrId(originName);
        }

        /// <summary>
        /// Returns the owner's caption when it is non-empty, otherwise the given fallback. An owner
        /// that is not a WorkspaceImpl yields an empty string whatever the fallback.
        /// </summary>
        string GetNameOrId(string result)
        {
            if (!(this.Owner is WorkspaceImpl owner))
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(owner.Caption))
            {
                return owner.Caption;
            }

            return result;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.ToolBar;
        }

        /// <summary>
        /// Returns null rather than an empty list when there is no WorkspaceImpl owner, the
        /// selected content is not a UIElement, or no peer was created for it.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            if (!(this.Owner is WorkspaceImpl owner))
            {
                return null;
            }

            if (!(owner.SelectedContent is UIElement element))
            {
                return null;
            }

            List<AutomationPeer> list = new List<AutomationPeer>();

            var automationPeer = CreatePeerForElement(element);
            if (automationPeer != null)
            {
                list.Add(automationPeer);
            }

            if (list.Count <= 0)
            {
                return null;
            }

            return list;
        }

        protected override bool IsControlElementCore()
        {
            if (!(this.Owner is WorkspaceImpl owner))
            {
                // Owners of another type defer to the base peer.
                return base.IsControlElementCore();
            }

            if (!string.IsNullOrEmpty(owner.Caption))// 워크스페이스 캡션이 일시적으로 숨겨지더라도 항상 컨트롤로 인식되도록
            {
                return true;
            }

            return false;
        }
    }
}
