/*
 * Helper used by the wrapper items-control peers to create item automation peers by reflection
 * from a given peer type, and to reuse the passed-in peer when the passed-in weak reference still
 * points to an equal item.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// @Brief: Wrapper AutomationPeer 작업을 위한 Utility class
    /// </summary>
    internal sealed class PeerUtil
    {
        private static ItemAutomationPeer CreateItemPeerInstance(Object item, Type itemClassType, ItemsControlAutomationPeer parent)
        {
            // The item peer type needs a constructor taking (item, parent peer), or the call
            // throws; the as cast yields null if the created object is not an ItemAutomationPeer.
            return Activator.CreateInstance(itemClassType, new object[] { item, parent }) as ItemAutomationPeer;
        }
        public static ItemAutomationPeer GetItemAutomationPeer(ItemsControlAutomationPeer parentPeer,
            ItemAutomationPeer itemPeer, WeakReference cachedItem, Type itemsClassType, Object item)
        {
            // The existing peer is returned when its item is still alive and equals the requested
            // item; otherwise a new peer is built.
            if (null != itemPeer && cachedItem.IsAlive == true)
            {
                if (false == cachedItem.Target.Equals(item))
                {
                    itemPeer = null;
                    itemPeer = CreateItemPeerInstance(item, itemsClassType, parentPeer);

                    cachedItem = null;
                    cachedItem = new WeakReference(item);
                }
                return itemPeer;
            }
            itemPeer = CreateItemPeerInstance(item, itemsClassType, parentPeer);
            if (cachedItem != null)
            {
                cachedItem = null;
            }
            cachedItem = new WeakReference(item);
            return itemPeer;
        }
    }
}
