/*
 * Collapsible container widget that shows one Header view and one Body view through a lazily
 * created ZoneImpl. Its content can be deferred: when XmlText is set, LoadChild asks the
 * LazyViewCreater to build child views and uses a sole child as Body. This happens when the impl
 * raises RequestLoadChild, when Find searches, or when DoMnemonic runs. Expanding or collapsing
 * the zone triggers Update(-1), which refreshes the header and refreshes the body only while the
 * zone is expanded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Util;

namespace Talretec.Controls.Widgets
{
    public sealed class Zone : Widget, ILazyView
    {
        private ZoneImpl impl = null;
        private View header = null;
        private View body = null;
        private List<View> children = null;

        #region property
        /// <summary>
        /// 헤더를 가져오거나 지정합니다.
        /// </summary>
        public View Header
        {
            get { return this.header; }
            // Null is ignored rather than clearing the header; otherwise the view's native element
            // becomes the impl's Favorite area.
            set
            {
                if (value == null)
                {return;}

                this.header = value;

                this.GetImpl().Favorite = this.header.GetNativeImpl();
            }
        }

        /// <summary>
        /// 바디를 가져오거나 지정합니다.
        /// </summary>
        public View Body
        {
            get { return this.body; }
            // Null is ignored; otherwise the view's native element becomes the impl's Content.
            set
            {
                if (value == null)
                {return;}

                this.body = value;

                this.GetImpl().Content = this.body.GetNativeImpl();
            }
        }

        /// <summary>
        /// 제목을 가져오거나 설정합니다.
        /// </summary>
        public string Caption
        {
            get { return this.GetImpl().Caption; }
            set { this.GetImpl().Caption = value; }
        }

        /// <summary>
        /// 확장 상태를 가져오거나 설정합니다.
        /// </summary>
        public bool IsExpanded
        {
            get { return this.GetImpl().IsExpanded; }
            // IsEventLock is held true while the impl's state changes, and the full Update(-1)
            // runs only when the zone ends up expanded.
            set
            {
                this.IsEventLock = true;

                this.GetImpl().IsExpanded = value;
                this.GetImpl().ExpandZone(this.IsExpanded);

                if (this.IsExpanded == true)
                {
                    this.Update(-1);
                }

                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// 컨테이너의 형식을 가져오거나 설정합니다.
        /// </summary>
        public ContainerType ContainerType
        {
            get { return this.GetImpl().ContainerType; }
            set { this.GetImpl().ContainerType = value; }
        }

        /// <summary>
        /// 헤더의 위치를 결정하는 형식을 가져오거나 설정합니다.
        /// </summary>
        public HeaderStyle HeaderStyle
        {
            get { return this.GetImpl().HeaderStyle; }
            set { this.GetImpl().HeaderStyle = value; }
        }
        #endregion

        #region constructor
        private Zone(Engine engine)
            : base(engine)
        { }

        public static Zone Create(Engine engine)
        {
            Zone instance = new Zone(engine);
            instance.Init();
            return instance;
        }

        /// <summary>
        /// base.Init runs first, and setting IsExpanded to true already creates the impl and runs
        /// Update(-1) during construction.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            this.Width = SizeType.AutoWithParentSize;
            this.IsExpanded = true;
            this.HeaderStyle = HeaderStyle.Bottom;
        }
        #endregion

        #region IDisposable
        private bool disposed = false;

        /// <summary>
        /// Handlers are detached before the impl is disposed. Clearing XmlText stops LoadChild from
        /// building views on a disposed zone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed) { return; }

            if (disposing)
            {
                this.UnregisterEvent();

                if (this.header != null)
                {
                    this.header.Dispose();
                    this.header = null;
                }

                if (this.body != null)
                {
                    this.body.Dispose();
                    this.body = null;
                }

                this.XmlText = null;
                this.LazyViewCreater = null;

                if (this.children != null)
                {
                    foreach (View item in this.children)
                    {
                        item.Dispose();
                    }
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

        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.Collapsed -= this.impl_Collapsed;
                this.impl.RequestLoadChild -= this.impl_RequestLoadChild;
            }
        }
        #endregion

        #region override methods
        /// <summary>
        /// Lazy children are loaded first so that views from XmlText can be found. Direct Header
        /// and Body ids are checked before a descendant search, and the header subtree is searched
        /// before the body.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            this.LoadChild();

            if (this.header != null && this.header.Id == id)
            {return this.header;}
            else if (this.body != null && this.body.Id == id)
            {return this.body;}
            else if (descendant)
            {
                ITalretecView retValue = null;

                if (this.header != null)
                {
                    retValue = this.header.Find(id, descendant);
                }

                if (retValue == null && this.body != null)
                {
                    retValue = this.body.Find(id, descendant);
                }

                if (retValue != null)
                {return retValue;}
            }

            return null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);

            // A zone that is not visible skips refreshing its header and body after base.Update.
            if (this.Visibility != AttrType.Visibility.Visible)
            {return;}

            if (this.Header != null)
            {
                this.Header.Update(flag);
            }

            if (this.IsExpanded == true && this.Body != null)
            {
                this.Body.Update(flag);
            }
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        /// <summary>
        /// Forces the zone open and loads lazy content, then leaves mnemonic handling to the Body.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {
            this.IsExpanded = true;
            this.LoadChild();
            return this.Body.DoMnemonic();
        }
        #endregion

        #region ILazyView 멤버
        public string XmlText { get; set; }
        public ILazyViewCreater LazyViewCreater { get; set; }

        public List<View> Children
        {
            get
            {
                if (this.children == null)
                {
                    this.children = new List<View>();
                }

                return this.children;
            }
        }
        #endregion

        #region event handler
        /// <summary>
        /// Runs after the impl collapses; Update skips the body while IsExpanded is false.
        /// </summary>
        private void impl_Collapsed(object sender, EventArgs e)
        {
            this.Update(-1);
        }
        #endregion

        /// <summary>
        /// The impl's events are subscribed exactly once, when the impl is first created.
        /// </summary>
        private ZoneImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ZoneImpl(this.Engine);
                this.impl.Collapsed += this.impl_Collapsed;
                this.impl.RequestLoadChild += this.impl_RequestLoadChild;
            }

            return this.impl;
        }

        private void impl_RequestLoadChild(object sender, EventArgs e)
        {
            this.LoadChild();

            if (this.Body != null)
            {
                this.Body.Update(-1);
            }
        }

        /// <summary>
        /// Runs only when XmlText is non-empty, which requires LazyViewCreater to be set. Body is
        /// assigned only when exactly one child view was created, so zero or several children leave
        /// Body unchanged.
        /// </summary>
        private void LoadChild()
        {
            if (!string.IsNullOrEmpty(this.XmlText))
            {
                this.LazyViewCreater.CreateChildViews(this, this.ContainerType);

                if (this.Children != null && this.Children.Count == 1)
                {
                    this.Body = this.Children[0];
                }
            }
        }
    }
}
