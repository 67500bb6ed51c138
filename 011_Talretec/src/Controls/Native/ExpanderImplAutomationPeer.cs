using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// <see cref="System.Windows.Controls.Expander"/> implementation automation peer class.
    /// </summary>
    public class ExpanderImplAutomationPeer
        : FrameworkElementAutomationPeer
        , IExpandCollapseProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExpanderImplAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner element which will be associated with this automation peer.</param>
        public ExpanderImplAutomationPeer(ExpanderImpl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the class name of the owner element.
        /// </summary>
        /// <returns>The class name of the owner element associated with this automation peer.</returns>
        protected override string GetClassNameCore()
        {
            // Automation clients see this control reported with the class name "Expander".
            return "Expander";
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the automation peer.
        /// </summary>
        /// <returns>A value of the enumeration.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        /// <summary>
        /// Gets the control pattern that is associated with the specified System.Windows.Automation.Peers.PatternInterface.
        /// </summary>
        /// <param name="pattern">A value of the enumeration.</param>
        /// <returns>
        /// The object that implements the pattern interface, or null.
        /// </returns>
        public override object GetPattern(PatternInterface pattern)
        {
            object returnValue = null;
            // Only the expand/collapse pattern is served by this peer; every other pattern falls
            // back to the base implementation.
            if (pattern == PatternInterface.ExpandCollapse)
            {
                returnValue = this;
            }
            else
            {
                returnValue = base.GetPattern(pattern);
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the name of the element that is associated with the automation peer.
        /// </summary>
        /// <returns>The caption of the owner element.</returns>
        protected override string GetNameCore()
        {
            // The accessible name is the expander's Caption; the cast assumes the owner is always
            // an ExpanderImpl.
            return (Owner as ExpanderImpl).Caption;
        }

        /// <summary>
        /// Gets a collection of peers that are associated with this peer's
        ///  child elements.
        /// </summary>
        /// <returns>A list of child peers.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // get the content of the provider
            List<AutomationPeer> children = null;
            // Returns null rather than an empty list when there is no owner, no UIElement content,
            // or no peer for it; callers see these as no children.
            ExpanderImpl expanderImpl = Owner as ExpanderImpl;
            if (expanderImpl == null)
            {
                return null;
            }
            // Only the single content element is exposed as a child; non-UIElement content such as
            // a plain string yields no children.
            UIElement root = expanderImpl.Content as UIElement;

            if (root == null)
            {
                return null;
            }

            // get the peer that is associated with the child
            AutomationPeer peer =
                UIElementAutomationPeer.CreatePeerForElement(root);

            // make sure the child peer is not null.
            if (peer != null)
            {
                // create the list of peers
                if (children == null)
                {
                    children = new List<AutomationPeer>();
                }
                children.Add(peer);
            }
            return children;
        }

        #region IExpandCollapseProvider Members
        /// <summary>
        /// Collapse/Expand the control
        /// </summary>
        void IExpandCollapseProvider.Collapse()
        {
            this.Collapse();
        }

        /// <summary>
        /// Collapse and Expand called through automation do not change IsExpanded.
        /// </summary>
        protected void Collapse()
        {
        }

        void IExpandCollapseProvider.Expand()
        {
            this.Expand();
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

        // Customized property which represents if the control item is expanded or not.
        protected ExpandCollapseState ExpandCollapseState
        {
            get
            {
                ExpanderImpl ownerItem = Owner as ExpanderImpl;
                // The state is read live from the owner's IsExpanded, so it always matches the
                // control and never reports a partial state.
                if (!ownerItem.IsExpanded)
                {
                    return ExpandCollapseState.Collapsed;
                }
                return ExpandCollapseState.Expanded;
            }
        }
        #endregion
    }
}
