using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
	/// <summary>
	/// Defines an class behind the DialogImpl.
	/// </summary>
	public class DialogImplAutomationPeer : FrameworkElementAutomationPeer
	{
		/// <summary>
		/// Initializes the instance of DialogImplAutomationPeer.
		/// </summary>
		/// <param name="owner">The owner element.</param>
		public DialogImplAutomationPeer(DialogImpl owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Gets the class name of the object.
		/// </summary>
		/// <returns>The object class name.</returns>
		protected override string GetClassNameCore()
		{
			// Tools that match on class name depend on this fixed string, so changing it can break
			// UI tests.
			return "DialogImpl";
		}

		/// <summary>
		/// Gets the name of the object.
		/// </summary>
		/// <returns>The object name.</returns>
		protected override string GetNameCore()
		{
			DialogImpl owner = Owner as DialogImpl;
			// An unset caption is reported as an empty name, not null.
			if (string.IsNullOrEmpty(owner.Caption))
				return string.Empty;
			else
				return owner.Caption;
		}

		/// <summary>
		/// Gets the control type of the object.
		/// </summary>
		/// <returns>The object control type.</returns>
		protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Window;
		}

		/// <summary>
		/// Gets the child automation peers of this element.
		/// </summary>
		/// <returns>The child automation peers.</returns>
		protected override List<System.Windows.Automation.Peers.AutomationPeer> GetChildrenCore()
		{
			DialogImpl owner = Owner as DialogImpl;
			// Null means no children; it is also returned when the owner is not a DialogImpl.
			if (owner == null) return null;

			List<System.Windows.Automation.Peers.AutomationPeer> list = new List<System.Windows.Automation.Peers.AutomationPeer>();

			UIElement title;

			// The order children are added sets the automation tree order: context help, help,
			// close, content, button panel, then the advert panel.
			if (owner.PartContextHelpSite != null)
			{
				title = owner.PartContextHelpSite as UIElement;
				if (title != null)
					AddUIElementPeer(list, title);
			}

			if (owner.PartHelpSite != null)
			{
				title = owner.PartHelpSite as UIElement;
				if (title != null)
					AddUIElementPeer(list, title);
			}

			if (owner.PartCloseSite != null)
			{
				title = owner.PartCloseSite as UIElement;
				if (title != null)
					AddUIElementPeer(list, title);
			}

			UIElement contentPane = owner.Content as UIElement;
			// Without a content element no children are reported, even when help or close peers
			// were already collected above.
			if (contentPane == null) return null;

			// CreatePeerForElement reuses the element's own peer if it has one, so each child
			// keeps a stable identity between tree queries.
			AutomationPeer cp = CreatePeerForElement(contentPane);
			if (cp != null)
				list.Add(cp);

			if (owner.DialogButtonPanel != null)
			{
				AutomationPeer ba = CreatePeerForElement((UIElement)owner.DialogButtonPanel);
				if (ba != null)
					list.Add(ba);
			}

			if (owner.AdViewPanel != null)
			{
				AutomationPeer ap = CreatePeerForElement(owner.AdViewPanel);
				if (ap != null)
					list.Add(ap);
			}

			// Return null while the list is empty.
			if (list.Count <= 0)
				return null;

			return list;
		}

		/// <summary>
		/// Add the AutomationPeer to the list.
		/// </summary>
		/// <param name="list">The list that the peer needs to add.</param>
		/// <param name="element">The element that need to create the peer.</param>
		private void AddUIElementPeer(List<AutomationPeer> list, UIElement element)
		{
			// Elements with no automation peer are skipped rather than added as null entries.
			AutomationPeer peer = CreatePeerForElement(element);
			if (peer != null)
				list.Add(peer);
		}
	}
}
