/*
 * Exposes a MenuItemBaseImpl to UI Automation as a MenuItem control whose name is its Caption. It
 * offers the expand/collapse, invoke and toggle patterns according to the item's role, whether it
 * has children, and its check state. The reported child tree is the header element followed by
 * each item that is a UIElement. ExpandCollapseState and ToggleState are computed from the owner's
 * live properties on every query.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Provides the functionality of <see cref="ButtonAutomationPeer"/>
    /// for <see cref="MenuItemBaseImpl"/>.
    /// </summary>
    public class MenuItemBaseImplAutomationPeer : FrameworkElementAutomationPeer, IExpandCollapseProvider, IInvokeProvider, IToggleProvider
    {
        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">
        /// An instance of <see cref="MenuItemBaseImpl"/>.
        /// </param>
        public MenuItemBaseImplAutomationPeer(MenuItemBaseImpl owner) : base(owner)
        {
        }

        #endregion

        #region override methods

        /// <summary>
        /// Gets the class name of the <see cref="FrameworkElement"/> Owned by 
        ///  this <see cref="FrameworkElementAutomationPeer"/>.
        /// </summary>
        /// <returns>
        /// <see cref="String"/> that contains the 'MenuItemBaseImpl'.
        /// </returns>
        protected override string GetClassNameCore()
        {
            // Fixed name, so subclasses report the same class name unless they override this.
            return "MenuItemBaseImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.MenuItem;
        }

        /// <summary>
        /// Returns an empty string rather than null when the owner is not a MenuItemBaseImpl or its
        /// Caption is null or empty. RenderCaption is not consulted.
        /// </summary>
        protected override string GetNameCore()
        {
            var menuItem = this.Owner as MenuItemBaseImpl;

            if (menuItem == null)
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(menuItem.Caption))
            {
                return menuItem.Caption;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only four pattern kinds are considered, and any other request returns null without
        /// asking the base peer. The base decides only when the owner is not a MenuItemBaseImpl.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            object returnValue = null;

            MenuItemBaseImpl menuItem = this.Owner as MenuItemBaseImpl;

            if (menuItem == null)
            {
                return base.GetPattern(patternInterface);
            }

            // Offered only to header roles that actually have children. For example, a
            // TopLevelHeader with no items gets null.
            if (patternInterface == PatternInterface.ExpandCollapse)
            {
                System.Windows.Controls.MenuItemRole role = menuItem.Role;

                if ((role == System.Windows.Controls.MenuItemRole.TopLevelHeader ||
                    role == System.Windows.Controls.MenuItemRole.SubmenuHeader) && menuItem.HasItems)
                {
                    returnValue = this;
                }
            }
            else if (patternInterface == PatternInterface.Toggle)
            {
                // Toggle is exposed for checkable items and toggle buttons, whether checked or
                // not, and for any item while it is checked.
                ButtonImpl button = menuItem as ButtonImpl;
                // IsChecked alone is enough, so an item checked through code exposes Toggle even
                // when IsCheckable is false.
                if (menuItem.IsChecked || menuItem.IsCheckable || (button != null && button.IsToggle))
                {
                    returnValue = this;
                }
            }
            else if (patternInterface == PatternInterface.Invoke)
            {
                // Offered only to item roles without children, the counterpart of the
                // expand/collapse case.
                System.Windows.Controls.MenuItemRole role = menuItem.Role;

                if ((role == System.Windows.Controls.MenuItemRole.TopLevelItem ||
                    role == System.Windows.Controls.MenuItemRole.SubmenuItem) && !menuItem.HasItems)
                {
                    returnValue = this;
                }
            }
            else if (patternInterface == PatternInterface.SynchronizedInput)
            {
                // Call default implementation for SynchronizedInput.
                returnValue = base.GetPattern(patternInterface);
            }

            // Null tells UI Automation that the pattern is not supported.
            return returnValue;
        }

        /// <summary>
        /// メニューアイテムの子要素を返します。
        /// 子となるメニューアイテムは、ヘッダー及び、サブメニューの要素です。
        /// 本メソッドは<see cref="WidgetMenuItemImplAutomationPeer"/>から
        /// <see cref="MenuItemBaseImpl"/>に移行しました。
        /// </summary>
        /// <returns>
        /// 子要素のリスト。
        /// ClassName, Name, 子要素が無い場合は null。
        /// </returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returns null rather than an empty list when there is nothing to report.
            MenuItemBaseImpl menuItem = this.Owner as MenuItemBaseImpl;

            if (menuItem == null)
            {
                return null;
            }

            List<AutomationPeer> children = new List<AutomationPeer>();

            // The header comes first, and only when it is itself a UIElement. Text headers add no
            // child.
            if (menuItem.HasHeader && menuItem.Header is UIElement)
            {
                AutomationPeer automationPeer = UIElementAutomationPeer.CreatePeerForElement(menuItem.Header as UIElement);

                if (automationPeer != null)
                {
                    children.Add(automationPeer);
                }
            }

            // Items that are not UIElements are skipped, as are elements for which no peer is
            // created.
            if (menuItem.HasItems)
            {
                foreach (var item in menuItem.Items)
                {
                    if (item is UIElement)
                    {
                        AutomationPeer automationPeer = UIElementAutomationPeer.CreatePeerForElement(item as UIElement);

                        if (automationPeer != null)
                        {
                            children.Add(automationPeer);
                        }
                    }
                }
            }

            // An empty list becomes null, matching the null returned for a non-MenuItemBaseImpl
            // owner.
            return children.Count <= 0 ? null : children;
        }

        #endregion

        #region IExpandCollapseProvider members

        void IExpandCollapseProvider.Collapse()
        {
            Collapse();
        }

        protected void Collapse()
        {
        }

        void IExpandCollapseProvider.Expand()
        {
            Expand();
        }

        protected void Expand()
        {
        }

        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get
            {
                return ExpandCollapseState;
            }
        }

        protected ExpandCollapseState ExpandCollapseState
        {
            get
            {
                // Item roles are always LeafNode. Header roles are LeafNode without children,
                // Expanded while the submenu is open, and Collapsed otherwise.
                ExpandCollapseState returnValue = ExpandCollapseState.Collapsed;

                MenuItemBaseImpl owner = this.Owner as MenuItemBaseImpl;

                switch (owner.Role)
                {
                    case System.Windows.Controls.MenuItemRole.TopLevelItem:
                    case System.Windows.Controls.MenuItemRole.SubmenuItem:
                        returnValue = ExpandCollapseState.LeafNode;
                        break;

                    default:
                        if (!owner.HasItems)
                        {
                            returnValue = ExpandCollapseState.LeafNode;
                        }
                        else if (owner.IsSubmenuOpen)
                        {
                            returnValue = ExpandCollapseState.Expanded;
                        }

                        break;
                }

                return returnValue;
            }
        }

        #endregion

        #region IInvokeProvider members

        void IInvokeProvider.Invoke()
        {
            Invoke();
        }

        protected void Invoke()
        {
        }

        #endregion

        #region IToggleProvider members

        void IToggleProvider.Toggle()
        {
            Toggle();
        }

        protected void Toggle()
        {
        }

        ToggleState IToggleProvider.ToggleState
        {
            get
            {
                return ToggleState;
            }
        }

        protected ToggleState ToggleState
        {
            get
            {
                // MenuItem.IsChecked is a plain bool, so this path only ever yields On or Off.
                return ConvertToToggleState((this.Owner as MenuItemBaseImpl).IsChecked);
            }
        }

        private static ToggleState ConvertToToggleState(bool? value)
        {
            const bool ISTRUE = true;
            ToggleState returnValue;

            // Comparing the nullable with true lets null fall through to Indeterminate.
            if (value == ISTRUE)
            {
                returnValue = ToggleState.On;
            }
            else if (value == false)
            {
                returnValue = ToggleState.Off;
            }
            else
            {
                returnValue = ToggleState.Indeterminate;
            }

            return returnValue;
        }

        #endregion
    }
}
