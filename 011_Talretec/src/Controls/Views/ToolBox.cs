using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// One page of the tool box panel (the ribbon page of a menu tab). Its widgets are built from
    /// XmlText the first time the page is shown, and laid out in a horizontal Linear.
    /// </summary>
    public sealed class ToolBox : View, ILazyView, IMnemonicContainer
    {
        private ToolBoxImpl impl;
        private Linear mainPanel;
        private List<View> children;
        private MnemonicItems mnemonicItems;
        private bool disposed;

        public ToolBox(Engine engine)
            : base(engine)
        {
            this.IsAutoLoad = true;
        }

        public string Caption { get; set; }

        /// <summary>
        /// When false, LoadChildren leaves the page empty (while the frame is being rebuilt).
        /// </summary>
        public bool IsAutoLoad { get; set; }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        /// <summary>
        /// The widgets of the page, in order.
        /// </summary>
        public List<View> Children
        {
            get
            {
                if (this.children == null)
                    this.children = new List<View>();

                return this.children;
            }
        }

        /// <summary>
        /// Builds the page's widgets from XmlText once.
        /// </summary>
        public void LoadChildren(ContainerType containerType)
        {
            if (!this.IsAutoLoad || string.IsNullOrEmpty(this.XmlText) || this.LazyViewCreater == null)
                return;

            this.LazyViewCreater.CreateChildViews(this, containerType);
        }

        public void Add(Widget widget)
        {
            if (widget == null)
                return;

            widget.Parent = this;
            this.Children.Add(widget);
            GetMainPanel().Add(widget);
        }

        public MnemonicItems GetMnemonicItems()
        {
            return GetMnemonicItems(false);
        }

        /// <summary>
        /// The page's widgets take part in key-tip mode once the page is shown (SelectMenuTab
        /// from the menu tab's mnemonic). The list is built on first use; reset rebuilds it from
        /// the current children, which the lazy page may only have got since.
        /// </summary>
        public MnemonicItems GetMnemonicItems(bool reset)
        {
            if (this.mnemonicItems == null || reset)
            {
                if (this.mnemonicItems != null)
                    this.mnemonicItems.Dispose();

                this.mnemonicItems = new MnemonicItems(false);
                if (this.children != null)
                    this.mnemonicItems.AddRange(this.children);
                this.mnemonicItems.UpdateMnemonics(false);
            }

            return this.mnemonicItems;
        }

        public Linear GetAdViewPanel()
        {
            return GetImpl().GetAdViewPanel();
        }

        private Linear GetMainPanel()
        {
            if (this.mainPanel == null)
            {
                this.mainPanel = Linear.Create(this.Engine);
                this.mainPanel.Vert = false;
                this.mainPanel.Parent = this;
                GetImpl().Content = this.mainPanel.GetNativeImpl();
            }

            return this.mainPanel;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.children == null)
                return this.Id == id ? this : null;

            return Find(id, descendant, this.children.ToArray());
        }

        public override void Update(int flag)
        {
            if (this.children == null)
                return;

            foreach (View child in this.children)
                child.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private ToolBoxImpl GetImpl()
        {
            if (this.impl == null)
                this.impl = new ToolBoxImpl(this.Engine);

            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.mnemonicItems != null)
                {
                    this.mnemonicItems.Dispose();
                    this.mnemonicItems = null;
                }

                if (this.mainPanel != null)
                {
                    this.mainPanel.Dispose();
                    this.mainPanel = null;
                }

                if (this.children != null)
                {
                    this.children.Clear();
                    this.children = null;
                }

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
