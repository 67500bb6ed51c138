/*
 * Exposes a FrameWindowImpl to UI Automation as a Window-typed element, named after the window's
 * title, whose children come from the frame's regions. GetChildrenCore visits these in a fixed
 * order: title bar, menu bar, tool box, toolbar grid cells, status bar cells, right and left
 * panels, floating workspaces, floating toolbars and the part launcher. It asks WPF for each
 * element's peer and keeps only the non-null ones. That order is the order automation clients see.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using Talretec.Controls.Native;


namespace Talretec.Controls.Native
{
    public class FrameWindowImplAutomationPeer : FrameworkElementAutomationPeer
    {
        #region == Property ==
        /// <summary>
        /// Engine supplied by the creator and held for the peer's lifetime.
        /// </summary>
        private Engine Engine { get; set; }
        #endregion

        public FrameWindowImplAutomationPeer(FrameWindowImpl owner, Engine engine)
            : base(owner)
        {
            Engine = engine;
        }

        /// <summary>
        /// The name is fixed, so any subclass of the owner still reports it to automation clients.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return "FrameWindowImpl";
        }

        /// <summary>
        /// Returns the owner's Title only when the owner is a FrameWindowImpl and the title is
        /// non-empty. Otherwise it returns an empty string, so automation clients never receive
        /// null.
        /// </summary>
        protected override string GetNameCore()
        {
            var impl = Owner as FrameWindowImpl;

            if (impl == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(impl.Title) == false)
            {
                return impl.Title;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reporting Window makes clients treat the frame as a top-level window rather than a
        /// custom control.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Window;
        }

        /// <summary>
        /// CreatePeerForElement yields whatever the element's OnCreateAutomationPeer returns, which
        /// can be null. For example, ImageImpl returns null, so such elements are silently left out
        /// of the child list.
        /// </summary>
        private void AddAutomationPeer(UIElement source, List<AutomationPeer> target)
        {
            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(source);
            if (peer != null) { target.Add(peer); }
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> peers = new List<AutomationPeer>();
            var frameWindowImpl = Owner as FrameWindowImpl;

            if (frameWindowImpl.TitleBar != null)
            {
                if (frameWindowImpl.TitleBar != null)
                {
                    AddAutomationPeer(frameWindowImpl.TitleBar, peers);
                }
            }

            if (frameWindowImpl.MenuBar != null)
            {
                if (frameWindowImpl.MenuBar != null)
                {
                    AddAutomationPeer(frameWindowImpl.MenuBar, peers);
                }
            }

            // Only the tool box's Content is exposed, not the wrapping ContentControl, and only
            // when that content is a UIElement.
            if (frameWindowImpl.ToolBoxPanel != null)
            {
                if (frameWindowImpl.ToolBoxPanel is ContentControl)
                {
                    ContentControl toolbar = frameWindowImpl.ToolBoxPanel as ContentControl;

                    if (toolbar != null && toolbar.Content != null && toolbar.Content is UIElement)
                    {
                        AddAutomationPeer(toolbar.Content as UIElement, peers);
                    }
                }
            }

            // The toolbar content must be a GridImpl. Each grid child becomes a direct sibling
            // peer, which flattens the grid out of the tree. Any other content type contributes
            // nothing.
            if (frameWindowImpl.ToolBarPanel != null)
            {
                if (frameWindowImpl.ToolBarPanel is ContentControl)
                {
                    ContentControl toolbar = frameWindowImpl.ToolBarPanel as ContentControl;
                    if (toolbar != null && toolbar.Content != null)
                    {
                        var grid = toolbar.Content as GridImpl;
                        if (grid != null)
                        {
                            foreach (var contentItem in grid.Children)
                            {
                                if (contentItem is UIElement)
                                {
                                    AddAutomationPeer(contentItem as UIElement, peers);
                                }
                            }
                        }
                    }
                }
            }

            // Status bar cells are added one by one, and only when the panel is a Grid.
            if (frameWindowImpl.StatusBarPanel != null)
            {
                if (frameWindowImpl.StatusBarPanel is Grid)
                {
                    foreach (var contentItem in (frameWindowImpl.StatusBarPanel as Grid).Children)
                    {
                        if (contentItem is UIElement)
                        {
                            AddAutomationPeer(contentItem as UIElement, peers);
                        }
                    }
                }
            }

            if (frameWindowImpl.RightPanel != null)
            {
                if (frameWindowImpl.RightPanel != null)
                {
                    AddAutomationPeer(frameWindowImpl.RightPanel, peers);
                }
            }

            if (frameWindowImpl.LeftPanel != null)
            {
                if (frameWindowImpl.LeftPanel != null)
                {
                    AddAutomationPeer(frameWindowImpl.LeftPanel, peers);
                }
            }

            // GetFloatingWorkspaces is a delegate, checked before it is invoked. Both a null list
            // and null entries are skipped.
            if (frameWindowImpl.GetFloatingWorkspaces != null)
            {
                List<FrameworkElement> floatingWorkspaces = frameWindowImpl.GetFloatingWorkspaces();

                if (floatingWorkspaces != null)
                {
                    foreach (FrameworkElement item in floatingWorkspaces)
                    {
                        if (item != null)
                        {
                            AddAutomationPeer(item, peers);
                        }
                    }
                }
            }

            if (frameWindowImpl.GetFloatingToolbars != null)
            {
                List<FrameworkElement> floatingToolbars = frameWindowImpl.GetFloatingToolbars();

                if (floatingToolbars != null)
                {
                    foreach (FrameworkElement item in floatingToolbars)
                    {
                        if (item != null)
                        {
                            AddAutomationPeer(item, peers);
                        }
                    }
                }
            }

            // The launcher is exposed through its holder's Content, provided that content is a
            // UIElement.
            if (frameWindowImpl.PartLauncherHolder != null && frameWindowImpl.PartLauncherHolder.Content != null)
            {
                UIElement partLauncher = frameWindowImpl.PartLauncherHolder.Content as UIElement;
                if (partLauncher != null)
                {
                    AddAutomationPeer(partLauncher, peers);
                }
            }

            // With no children gathered, null is returned instead of an empty list.
            if (peers.Count >= 1)
            {
                return peers;
            }

            return null;
        }
    }
}
