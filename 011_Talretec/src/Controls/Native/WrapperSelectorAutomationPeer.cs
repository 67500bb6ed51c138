using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// WrapperObject용 ComboBox AutomationPeer class template.
    /// </summary>
    public class WrapperComboBoxAutomationPeer : ComboBoxAutomationPeer, IDisposable
    {
        /// <summary>
        /// ItemAutomationPeer 입니다. ItemPeer 생성시 Creating한 ItemPeer가 저장됩니다.
        /// </summary>
        protected ItemAutomationPeer automationPeer;
        /// <summary>
        /// 마지막으로 생성한 ItemPeer의 정보가 저장됩니다.
        /// </summary>
        protected WeakReference cachedItem;
        /// <summary>
        /// Item Class의 Type으로 자동화 객체생성시 사용됩니다. Item class는 member Owner를 가진 Constructor를 구현하고 있어야합니다.
        /// </summary>
        private Type itemsClassType;

        /// <summary>
        /// WrapperComboBoxAutomationPeer class 생성자 입니다.
        /// </summary>
        /// <param name="owner">ComboBox 입니다.</param>
        /// <param name="itemType">Item의 Type 입니다. Constructor for WrapperSelectorAutomationPeerImpl(Item item, global::System.Windows.Controls.Primitives.Selector owner) 가 구현되어 있어야 합니다.</param>
        public WrapperComboBoxAutomationPeer(ComboBox owner, Type itemType)
            : base(owner)
        {
            // itemType needs a public constructor taking (item, parent peer), because PeerUtil
            // creates item peers by reflection with those two arguments.
            itemsClassType = itemType;
        }

        /// <summary>
        /// AutomationControlType을 ComboBox로 지정합니다.
        /// </summary>
        /// <returns>AutomationControlType은 ComboBox로 지정됩니다.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reports the ComboBox control type for this peer.
            return AutomationControlType.ComboBox;
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Item peers are created as instances of itemsClassType instead of the default item
            // peer.
            return PeerUtil.GetItemAutomationPeer(this, automationPeer, cachedItem, itemsClassType, item);
        }

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }
        bool disposed = false;
        /// <summary>
        /// Only drops references; the peer stays usable by UI Automation after this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.automationPeer != null)
                {
                    this.automationPeer = null;
                }
                if (this.cachedItem != null)
                {
                    this.cachedItem = null;
                }
                if (this.itemsClassType != null)
                {
                    this.itemsClassType = null;
                }
            }

            this.disposed = true;
        }
        #endregion
    }


    /// <summary>
    /// WrapperItemsControlAutomationPeer class is ItemsControl 의 AutomationPeer에 WrapperObject를 지원하도록 하는 Wrapper class 입니다.
    /// </summary>
    public class WrapperItemsControlAutomationPeer : ItemsControlAutomationPeer, IDisposable
    {
        /// <summary>
        /// ItemAutomationPeer 입니다. ItemPeer 생성시 Creating한 ItemPeer가 저장됩니다.
        /// </summary>
        protected ItemAutomationPeer automationPeer;
        /// <summary>
        /// 마지막으로 생성한 ItemPeer의 정보가 저장됩니다.
        /// </summary>
        protected WeakReference cachedItem;
        /// <summary>
        /// Item Class의 Type으로 자동화 객체생성시 사용됩니다. Item class는 member Owner를 가진 Constructor를 구현하고 있어야합니다.
        /// </summary>
        private Type itemsClassType;

        /// <param name="owner">ItemsControl 입니다.</param>
        /// <param name="itemType">Item의 Type 입니다. Constructor for WrapperSelectorAutomationPeerImpl(Item item, global::System.Windows.Controls.Primitives.Selector owner) 가 구현되어 있어야 합니다.</param>
        public WrapperItemsControlAutomationPeer(ItemsControl owner, Type itemType)
            : base(owner)
        {
            // itemType needs a constructor taking (item, parent peer), matching the arguments
            // PeerUtil passes.
            itemsClassType = itemType;
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Items get peers of itemsClassType, created through PeerUtil.
            return PeerUtil.GetItemAutomationPeer(this, automationPeer, cachedItem, itemsClassType, item);
        }

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }
        bool disposed = false;
        /// <summary>
        /// Only drops references; disposing twice does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.automationPeer != null)
                {
                    this.automationPeer = null;
                }
                if (this.cachedItem != null)
                {
                    this.cachedItem = null;
                }
                if (this.itemsClassType != null)
                {
                    this.itemsClassType = null;
                }
            }

            this.disposed = true;
        }
        #endregion
    }

    /// <summary>
    /// WrapperSelectorAutomationPeer class is Selector 의 AutomationPeer에 WrapperObject를 지원하도록 하는 Wrapper class 입니다.
    /// </summary>
    public class WrapperSelectorAutomationPeer : SelectorAutomationPeer, IDisposable
    {
        /// <summary>
        /// ItemAutomationPeer 입니다. ItemPeer 생성시 Creating한 ItemPeer가 저장됩니다.
        /// </summary>
        protected ItemAutomationPeer automationPeer;
        /// <summary>
        /// 마지막으로 생성한 ItemPeer의 정보가 저장됩니다.
        /// </summary>
        protected WeakReference cachedItem;
        /// <summary>
        /// Item Class의 Type으로 자동화 객체생성시 사용됩니다. Item class는 member Owner를 가진 Constructor를 구현하고 있어야합니다.
        /// </summary>
        private Type itemsClassType;

        /// <summary>
        /// WrapperSelectorAutomationPeer class 생성자 입니다.
        /// </summary>
        /// <param name="owner">Selector 입니다.</param>
        /// <param name="itemType">Item의 Type 입니다. Constructor for WrapperSelectorAutomationPeerImpl(Item item, global::System.Windows.Controls.Primitives.Selector owner) 가 구현되어 있어야 합니다.</param>
        public WrapperSelectorAutomationPeer(Selector owner, Type itemType)
            : base(owner)
        {
            // itemType needs a constructor taking (item, parent peer), matching the arguments
            // PeerUtil passes.
            itemsClassType = itemType;
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Items get peers of itemsClassType, created through PeerUtil.
            return PeerUtil.GetItemAutomationPeer(this, automationPeer, cachedItem, itemsClassType, item);
        }

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }
        bool disposed = false;
        /// <summary>
        /// Only drops references; disposing twice does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.automationPeer != null)
                {
                    this.automationPeer = null;
                }
                if (this.cachedItem != null)
                {
                    this.cachedItem = null;
                }
                if (this.itemsClassType != null)
                {
                    this.itemsClassType = null;
                }
            }

            this.disposed = true;
        }
        #endregion
    }
}
