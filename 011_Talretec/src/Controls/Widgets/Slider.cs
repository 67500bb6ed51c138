/*
 * Wraps a lazily created native SliderImpl as a numeric editable widget. Mouse and key handlers
 * track whether a drag or key press is in progress: ValueChanged reports Previous_Drag during one
 * and Done_Click otherwise, and the release reports Done_Click. OnCommanding runs the bound
 * command through the ActorManager, copies the value to a Spin placed right after the slider, and
 * raises BindCommanding and Commanding. During a drag, optional Snaps pull the value onto nearby
 * points, and a shared thumb tooltip shows the value or the snap label. IsEventLock around
 * programmatic setters keeps those changes from running commands.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    public sealed class Slider : Widget, ITalretecNumberEditable, ITalretecCommanding
    {
        private bool disposed;

        #region Property

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        /// <summary>
        /// <see cref="Native.SliderImpl.Minimum"/>
        public double Min
        {
            get { return GetImpl().Minimum; }
            // The lock means a range change that moves the value only raises BindCommanding, not a
            // command run or Commanding. The same pattern is used for Max, Mid and Cur.
            set
            {
                IsEventLock = true;
                GetImpl().Minimum = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// <see cref="Native.SliderImpl.Maximum"/>
        public double Max
        {
            get { return GetImpl().Maximum; }
            set
            {
                IsEventLock = true;
                GetImpl().Maximum = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// <see cref="Native.SliderImpl.Mid"/>
        public double? Mid
        {
            get { return GetImpl().Mid; }
            set
            {
                IsEventLock = true;
                GetImpl().Mid = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// <see cref="Native.SliderImpl.Cur"/>
        public double Cur
        {
            get { return GetImpl().Cur; }
            set
            {
                IsEventLock = true;
                GetImpl().Cur = value;
                IsEventLock = false;
            }
        }

        
        public double CurValue
        {
            get;
            set;
        }

        public System.Windows.Media.DoubleCollection Ticks
        {
            get { return GetImpl().Ticks; }
            // Assigning any value, including the null set in Init, turns on snap-to-tick.
            set 
            {               
                GetImpl().IsSnapToTickEnabled = true;
                GetImpl().Ticks = value;
            }
        }

        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }
            // A Workspace container removes the minimum width taken from the skin in Init.
            set
            {
                GetImpl().ContainerType = value;
                if (value == ContainerType.Workspace)
                    MinWidth = 0;
            }
        }

        public bool HasToolTip
        {
            get { return GetImpl().HasToolTip; }
            set { GetImpl().HasToolTip = value; }
        }

        public double SmallChange
        {
            get { return GetImpl().SmallChange; }
            // Records an explicit setting so that SetSmallChanged does not replace it once the
            // slider is loaded.
            set { usedSmallChange = true;  GetImpl().SmallChange = value; }
        }

        /// <summary>
        /// Keys are the snap values and values are the tooltip labels shown when the slider snaps
        /// to them.
        /// </summary>
        public Dictionary<double, string> Snaps { get; set; }

        #endregion

        #region Event

        public event EventHandler Commanding;
        public event EventHandler BindCommanding;

        #endregion

        #region Constructor & Init

        private Slider(Engine engine) : base(engine) { }
        public static Slider Create(Engine engine)
        {
            Slider self = new Slider(engine);
            self.Init();

            return self;
        }

        /// <summary>
        /// Default range is 0 to 100 with value 0. SmallChange is written to the impl directly so
        /// the explicit-setting flag stays false. The skin dictionary entries must hold doubles for
        /// the casts to succeed.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            Min = 0;
            Max = 100;
            Cur = 0; 
            GetImpl().SmallChange = 1.0;
            Ticks = null;
            MinWidth = (double)Engine.SkinManager.Dic["_Slider.MinWidth"];
            MinHeight = (double)Engine.SkinManager.Dic["Control.MinHeight"];
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The disposed flag stops repeated work. Handlers, the cached Spin, the snap table, the
        /// tooltip and the impl are released only on the disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                sibiling = null;
                if (Snaps != null)
                {
                    Snaps.Clear();
                    Snaps = null;
                }
                (this as ITalretecCommanding).BindTag = null;
                thumbToolTip = null;
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.ValueChanged -= impl_ValueChanged;
                impl.PreviewMouseUp -= impl_PreviewMouseUp;
                impl.PreviewMouseDown -= impl_PreviewMouseDown;
                impl.MouseEnter -= impl_MouseEnter;
                impl.MouseLeave -= impl_MouseLeave;
                impl.MouseMove -= impl_MouseMove;
                impl.PreviewKeyDown -= impl_PreviewKeyDown;
                impl.PreviewKeyUp -= impl_PreviewKeyUp;
                impl.Loaded -= Impl_Loaded;
            }
            Commanding.Dispose();
            BindCommanding.Dispose();
        }
         
        #endregion

        #region ITalretecView

        public override ITalretecView Find(string id, bool descendant) { return null; }

        #endregion

        #region Native

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        #region ITalretecMnemonic

        /// <summary>
        /// The mnemonic only moves focus to the slider; it does not change the value.
        /// </summary>
        public override Manager.IMnemonicContainer DoMnemonic()
        {
            GetImpl().Focus();
            return base.DoMnemonic();
        }

        #endregion

        #region ITalretecNumberEditable

        public double Value
        {
            get { return Cur; }
            set { Cur = value; }
        }

        /// <summary>
        /// When turned on, the native value is reset to 0 under the impl's own event lock before
        /// the flag is set.
        /// </summary>
        public bool IsDontCare
        {
            get { return GetImpl().IsDontCare; }
            set 
            { 
                if(value)
                {
                    GetImpl().IsEventLock = true;
                    GetImpl().Value = 0;
                    GetImpl().IsEventLock = false;
                }
                GetImpl().IsDontCare = value;
            }
        }


        #endregion

        #region ITalretecCommanding
        object ITalretecCommanding.BindTag { get; set; }
        #endregion

        #region Spin

        /// <summary>
        /// dragStarted runs from a mouse press to its release, and keyStarted from a key press to
        /// its release. They decide the command type reported by ValueChanged.
        /// </summary>
        private Boolean dragStarted = false;
        private Boolean keyStarted = false;
        private Spin sibiling;
        private bool usedSmallChange = false;
        #endregion

        #region Slider事件处理

        private void impl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            keyStarted = true;
        }

        /// <summary>
        /// A key release always ends the key interaction. Done_Click is reported only if a key
        /// press was seen first.
        /// </summary>
        private void impl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (keyStarted)
            {
                keyStarted = false;
                OnCommanding(CommandType.Done_Click);
            }
            else
            {
                keyStarted = false;
            }
        }

        /// <summary>
        /// The tooltip is created on the first press: it shows for 5000 ms, sits above the slider,
        /// and is offset to the pointer's x position.
        /// </summary>
        private void impl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            dragStarted = true;
            if (thumbToolTip == null)
            {
                thumbToolTip = new ToolTip();
                ToolTipService.SetShowDuration(thumbToolTip, 5000);
                thumbToolTip.PlacementTarget = (SliderImpl)sender;
                thumbToolTip.Placement = PlacementMode.Top;
                thumbToolTip.HorizontalOffset = e.GetPosition((IInputElement)sender).X;
            }
        }

        /// <summary>
        /// Marking the release handled in a Submenu stops it from routing further.
        /// </summary>
        private void impl_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (dragStarted)
            {
                dragStarted = false;
                OnCommanding(CommandType.Done_Click);
            }
            else
            {
                dragStarted = false;
            }

            if (this.ContainerType == Controls.ContainerType.Submenu)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Snapping is tried only for unlocked drag changes, and the first snap in range wins. If
        /// none matches, the tooltip opened by the press is closed. If HasToolTip is set, the
        /// tooltip is then filled with the formatted value and shown.
        /// </summary>
        private void impl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Snaps!=null && !IsEventLock && dragStarted)
            {
                bool hasSnap = false;
                foreach (var item in Snaps)
                {
                    if(SetSnap(item.Key, item.Value))
                    {
                        hasSnap = true;
                        break;
                    }
                }
                if (!hasSnap)
                    thumbToolTip.IsOpen = false;
            }

            if (HasToolTip && thumbToolTip != null)
            {
                if (!string.IsNullOrEmpty(Caption))
                {
                    thumbToolTip.Content = StringFormatConverter.ToCSharpFormat(Caption, new object[] { Value });
                }
                else
                {
                    thumbToolTip.Content = Value.ToString();
                }
                thumbToolTip.IsOpen = true;
            }

            if ((dragStarted || keyStarted))
                OnCommanding(CommandType.Previous_Drag);
            else
                OnCommanding(CommandType.Done_Click);
        }

        /// <summary>
        /// The snap window is one twentieth of the range; with Min 0 and Max 100 it is 5, so a snap
        /// at 50 applies when the native value lies strictly between ToLogical(50)-5 and
        /// ToLogical(50)+5. The nested ValueChanged runs under the lock with dragging cleared, so
        /// it does not snap again.
        /// </summary>
        private bool SetSnap(double snapValue, string toolTip)
        {
            double setpValue = (Max - Min) / 20;
            if (GetImpl().ToLogical(snapValue) - setpValue < GetImpl().Value && GetImpl().Value < GetImpl().ToLogical(snapValue) + setpValue)
            {
                bool backStarted = dragStarted;
                dragStarted = false;
                Value = snapValue;
                dragStarted = backStarted;
                if (thumbToolTip != null)
                {
                    // If the native element did not keep exactly the snap value, the label is
                    // hidden rather than shown.
                    if (Value == snapValue)
                    {
                        thumbToolTip.Content = toolTip;
                        thumbToolTip.IsOpen = true;
                    }
                    else
                    {
                        thumbToolTip.IsOpen = false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Done_Click runs the command for the widget itself, and other types pass through
        /// RunEventArgs with the type. The Spin is synced only when unlocked, and BindCommanding
        /// fires even under the lock.
        /// </summary>
        private void OnCommanding(CommandType commandType)
        {
            if (!IsEventLock)
            {
                if (CommandRef != null)
                {
                    Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                    if (commandType == CommandType.Done_Click)
                        Engine.ActorManager.Run(this);
                    else
                        Engine.ActorManager.Run(new RunEventArgs(Engine, this, commandType));
                }

                // The sibling is looked up afresh here instead of using the field cached on
                // Loaded.
                Spin sibiling = GetSibling();
                if (sibiling != null)
                {
                    sibiling.Value = Value;
                }

            }

            var e = BindCommanding;
            if (e != null)
                e(this, new CommandingEventArgs(commandType));

            if (!IsEventLock)
            {
                var commandingHandler = Commanding;
                if (commandingHandler != null)
                    commandingHandler(this, new CommandingEventArgs(commandType));
            }
        }
        #endregion

        #region Native GetImpl

        private SliderImpl impl;
        private SliderImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new SliderImpl();
                impl.ValueChanged += impl_ValueChanged;
                impl.PreviewMouseUp += impl_PreviewMouseUp;
                impl.PreviewMouseDown += impl_PreviewMouseDown;
                impl.MouseEnter += impl_MouseEnter;
                impl.MouseLeave += impl_MouseLeave;
                impl.MouseMove += impl_MouseMove;
                impl.PreviewKeyDown += impl_PreviewKeyDown;
                impl.PreviewKeyUp += impl_PreviewKeyUp;
                impl.Loaded += Impl_Loaded;
            }
            return impl;
        }

        /// <summary>
        /// Shared by hover and drag handling; whichever creates it first sets its show duration and
        /// position.
        /// </summary>
        private ToolTip thumbToolTip;
        /// <summary>
        /// The tooltip is shown on hover only when HasToolTip is set, and its content is filled
        /// only when it is first created.
        /// </summary>
        private void impl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (HasToolTip)
            {
                if (thumbToolTip == null)
                { 
                    thumbToolTip = new ToolTip();
                    ToolTipService.SetShowDuration(thumbToolTip, 100000000);
                    thumbToolTip.PlacementTarget = (SliderImpl)sender;
                    thumbToolTip.Placement = PlacementMode.Top;
                    thumbToolTip.HorizontalOffset = e.GetPosition((IInputElement)sender).X;

                    if (!string.IsNullOrEmpty(Caption))
                    {
                        thumbToolTip.Content = StringFormatConverter.ToCSharpFormat(Caption, new object[] { Value.ToString() });
                    }
                    else
                    {
                        thumbToolTip.Content = Value.ToString();
                    }
                }
                thumbToolTip.IsOpen = true;
            }

        }

        private void impl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (thumbToolTip != null)
            {
                thumbToolTip.IsOpen = false;
            }
        }

        /// <summary>
        /// While the left button is held, the tooltip follows the pointer, 5 pixels to its left.
        /// </summary>
        private void impl_MouseMove(object sender, MouseEventArgs e)
        {
            if (thumbToolTip != null)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    thumbToolTip.HorizontalOffset = e.GetPosition((IInputElement)sender).X - 5;
                }
            }

        }

        /// <summary>
        /// Caches the neighbouring Spin once the element is loaded and applies the default small
        /// change.
        /// </summary>
        private void Impl_Loaded(object sender, RoutedEventArgs e)
        {
            sibiling = GetSibling();
            SetSmallChanged();
        }


        /// <summary>
        /// In a Grid, only widgets in the slider's own row count; otherwise all of the parent's
        /// children do. For example, children [Slider, Spin] give the Spin, while a slider in the
        /// last position gives null.
        /// </summary>
        private Spin GetSibling()
        {
            if ((this.Parent as IWidgetCollection) == null)
                return null;

            IWidgetCollection parent = this.Parent as IWidgetCollection;
            IList<Widget> children;
            
            if (parent is Panels.Grid)
            {
                int row = System.Windows.Controls.Grid.GetRow(GetNativeImpl());
                if (0 <= row)
                    children = (parent as Panels.Grid).GetRowWidget(row);
                else
                    return null;
            }
            else
                children = parent.Children;

            if (children == null)
                return null;

            int index = children.IndexOf(this);
            if (index + 1 < children.Count)
                return children[index + 1] as Spin;

            return null;
        }


        /// <summary>
        /// Skipped once SmallChange was set explicitly. Otherwise a Spin whose unit is not Angle,
        /// Percentage, Second or Time raises the small change from 1 to 100.
        /// </summary>
        private void SetSmallChanged()
        {
            if (usedSmallChange)
                return;

            if (sibiling != null &&
                sibiling.Unit != Talretec.Controls.UnitType.Angle &&
                sibiling.Unit != Talretec.Controls.UnitType.Percentage &&
                sibiling.Unit != Talretec.Controls.UnitType.Second &&
                sibiling.Unit != Talretec.Controls.UnitType.Time)
                GetImpl().SmallChange = 100;
        }
        #endregion
    }
}
