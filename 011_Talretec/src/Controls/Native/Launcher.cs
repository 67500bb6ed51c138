using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Start page of a frame window: new document, recent files, content download and the other
    /// apps. The frame window shows and hides it through the delegates it sets.
    /// </summary>
    public sealed class Launcher : View
    {
        private LauncherImpl impl;
        private Linear frameMenuPanel;
        private Dictionary<LauncherBodyType, View> bodyPanels = new Dictionary<LauncherBodyType, View>();
        private bool disposed;

        public Launcher(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Raised after the launcher was closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Command run to fill the launcher's body when it is shown without a command.
        /// </summary>
        public Command DefaultCommandRef { get; set; }

        public FrameWindow OwnerFrameRef { get; set; }

        public Action DelegateShow { get; set; }

        public Action DelegateClose { get; set; }

        public Func<bool> DelegateIsShow { get; set; }

        /// <summary>
        /// True when the launcher was last shown at program start rather than by a command.
        /// </summary>
        public bool IsInitShow { get; private set; }

        /// <summary>
        /// True while the owning frame's program is still starting (FrameWindow.IsAppLoading), or
        /// the launcher was shown at program start over a frame with no document yet: a launcher
        /// command then makes its document in that frame and closes the launcher only after.
        /// </summary>
        public bool IsAppLoading
        {
            get { return this.IsInitShow || (this.OwnerFrameRef != null && this.OwnerFrameRef.IsAppLoading); }
        }

        /// <summary>
        /// True when a body panel was set for that type before (SetBodyPanel(type, panel)).
        /// </summary>
        public bool ContainBodyPanel(LauncherBodyType type)
        {
            return this.bodyPanels.ContainsKey(type);
        }

        /// <summary>
        /// Shows the panel kept for that type as the launcher body; a type with no panel (None)
        /// leaves the body empty.
        /// </summary>
        public void SetBodyPanel(LauncherBodyType type)
        {
            View panel;
            this.bodyPanels.TryGetValue(type, out panel);

            GetImpl().CurrentBodyType = type;
            GetImpl().BodyPanel = panel != null ? panel.GetNativeImpl() : null;
            GetImpl().SetMenuTabItem(type);
        }

        /// <summary>
        /// Keeps panel as the body of that type (a panel kept before for it is disposed) and
        /// shows it; a launcher panel loads its layout first (LauncherPanel.Init).
        /// </summary>
        public void SetBodyPanel(LauncherBodyType type, View panel)
        {
            View old;
            if (this.bodyPanels.TryGetValue(type, out old) && old != panel && old != null)
                old.Dispose();

            if (panel != null)
                panel.Parent = this;

            LauncherPanel launcherPanel = panel as LauncherPanel;
            if (launcherPanel != null && !launcherPanel.IsInit)
                launcherPanel.Init();

            this.bodyPanels[type] = panel;
            SetBodyPanel(type);
        }

        /// <summary>
        /// Checks the category button bound to that command (and unchecks the others).
        /// </summary>
        public void CategoryFocus(string commandName)
        {
            GetImpl().Focus(commandName);
        }

        /// <summary>
        /// Shows the launcher with the page of the given command, or of DefaultCommandRef (run
        /// without a click, so it shows its page rather than doing what its button does).
        /// </summary>
        public void Show(string commandName, bool isInitShow)
        {
            this.IsInitShow = isInitShow;

            if (this.DelegateShow != null)
                this.DelegateShow();

            if (commandName == null && this.DefaultCommandRef != null)
            {
                commandName = this.DefaultCommandRef.Name;
                this.Engine.ActorManager.Run(new RunEventArgs(this.Engine, this.DefaultCommandRef, CommandType.None), null);
            }

            GetImpl().OnShow(this.Engine.StringManager.AppName, commandName);
        }

        public void Close()
        {
            if (!IsShow())
                return;

            if (this.DelegateClose != null)
                this.DelegateClose();

            if (this.Closed != null)
                this.Closed(this, EventArgs.Empty);
        }

        public bool IsShow()
        {
            return this.DelegateIsShow != null && this.DelegateIsShow();
        }

        /// <summary>
        /// Adds a caption-bar button (minimise, restore, close...) to the launcher's title row.
        /// </summary>
        public void AddFrameMenu(Widget widget)
        {
            if (widget == null)
                return;

            if (this.frameMenuPanel == null)
            {
                this.frameMenuPanel = Linear.Create(this.Engine);
                this.frameMenuPanel.Vert = false;
                this.frameMenuPanel.Parent = this;
                GetImpl().FrameMenuPanel = this.frameMenuPanel.GetNativeImpl();
            }

            this.frameMenuPanel.Add(widget);
        }

        public void AddMenuTabWidget(Widget widget)
        {
            if (widget != null)
                widget.Parent = this;

            GetImpl().AddMenuTabWidget(widget);
        }

        /// <summary>
        /// Adds a widget to the upper category list.
        /// </summary>
        public void AddWidget(Widget widget)
        {
            if (widget != null)
                widget.Parent = this;

            GetImpl().AddTopWidget(widget);
        }

        public void AddBottomWidget(Widget widget)
        {
            if (widget != null)
                widget.Parent = this;

            GetImpl().AddBottomWidget(widget);
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return Find(id, descendant, this.frameMenuPanel, GetImpl().GetMenuTabPanel(), GetImpl().GetCategoryTopPanel(), GetImpl().GetCategoryBottomPanel());
        }

        public override void Update(int flag)
        {
            if (this.frameMenuPanel != null)
                this.frameMenuPanel.Update(flag);

            GetImpl().GetMenuTabPanel().Update(flag);
            GetImpl().GetCategoryTopPanel().Update(flag);
            GetImpl().GetCategoryBottomPanel().Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private LauncherImpl GetImpl()
        {
            if (this.impl == null)
                this.impl = new LauncherImpl(this.Engine);

            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.frameMenuPanel != null)
                {
                    this.frameMenuPanel.Dispose();
                    this.frameMenuPanel = null;
                }

                foreach (View panel in this.bodyPanels.Values)
                {
                    if (panel != null)
                        panel.Dispose();
                }
                this.bodyPanels.Clear();

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }

                this.DelegateShow = null;
                this.DelegateClose = null;
                this.DelegateIsShow = null;
                this.OwnerFrameRef = null;
                this.DefaultCommandRef = null;
                this.Closed = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
