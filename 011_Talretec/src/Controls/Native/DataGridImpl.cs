/*
 * Extends the WPF DataGrid with its own automation peer and a measuring scheme chosen by
 * MeasureMode. For UI Automation, the peer reports the rows that have a generated container. It
 * also reports the column header presenter, read by reflection from a non-public property and
 * placed ahead of the rows. DataGridImpl creates one peer and reuses it on each request.
 * MeasureOverride sizes the grid from DefaultWidth and DefaultHeight, falling back to MinWidth,
 * MinHeight or the incoming constraint. Dispose clears the cached peer and the defaults, and only
 * its first call does anything.
 */
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using DataGrid = System.Windows.Controls.DataGrid;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// DataGridImplAutomationPeer 클래스
    /// DataGrid 접근성 확장
    /// </summary>
    public class DataGridImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridImplAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public DataGridImplAutomationPeer(DataGridImpl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the class name core.
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return "DataGridImpl";
        }

        /// <summary>
        /// Gets the name core.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            return "DataGrid";
        }

        /// <summary>
        /// Gets the type of the automation control.
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataGrid;
        }

        /// <summary>
        /// Gets the children core.
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // If the owner is not a DataGridImpl, no children are reported at all.
            DataGridImpl dataGridImpl = Owner as DataGridImpl;
            if (dataGridImpl == null)
            {
                return null;
            }

            // 행에 연결되는 AutomationPeer
            List<AutomationPeer> peers = null;
            if (dataGridImpl.Items != null && 0 < dataGridImpl.Items.Count)
            {
                if (peers == null)
                {
                    peers = new List<AutomationPeer>();
                }

                for (int i = 0; i < dataGridImpl.Items.Count; ++i)
                {
                    // ContainerFromIndex gives null for an item whose row container has not been
                    // generated, so only rows that have a container get a peer.
                    var container = dataGridImpl.ItemContainerGenerator.ContainerFromIndex(i) as System.Windows.DependencyObject;
                    if (container != null && container is System.Windows.UIElement)
                    {
                        var peer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(container as System.Windows.UIElement);
                        if (peer != null)
                        {
                            peers.Add(peer);
                        }
                    }
                }
            }

            // 열에 연결되는 AutomationPeer
            Type dataGridType = dataGridImpl.GetType();
            if (dataGridType == null)
            {
                if (peers != null && 1 <= peers.Count)
                {
                    return peers;
                }

                return null;
            }

            // Looks up the header presenter by name as a non-public instance property; if the
            // lookup fails, only the row peers (or null) are returned.
            System.Reflection.PropertyInfo cp = dataGridType.GetProperty("ColumnHeadersPresenter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (cp == null)
            {
                if (peers != null && 1 <= peers.Count)
                {
                    return peers;
                }

                return null;
            }

            System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter columnsPresenter = cp.GetValue(Owner, null) as System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter;
            // A header presenter that is not visible is left out of the automation tree.
            if (columnsPresenter != null && columnsPresenter != null && columnsPresenter.IsVisible == true)
            {
                var peer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(columnsPresenter as System.Windows.UIElement);
                if (peer != null)
                {
                    if (peers == null)
                    {
                        peers = new List<AutomationPeer>(1);
                    }
                    // Inserting at index 0 puts the header peer ahead of every row peer.
                    peers.Insert(0, peer);
                }
            }

            // An empty list is never returned; null stands for "no children".
            if (peers != null && 1 <= peers.Count)
            {
                return peers;
            }

            return null;
        }
    }

    public sealed class DataGridImpl : DataGrid, IDisposable, IEventLocker, IMeasureSupportable
    {
        /// <summary>
        /// The getter is private, so only this class reads the value; null means fall back to
        /// MinWidth in DialogMin mode or to the constraint in DialogDefault mode.
        /// </summary>
        public double? DefaultWidth
        {
            private get;
            set;
        }

        public double? DefaultHeight
        {
            private get;
            set;
        }

        static DataGridImpl()
        {
            // Makes WPF look up the default style keyed by DataGridImpl rather than by DataGrid.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridImpl), new FrameworkPropertyMetadata(typeof(DataGridImpl)));
        }

        public DataGridImpl() : base()
        {
            // These minimums also act as the measuring size in DialogMin mode when no default size
            // is set.
            this.MinWidth = 100;
            this.MinHeight = 100;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here and change nothing.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                if (ColumnHeaderPresenter != null)
                {
                    ColumnHeaderPresenter = null;
                }

                this.DefaultWidth = null;
                this.DefaultHeight = null;

                // Dropping the cached peer means a later OnCreateAutomationPeer call builds a new
                // one.
                this.automationPeer = null;
            }

            disposed = true;
        }

        private AutomationPeer automationPeer;
        /// <summary>
        /// Keeps a single peer per control so that repeated requests return the same instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new DataGridImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        public bool IsEventLock
        {
            get;
            set;
        }

        public System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter ColumnHeaderPresenter
        {
            get;
            private set;
        }

        private MeasureMode measureMode;
        public MeasureMode MeasureMode
        {
            get
            {
                return measureMode;
            }
            set
            {
                measureMode = value;
            }
        }

        public bool IsSupportDefaultWidth
        {
            get
            {
                return true;
            }
        }

        public bool IsResizeable
        {
            get
            {
                return false;
            }
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            // DialogMin ignores the incoming constraint entirely. For example, with DefaultWidth
            // null and MinWidth 100, the columns and rows are measured against a width of exactly
            // 100.
            if (this.MeasureMode == MeasureMode.DialogMin)
            {
                double width = this.DefaultWidth.HasValue ? this.DefaultWidth.Value : this.MinWidth;
                double height = this.DefaultHeight.HasValue ? this.DefaultHeight.Value : this.MinHeight;

                return base.MeasureOverride(new Size(width, height));
            }
            else if (this.MeasureMode == MeasureMode.DialogDefault)
            {
                // A missing default takes the constraint itself, which may be infinite.
                double defaultWidth = this.DefaultWidth.HasValue ? DefaultWidth.Value : constraint.Width;
                double defaultHeight = this.DefaultHeight.HasValue ? DefaultHeight.Value : constraint.Height;

                // An explicit Width or Height always wins. Otherwise an infinite constraint is
                // replaced by the default, and a finite one grows to at least the default. For
                // example, DefaultWidth 300 with a constraint of 200 measures at 300, and with an
                // infinite constraint it also measures at 300.
                Size measuredSize = base.MeasureOverride(new Size(
                                                                !double.IsNaN(this.Width) ?
                                                                this.Width :
                                                                double.IsInfinity(constraint.Width) ?
                                                                defaultWidth :
                                                                Math.Max(defaultWidth, constraint.Width),

                                                                !double.IsNaN(this.Height) ?
                                                                this.Height :
                                                                double.IsInfinity(constraint.Height) ?
                                                                defaultHeight :
                                                                Math.Max(defaultHeight, constraint.Height)

                                                            ));

                // The reported size is the explicit Width or Height if set, otherwise no smaller
                // than the default. For example, if the base measures 250 wide and DefaultWidth is
                // 300, the result is 300 wide; with DefaultWidth null, it stays 250.
                Size measuredSize2 = new Size(
                                            !double.IsNaN(this.Width) ?
                                            this.Width :
                                            this.DefaultWidth.HasValue ? Math.Max(this.DefaultWidth.Value, measuredSize.Width) : measuredSize.Width,

                                            !double.IsNaN(this.Height) ?
                                            this.Height :
                                            this.DefaultHeight.HasValue ? Math.Max(this.DefaultHeight.Value, measuredSize.Height) : measuredSize.Height
                                        );

                return measuredSize2;
            }

            // Any other mode measures exactly as a plain DataGrid.
            return base.MeasureOverride(constraint);
        }
    }
}
