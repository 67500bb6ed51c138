/*
 * Represents one page of a Tab: a TabItemImpl header element whose content is the native element
 * of an attached Panel. Tab.AddTabItem assigns Index and ParentTab, which DoMnemonic uses to
 * either focus this page or have the parent select it. Find, Update, HitTest and the mnemonic list
 * all work through the attached panel, and setting Visibility is passed on to it.
 */
using System;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    public sealed class TabItem : Widget, IMnemonicContainer
    {
        TabItemImpl impl;
        /// <summary>
        /// Attached page content, held so it stays alive and is disposed with this item.
        /// </summary>
        Panel panel;

        #region Property

        public string Caption
        {
            get
            {
                return GetImpl().Caption;
            }
            set { GetImpl().Caption = value; }
        }
        public Image Image
        {
            get
            {
                return GetImpl().Image;
            }
            set { GetImpl().Image = value; }
        }
        public Image SelectedImage
        {
            get
            {
                return GetImpl().SelectedImage;
            }
            set { GetImpl().SelectedImage = value; }
        }
        public ContainerType ContainerType
        {
            get
            {
                return GetImpl().ContainerType;
            }
            set { GetImpl().ContainerType = value; }
        }
        /// <summary>
        /// Null is ignored, so an attached panel cannot be removed through this setter. Otherwise
        /// the panel's Parent becomes this item and its native element becomes the page content.
        /// </summary>
        public Panel Panel
        {
            get
            {
                return panel;
            }
            set
            {
                if (value == null)
                    return;
                panel = value; // KeepAlive
                panel.Parent = this;

                GetImpl().Content = panel.GetNativeImpl();
            }
        }

        /// <summary>
        /// Both are write-only from outside and assigned by Tab.AddTabItem. DoMnemonic reads them.
        /// </summary>
        public int Index { private get; set; }
        public Tab ParentTab { private get; set; }

        public string Help { get; set; }

        #endregion

        #region Creator
        private TabItem(Engine engine)
            : base(engine)
        {
        }
        public static TabItem Create(Engine engine)
        {
            TabItem tabItem = new TabItem(engine);
            tabItem.Init();
            return tabItem;
        }

        bool disposed;
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                if (panel != null)
                {
                    panel.Dispose();
                    panel = null;
                }

                ParentTab = null;
                Help = null;

                if (mnemonicItems != null)
                {
                    mnemonicItems.Dispose();
                    mnemonicItems = null;
                }

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }
        #endregion

        /// <summary>
        /// Searches only the attached panel: its own Id, then each child, and inside each child
        /// when descendant is set. Returns null for an empty id, no panel, or a panel whose
        /// Children is null, even if the panel's own Id would match.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            if (panel == null || panel.Children == null)
                return null;
            if (panel.Id == id)
                return panel;
            foreach (Widget widget in panel.Children)
            {
                if (widget.Id == id)
                {
                    return widget;
                }
                if (descendant)
                {
                    ITalretecView found = widget.Find(id, descendant);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The visibility check comes before base.Update, so a hidden item skips both its own
        /// update and its panel's.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
                return;

            base.Update(flag);

            if (Panel != null)
                Panel.Update(flag);
        }

        /// <summary>
        /// Mirrored onto the panel when one is attached. A panel attached later keeps its own
        /// visibility.
        /// </summary>
        public override AttrType.Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                base.Visibility = value;
                if (this.Panel != null)
                    this.Panel.Visibility = value;
            }
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// If this page is already selected, it only moves focus. Otherwise it asks the parent to
        /// select it by Index, which is an unlocked selection that can run the tab's command.
        /// Returns itself as the container for further mnemonics.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {
            if (ParentTab.SelectedIndex == Index)
                Focus();
            else
                ParentTab.Select(Index);
            return this;
        }

        /// <summary>
        /// A hidden item returns null. Otherwise the panel is probed before the item itself.
        /// </summary>
        public override ITalretecWidget HitTest(System.Windows.Point screen)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
                return null;

            if (Panel != null)
            {
                ITalretecWidget found = Panel.HitTest(screen);
                if (found != null)
                    return found;
            }

            return base.HitTest(screen);
        }

        #region Mnemonic

        /// <summary>
        /// Built on first request from the panel's direct children and then returned as is; Dispose
        /// disposes and clears it.
        /// </summary>
        MnemonicItems mnemonicItems;
        public MnemonicItems GetMnemonicItems()
        {
            return GetMnemonicItems(true);
        }
        public MnemonicItems GetMnemonicItems(bool reset)
        {
            if (mnemonicItems == null)
            {
                mnemonicItems = new MnemonicItems(false);
                if (Panel != null)
                    mnemonicItems.AddRange(Panel.Children);
                mnemonicItems.UpdateMnemonics(false);
            }
            return mnemonicItems;
        }
        #endregion

        /// <summary>
        /// Creates the header element on first use so properties never see null.
        /// </summary>
        TabItemImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new TabItemImpl();
            }
            return impl;
        }
    }
}
