/*
 * An items control for workspaces with an expand state that an expander button in its template
 * toggles. Turning Expand off raises CloseExpander; turning it on raises nothing.
 * ChangeSelectedWorkspace shows or hides a template border depending on whether the last item is
 * selected, and the border is updated only when that method is called. Dispose detaches the button
 * handler, releases the engine and empties Items; later calls do nothing.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    [TemplatePart(Name = "PART_Content", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_Expander", Type = typeof(FrameworkElement))]
    public sealed class WorkspacePanelImpl : ItemsControl, IDisposable
    {
        static WorkspacePanelImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkspacePanelImpl),
                                                     new FrameworkPropertyMetadata(typeof(WorkspacePanelImpl)));
        }

        /// <summary>
        /// With an alternation count of 20, items get an AlternationIndex cycling from 0 to 19, so
        /// the 21st item gets 0 again.
        /// </summary>
        public WorkspacePanelImpl(Engine engine)
        {
            this.Engine = engine;

            this.AlternationCount = 20;
        }

        public event EventHandler CloseExpander;

        /// <summary>
        /// Needed by OnApplyTemplate for the expander tooltip text, so the panel must be
        /// constructed with a non-null engine.
        /// </summary>
        private Engine Engine { get; set; }
        /// <summary>
        /// Expand依赖属性
        /// </summary>
        public static readonly DependencyProperty ExpandProperty = DependencyProperty.Register("Expand", 
        typeof(bool),typeof(WorkspacePanelImpl),
        new PropertyMetadata(true, new PropertyChangedCallback(OnExpandChanged)));
        /// <summary>
        /// 关闭或打开Expand
        /// </summary>
        public bool Expand
        {
            get
            {
                return (bool)GetValue(ExpandProperty);
            }
            set
            {
                SetValue(ExpandProperty, value);
            }
        }
        /// <summary>
        /// 展开子菜单图标是否可见
        /// </summary>
        public static readonly DependencyProperty ExpandVisibilityProperty = DependencyProperty.Register("ExpandVisibility", typeof(bool),
        typeof(WorkspacePanelImpl), new PropertyMetadata(false));

        public bool ExpandVisibility
        {
            get
            {
                return (bool)GetValue(ExpandVisibilityProperty);
            }
            set
            {
                SetValue(ExpandVisibilityProperty, value);
            }
        }
        /// <summary>
        /// 停靠位置
        /// </summary>
        public static readonly DependencyProperty DockProperty = DependencyProperty.Register("Dock", typeof(Dock),
        typeof(WorkspacePanelImpl), new PropertyMetadata(Dock.Left));

        public Dock Dock
        {
            get
            {
                return (Dock)GetValue(DockProperty);
            }
            set
            {
                SetValue(DockProperty, value);
            }
        }

        /// <summary>
        /// Defaults to None, while Dock defaults to Left and ExpandVisibility to false.
        /// </summary>
        public static readonly DependencyProperty DockingPositionProperty = DependencyProperty.Register("DockingPosition", 
        typeof(Talretec.Controls.Views.DockingPosition),
        typeof(WorkspacePanelImpl), new PropertyMetadata(Talretec.Controls.Views.DockingPosition.None));

        public Talretec.Controls.Views.DockingPosition DockingPosition
        {
            get
            {
                return (Talretec.Controls.Views.DockingPosition)GetValue(DockingPositionProperty);
            }
            set
            {
                SetValue(DockingPositionProperty, value);
            }
        }

        FrameworkElement expanderOpenedBorder;
        Button partExpander;
        AutomationPeer automationPeer;
        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();

                this.Engine = null;

                if (Items != null)
                {
                    Items.Clear();
                }

                expanderOpenedBorder = null;

                automationPeer = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (partExpander != null)
            {
                partExpander.Click -= PartExpander_Click;
            }

            CloseExpander.Dispose();
        }

        /// <summary>
        /// The peer is created once and reused.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new WorkspacePanelImplAutomationPeer(this);
            }
            return automationPeer;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a Button named PART_ExpanderButton, which is used
            // directly; its tooltip text comes from the engine's string manager.
            partExpander = GetTemplateChild("PART_ExpanderButton") as Button;
            partExpander.Click += new RoutedEventHandler(PartExpander_Click);
            partExpander.ToolTip = this.Engine.StringManager.GetString("IDS_Workspace_FoldUnFold", false);

            // This border may be absent, in which case ChangeSelectedWorkspace does nothing.
            expanderOpenedBorder = GetTemplateChild("PART_ExpanderOpenedBorder") as FrameworkElement;
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
        }

        void PartExpander_Click(object sender, RoutedEventArgs e)
        {
            // Flipping the value goes through ExpandProperty, whose change callback raises
            // CloseExpander when the result is false.
            this.Expand = !this.Expand;
        }

        /// <summary>
        /// Called only when the value actually changes, so Expand going from true to false raises
        /// CloseExpander once, with the panel as sender and null arguments; going from false to
        /// true raises nothing.
        /// </summary>
        public static void OnExpandChanged(object o, DependencyPropertyChangedEventArgs e)
        {
            var wp = o as WorkspacePanelImpl;
            if ((bool)e.NewValue == false)
            {
                if (wp.CloseExpander != null)
                    wp.CloseExpander(o, null);
            }
        }

        public void ChangeSelectedWorkspace()
        {
            // With no items or no border, nothing changes.
            if (this.expanderOpenedBorder != null && this.Items.Count > 0)
            {
                // The last item must be a WorkspaceImpl. If it is selected the border is
                // collapsed, otherwise it is shown; with three workspaces and the third one
                // selected, for example, the border is hidden.
                if ((this.Items.GetItemAt(this.Items.Count - 1) as WorkspaceImpl).IsSelected())
                {
                    this.expanderOpenedBorder.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.expanderOpenedBorder.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
