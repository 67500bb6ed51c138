/*
 * Exposes a WindowListImpl to UI Automation as a custom element named "WindowList" that is not a
 * control element and whose automation children are the peers created for those of its items that
 * are UIElements.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
	public class WindowListImplAutomationPeer : GuidFrameworkElementAutomationPeer
	{
		public WindowListImplAutomationPeer(WindowListImpl owner)
			: base(owner)
		{
		}

		protected override string GetClassNameCore()
		{
			return "WindowListImpl";
		}

		protected override string GetNameCore()
		{
			return "WindowList";
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		protected override List<AutomationPeer> GetChildrenCore()
		{
			var owner = this.Owner as WindowListImpl;
			// Returns null rather than an empty list when there is no owner or no items; the list
			// is also created only when the first peer is found, so items that yield no peers give
			// null too.
			if (owner == null || owner.Items == null || owner.Items.Count < 1)
			{
				return null;
			}

			List<AutomationPeer> result = null;
			foreach (var item in owner.Items)
			{
				if (item is UIElement == true)
				{
					AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(item as UIElement);
					if (peer != null)
					{
						if (result == null)
						{
							result = new List<AutomationPeer>();
						}
						result.Add(peer);
					}
				}
			}

			return result;
		}

		protected override bool IsControlElementCore()
		{
			return false;
		}
	}
}
