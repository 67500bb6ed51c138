/*
 * Wraps a lazily created native CheckImpl element as a framework widget, forwarding most
 * properties to it and optionally hosting a nested sub-panel that it owns. When the native element
 * raises Checked or Unchecked, the handlers update compatibility tooltips and then go through
 * OnCommanding. OnCommanding runs the bound command through the engine's ActorManager and then
 * raises BindCommanding and Commanding. IsEventLock is raised around programmatic state changes,
 * so those changes skip the command run, the compatibility update and Commanding, while
 * BindCommanding still fires. Instances come only from Create, which runs Init after construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;

namespace Talretec.Controls.Widgets
{
    public sealed class Check : Widget, ITalretecCheck, ITalretecCommanding, IInputCheckKeyEvent
    {
        /// <summary>
        /// Owned by this check: replacing it through SubPanel or disposing the check disposes the
        /// previous panel.
        /// </summary>
        private Panels.Panel subPanel;
        private bool disposed;

        public string Caption
        {
            get { return GetImpl().Caption; }
            // The rendered caption is rebuilt after the change because message-box containers
            // append the mnemonic to it.
            set 
            { 
                GetImpl().Caption = value;
                UpdateRenderCaption();
            }
        }

        public bool IsGroupStyle
        {
            get { return GetImpl().IsGroupStyle; }
            set { GetImpl().IsGroupStyle = value; }
        }

        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }
            set 
            { 
                GetImpl().ContainerType = value;
            }
        }

        public bool? IsChecked
        {
            get { return GetImpl().IsChecked; }
            // The lock makes the resulting Checked/Unchecked handling skip the command run and
            // Commanding, so setting the state from code does not act like a user click.
            set
            {
                IsEventLock = true;
                GetImpl().IsChecked = value;
                IsEventLock = false;
            }
        }
        
        public bool AutoSubPanelEnabled
        {
            get { return GetImpl().AutoSubPanelEnabled; }
            set 
            { 
                GetImpl().AutoSubPanelEnabled = value;
            }
        }

        public Panels.Panel SubPanel
        {
            get
            {
                return this.subPanel;
            }
            // The old panel is disposed before the new one is attached. A non-null panel is
            // parented to this check, and its native element and child count are passed to the
            // impl. Null clears the native sub-panel and sets the count to 0.
            set
            {
                if (subPanel != null)
                {
                    subPanel.Dispose();
                    subPanel = null;
                }

                this.subPanel = value;
                if (this.subPanel != null)
                {
                    this.subPanel.Parent = this;
                    GetImpl().SubPanel = this.subPanel.GetNativeImpl();
                    GetImpl().SubCount = this.subPanel.Count;
                    // Contained mode stops arrow-key navigation from leaving the sub-panel.
                    KeyboardNavigation.SetDirectionalNavigation(GetImpl().SubPanel, KeyboardNavigationMode.Contained);
                }
                else
                {
                    GetImpl().SubPanel = null;
                    GetImpl().SubCount = 0;
                }
            }
        }

        public CheckStyle Style
        {
            get { return GetImpl().CheckStyle; }
            set { GetImpl().CheckStyle = value; }
        }

        public event EventHandler Commanding;
        public event EventHandler BindCommanding;

        private Check(Engine engine) : base(engine) { }
        /// <summary>
        /// The constructor is private, so Create is the only way to build an instance and
        /// guarantees that the virtual Init runs once the object exists.
        /// </summary>
        public static Check Create(Engine engine)
        {
            Check self = new Check(engine);
            self.Init();
            return self;
        }

        protected override void Init()
        {
            base.Init();
            // Set through the locked setter, so the initial false state does not run the bound
            // command.
            IsChecked = false;
            VertAlign = Foundation.Interface.AttrType.VertAlign.Center;
        }

        /// <summary>
        /// The disposed flag makes repeated calls return at once. Handlers are detached before the
        /// impl is disposed and dropped, so a later GetImpl would build a fresh element.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                (this as ITalretecCommanding).BindTag = null;

                if (subPanel != null)
                {
                    subPanel.Dispose();
                    subPanel = null;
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


        /// <summary>
        /// Removes the four handlers attached by GetImpl and UpdateRenderCaption. It does nothing
        /// to the impl when none was ever created.
        /// </summary>
        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.Checked -= impl_Checked;
                impl.Unchecked -= impl_Unchecked;
                impl.LostFocus -= impl_LostFocus;
                impl.Loaded -= impl_Loaded;
            }
            Commanding.Dispose();
            BindCommanding.Dispose();
        }

        #region ITalretecView
        /// <summary>
        /// Focus goes to the inner button part. Before the template provides that part, the call
        /// does nothing.
        /// </summary>
        public override void Focus()
        {
            if (GetImpl().InnerCheckButton != null)
                GetImpl().InnerCheckButton.Focus();
        }

        /// <summary>
        /// Searches only through the sub-panel. The panel itself matches by Id before its contents
        /// are searched, and without a sub-panel the result is null.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (subPanel != null)
            {
                if (subPanel.Id == id)
                    return subPanel;

                return subPanel.Find(id, descendant);
            }
            return null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);

            if (subPanel != null)
                subPanel.Update(flag);
        }
        #endregion

        #region Native
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        #region ITalretecMnemonic
        /// <summary>
        /// Toggles true to false and false to true without the event lock, so the Checked/Unchecked
        /// handlers run the command. An indeterminate (null) state stays null.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {
            Engine.ActorManager.SetRunningSourceType(Talretec.Controls.Manager.ActorManager.RunningSourceType.Mnemonic);
            GetImpl().IsChecked = GetImpl().IsChecked == null ? null : !GetImpl().IsChecked;
            return base.DoMnemonic();
        }
        #endregion

        #region ITalretecFocsableWidget
        /// <summary>
        /// The value is copied to the inner button so the tab order follows the element that
        /// actually takes focus.
        /// </summary>
        public override int TabIndex
        {
            set 
            { 
                GetImpl().TabIndex = value;
                if (GetImpl().InnerCheckButton != null)
                    GetImpl().InnerCheckButton.TabIndex = value;
            }
        }
        #endregion

        #region HitTest
        /// <summary>
        /// A check that is not Visible is never hit. Widgets inside the sub-panel take precedence
        /// over the check itself.
        /// </summary>
        public override ITalretecWidget HitTest(System.Windows.Point screen)
        {
            if (Foundation.Interface.AttrType.Visibility.Visible != base.Visibility)
                return null;

            if (subPanel != null)
            {
                ITalretecWidget ret = subPanel.HitTest(screen);
                if (ret != null)
                    return ret;
            }

            return base.HitTest(screen);
        }
        #endregion

        #region ITalretecCheck
        /// <summary>
        /// Ignored while disabled or not visible. Otherwise the state is set without the lock, so
        /// the command runs as it would for a user click.
        /// </summary>
        public new void SetCheckState(bool isChecked)
        {
            if (!IsEnabled || Foundation.Interface.AttrType.Visibility.Visible != base.Visibility)
                return;

            GetImpl().IsChecked = isChecked;
        }
        #endregion

        #region Event
        
        /// <summary>
        /// Checkbox事件处理，先响应处理消息解析文件<see cref="Menu.OnCommanding"/>，Run解析完成之后再抛出<see cref="UI.Widget.Commanding"/>事件
        /// </summary>
        private void impl_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Compatibility settings and their tooltip are updated only for changes that do not
            // come from code.
            if (!IsEventLock && CompatItems != null)
            {
                Engine.CompatManager.SetCompatibility(this, CompatItems);

                if (VisibleCompatToolTip)
                    Engine.CompatManager.OpenToolTip(this, CompatItems);
                else
                    Engine.CompatManager.CloseToolTip(this, CompatItems);
            }

            // Checked is a routed event, so checks nested in the sub-panel bubble up here. Only
            // events raised by this element itself reach OnCommanding.
            if (e.OriginalSource.Equals(sender))
                OnCommanding(e);
        }

        /// <summary>
        /// Checkbox事件处理，先响应处理消息解析文件<see cref="Menu.OnCommanding"/>，Run解析完成之后再抛出<see cref="UI.Widget.Commanding"/>事件
        /// </summary>
        private void impl_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!IsEventLock && CompatItems != null)
            {
                Engine.CompatManager.SetCompatibility(this, CompatItems);
                if (VisibleCompatToolTip)
                    Engine.CompatManager.OpenToolTip(this, CompatItems);
                else
                    Engine.CompatManager.CloseToolTip(this, CompatItems);
            }

            if (e.OriginalSource.Equals(sender))
                OnCommanding(e);
        }

        /// <summary>
        /// Passes false to CloseToolTip, unlike the checked handlers.
        /// </summary>
        private void impl_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!IsEventLock && CompatItems != null)
                Engine.CompatManager.CloseToolTip(this, CompatItems, false);
        }

        /// <summary>
        /// Hooked by UpdateRenderCaption when the caption part did not exist yet, so the caption is
        /// rebuilt once the element is loaded.
        /// </summary>
        private void impl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            UpdateRenderCaption();
        }

        /// <summary>
        /// When unlocked and a command is bound, the command runs, and if Run returns false the
        /// state is reverted through the locked setter; for example, a failed run after checking
        /// sets IsChecked back to false without running again. An indeterminate state is not
        /// reverted. BindCommanding fires even under the lock; Commanding fires only when unlocked.
        /// </summary>
        private void OnCommanding(EventArgs e)
        {
            if (!IsEventLock && CommandRef != null)
            {
                Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                if (!Engine.ActorManager.Run(this))
                {
                    if (IsChecked != null)
                        IsChecked = !(IsChecked.Value);
                }
            }

            var bindCommandingHandler = BindCommanding;
            if (bindCommandingHandler != null)
                bindCommandingHandler(this, e);

            if (!IsEventLock)
            {
                var commandingHandler = Commanding;
                if (commandingHandler != null)
                    commandingHandler(this, e);
            }
        }
        #endregion

        #region Native GetImpl

        private CheckImpl impl;
        /// <summary>
        /// Creates the native element on first use and attaches the Checked, Unchecked and
        /// LostFocus handlers. Loaded is attached separately in UpdateRenderCaption.
        /// </summary>
        private CheckImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new CheckImpl();
                impl.Checked += impl_Checked;
                impl.Unchecked += impl_Unchecked;
                impl.LostFocus += impl_LostFocus;
            }
            return impl;
        }

        #endregion

        #region ITalretecCommanding
        object ITalretecCommanding.BindTag { get; set; }
        #endregion

        /// <summary>
        /// Acts only on message-box containers. When the caption part is a TextBlock, inlines are
        /// built from Caption plus an underlined mnemonic in parentheses; for example, Caption
        /// "Save" with Mnemonic "S" shows "Save(S)" with S underlined. Otherwise a plain "Save(S)"
        /// string goes to RenderCaption and a rebuild is scheduled for Loaded.
        /// </summary>
        private void UpdateRenderCaption()
        {
            if (impl == null) return;

            if (impl.ContainerType != ContainerType.MessageBox) return;

            if (impl.InnerCheckButton != null && impl.InnerCheckButton.PartCaption != null)
            {
                List<System.Windows.Documents.Inline> spans = new List<System.Windows.Documents.Inline>();

                spans.Clear();
                spans.Add(new System.Windows.Documents.Run() { Text = Caption });

                if (Mnemonic != null)
                {
                    spans.Add(new System.Windows.Documents.Run() { Text = "(" });
                    spans.Add(new System.Windows.Documents.Underline(new System.Windows.Documents.Run()
                    {
                        Text = Mnemonic
                    }));
                    spans.Add(new System.Windows.Documents.Run() { Text = ")" });
                }

                // A caption part of any other type is left unchanged.
                if (impl.InnerCheckButton.PartCaption is System.Windows.Controls.TextBlock)
                {
                    System.Windows.Controls.TextBlock tb = impl.InnerCheckButton.PartCaption as System.Windows.Controls.TextBlock;
                    tb.Inlines.Clear();

                    tb.Inlines.AddRange(spans);
                }
            }
            else
            {

                System.Text.StringBuilder caption = new System.Text.StringBuilder(Caption);
                if (Mnemonic != null)
                    caption.AppendFormat("({0})", Mnemonic);
                impl.RenderCaption = caption.ToString();
                impl.Loaded += impl_Loaded;
            }
        }
    }
}
