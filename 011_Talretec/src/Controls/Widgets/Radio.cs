/*
 * Wraps a lazily created RadioImpl as a radio widget that can carry a nested Panel and belongs to
 * a group of sibling radios. A radio given a GroupName joins a static registry and groups with
 * every registered radio of the same name. A radio never given one groups with the Radio children
 * of its parent. GetSiblings builds that group in order and wires each later radio that has no
 * Commanding handlers to the first radio, whose OnCommanding then handles their commands.
 * Programmatic check changes set IsEventLock, which suppresses the command and compat tooltip
 * work, but OnCommanding still raises BindCommanding.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    public sealed class Radio : Widget, ITalretecRadio, ITalretecSelectEditable, ITalretecCheckable
    {
        /// <summary>
        /// Native control; GetImpl creates it on demand and Dispose disposes it with the radio.
        /// </summary>
        private RadioImpl impl;
        /// <summary>
        /// Optional nested panel owned by this radio. It is disposed when it is replaced or when
        /// the radio is disposed.
        /// </summary>
        private Panel subPanel;

        public string Caption { get { return GetImpl().Caption; } set { GetImpl().Caption = value; } }
        public bool IsGroupStyle { get { return GetImpl().IsGroupStyle; } set { GetImpl().IsGroupStyle = value; } }
        /// <summary>
        /// The setter changes the check state under the lock. Any Checked handling it triggers then
        /// skips the compat tooltip, and OnCommanding skips the command and Commanding, though
        /// BindCommanding still fires.
        /// </summary>
        public bool? IsChecked { get { return GetImpl().IsChecked; } set { IsEventLock = true; GetImpl().IsChecked = value; IsEventLock = false; } }
        public bool CaptionVisibility { get { return GetImpl().CaptionVisibility == System.Windows.Visibility.Visible; } set { GetImpl().CaptionVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; } }
        public bool AutoSubPanelEnabled { get { return GetImpl().AutoSubPanelEnabled; } set { GetImpl().AutoSubPanelEnabled = value; } }
        public Image Image { get { return GetImpl().Image; } set { GetImpl().Image = value; } }
        /// <summary>
        /// Setting a group name adds this radio to the shared static registry once; later sets
        /// do not add it again. Dispose removes the entry.
        /// </summary>
        public string GroupName { get { return GetImpl().GroupName; } set { GetImpl().GroupName = value; if (RegisterGroupName.Contains(this) == false) { RegisterGroupName.Add(this); } } }
        public RadioStyle Style { get { return GetImpl().RadioStyle; } set { GetImpl().RadioStyle = value; } }

        public Panel SubPanel
        {
            get { return subPanel; }
            // Any previous panel is disposed before the new one is taken, and the new panel's
            // Parent becomes this radio. SubCount is copied from the panel's child count only at
            // assignment time.
            set
            {
                if (subPanel != null)
                {
                    subPanel.Dispose();
                    subPanel = null;
                }

                subPanel = value;

                if (subPanel != null)
                {
                    subPanel.Parent = this;
                    GetImpl().SubPanel = subPanel.GetNativeImpl();
                    GetImpl().SubCount = subPanel.Count;
                }
                else
                {
                    GetImpl().SubPanel = null;
                    GetImpl().SubCount = 0;
                }
            }
        }

        public event EventHandler Commanding;
        public event EventHandler BindCommanding;

        /// <summary>
        /// Registry shared by all Radio instances. Membership decides whether GetSiblings groups by
        /// GroupName or by parent.
        /// </summary>
        private static List<Radio> RegisterGroupName = new List<Radio>();
        
        private Radio(Engine engine) : base(engine)
        {
        }

        public static Radio Create(Engine engine)
        {
            var radio = new Radio(engine);
            radio.Init();
            return radio;
        }
        
        /// <summary>
        /// Radios start unchecked and vertically centered. IsChecked is set through the property,
        /// so the change runs under the lock.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            IsChecked = false;
            VertAlign = AttrType.VertAlign.Center;
        }

        private bool disposed = false;
        /// <summary>
        /// Runs once. It releases events, the sub panel and the native control, removes the radio
        /// from the group registry and clears its bind tag, then disposes the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing)
                {
                    UnregisterEvent();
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

                    if (RegisterGroupName.Contains(this))
                    {
                        RegisterGroupName.Remove(this);
                    }

                    ((ITalretecCommanding)this).BindTag = null;
                }
                
                base.Dispose(disposing);

                disposed = true;
            }
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.Checked -= impl_Checked;
                impl.Unchecked -= impl_Unchecked;
                impl.LostFocus -= impl_LostFocus;
            }

            Commanding.Dispose();
            BindCommanding.Dispose();
        }

        /// <summary>
        /// Focus goes to the inner radio button; when there is none, nothing is focused.
        /// </summary>
        public override void Focus()
        {
            if (GetImpl().InnerRadioButton != null)
            {
                GetImpl().InnerRadioButton.Focus();
            }
        }

        /// <summary>
        /// Checks the sub panel's own id first, then searches inside it. Without a sub panel
        /// nothing is found.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (subPanel != null)
            {
                if (subPanel.Id == id)
                {
                    return subPanel;
                }
                return subPanel.Find(id, descendant);
            }
            return null;
        }
        
        /// <summary>
        /// Updates pass to the sub panel after the radio itself is updated.
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(flag);

            if (subPanel != null)
            {
                subPanel.Update(flag);
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// A mnemonic checks the radio if it is not already checked and raises Commanding directly.
        /// It then moves focus into the sub panel when that panel has children. The result is
        /// always null.
        /// </summary>
        public override Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            if (IsChecked != true)
            {
                IsChecked = true;
                if (Commanding != null)
                {
                    Commanding(this, new EventArgs());
                }
            }

            if(SubPanel != null && SubPanel.Count > 0)
            {
                var first = GetFirstFocusableWidget(SubPanel);
                if(first != null)
                    first.Focus(); // SubPanel의 첫번째 Widget Focus
                else
                    this.Focus();
            }

            return null;
        }

        /// <summary>
        /// Depth-first search for the first child that is neither a Label nor a Separator. A nested
        /// panel whose own search finds nothing is returned itself, because the loop falls through
        /// to return child. A null or empty panel gives null.
        /// </summary>
        private Widget GetFirstFocusableWidget(Panel panel)
        {
            if (panel == null || panel.Children == null || panel.Children.Count == 0)
                return null;

            foreach(Widget child in panel.Children)
            {
                if (child is Panel)
                {
                    var subChild = GetFirstFocusableWidget(child as Panel);

                    if (subChild != null)
                        return subChild;
                }
                else if (child is Label || child is Separator) // 레이블이나 구분선은 넘어간다.
                {
                    continue;
                }
                return child;
            }

            return null;
        }

        public override int TabIndex
        {
            set { GetImpl().TabIndex = value; }
        }

        /// <summary>
        /// A radio that is not visible hits nothing. Otherwise a hit inside the sub panel takes
        /// precedence over the radio's own area.
        /// </summary>
        public override ITalretecWidget HitTest(Point screen)
        {
            if (Visibility != AttrType.Visibility.Visible)
            {
                return null;
            }

            if (subPanel != null)
            {
                var hitWidget = subPanel.HitTest(screen);
                if (hitWidget != null)
                {
                    return hitWidget;
                }
            }

            return base.HitTest(screen);
        }
        /// <summary>
        /// Returns the position within GetSiblings of the first checked radio, or -1 when none is
        /// checked or there are no siblings. For example, with three siblings where only the second
        /// is checked, the result is 1. Reading it also runs the Commanding wiring in GetSiblings.
        /// </summary>
        int ITalretecSelectable.SelectedIndex
        {
            get
            {
                int index = 0;
                var sibilingRadios = GetSiblings();
                if(sibilingRadios != null)
                {
                    foreach (Radio radio in sibilingRadios)
                    {
                        if (radio.IsChecked != null)
                        {
                            if (radio.IsChecked == true)
                            {
                                return index;
                            }
                        }
                        ++index;
                    }
                }

                return -1;
            }
            set
            {   
                // Checks the radio at position value and unchecks the others. Each sibling is
                // locked around its own change so none of them runs its command. A value outside
                // the group unchecks every radio.
                IsEventLock = true;

                int index = 0;
                var sibilingRadios = GetSiblings();
                if (sibilingRadios != null)
                {
                    foreach (Radio radio in sibilingRadios)
                    {
                        if (index == value)
                        {
                            if (radio.IsChecked != true)
                            {
                                radio.IsEventLock = true;
                                radio.IsChecked = true;
                                radio.IsEventLock = false;
                            }
                        }
                        else
                        {
                            if (radio.IsChecked == true)
                            {
                                radio.IsEventLock = true;
                                radio.IsChecked = false;
                                radio.IsEventLock = false;
                            }
                        }
                        ++index;
                    }
                }

                IsEventLock = false;
            }
        }

        /// <summary>
        /// Explicit interface property; Dispose clears it.
        /// </summary>
        object ITalretecCommanding.BindTag { get; set; }

        /// <summary>
        /// The radio holds no item list, so item lookups return null and setting a source has no
        /// effect.
        /// </summary>
        ITalretecData ITalretecSelectEditable.GetItemAt(int index)
        {
            return null;
        }

        public ITalretecDataSource GetItemsSource()
        {
            return null;
        }

        public void SetItemsSource(ITalretecDataSource dataSource)
        {
        }
        
        /// <summary>
        /// Opens the compat tooltip on an unlocked check, then calls OnCommanding whether locked or
        /// not; OnCommanding decides for itself what to skip.
        /// </summary>
        private void impl_Checked(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                // compat
                if (CompatItems != null)
                {
                    Engine.CompatManager.SetCompatibility(this, CompatItems);
                    if (VisibleCompatToolTip == true)
                    {
                        Engine.CompatManager.OpenToolTip(this, CompatItems, true);
                    } // radio close는 곳곳에서 발생하므로 여기에서 하지 않는다.
                }
            }

            OnCommanding(e);
        }

        private void impl_Unchecked(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                // compat
                if (CompatItems != null)
                {
                    Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
                }
            }
        }

        private void impl_LostFocus(object sender, RoutedEventArgs e)
        {
            if (IsEventLock == false)
            {
                // compat
                if (CompatItems != null)
                {
                    Engine.CompatManager.CloseToolTip(this, CompatItems, false, false);
                }
            }
        }
        
        /// <summary>
        /// Runs when a sibling wired by GetSiblings raises Commanding, so the group's first radio
        /// handles commands for those siblings, using its own lock state.
        /// </summary>
        private void sibling_Commanding(object sender, EventArgs e)
        {
            OnCommanding(e);
        }

        /// <summary>
        /// Order: the bound command through ActorManager, then BindCommanding, then Commanding.
        /// BindCommanding is raised even while IsEventLock is true, so bound listeners also see
        /// programmatic check changes; the other two run only when unlocked.
        /// </summary>
        private void OnCommanding(EventArgs e)
        {
            if (IsEventLock == false)
            {
                if (CommandRef != null)
                {
                    Engine.ActorManager.Run(this);
                }
            }

            if (BindCommanding != null)
            {
                BindCommanding(this, e);
            }

            if (IsEventLock == false)
            {
                if (Commanding != null)
                {
                    Commanding(this, e);
                }
            }
        }

        /// <summary>
        /// Creates the native control on first use and subscribes its check and focus events only
        /// then.
        /// </summary>
        private RadioImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new RadioImpl(this);
                impl.Checked += impl_Checked;
                impl.Unchecked += impl_Unchecked;
                impl.LostFocus += impl_LostFocus;
            }
            return impl;
        }

        /// <summary>
        /// Builds a fresh list on each call. An unregistered radio groups with the Radio children
        /// of its parent, in child order, and gets null when the parent is not an
        /// IWidgetCollection. A registered radio groups with every registered radio of the same
        /// GroupName, in registration order. The first radio found is the manager, and each later
        /// one whose Commanding has no handlers is wired to it, so repeated calls do not wire a
        /// radio twice.
        /// </summary>
        public IList<Radio> GetSiblings()
        {
            List<Radio> radios = new List<Radio>();
            if (RegisterGroupName.Contains(this) == false)
            {
                if (Parent is IWidgetCollection == false)
                {
                    return null;
                }

                var widgetCollection = Parent as IWidgetCollection;
                int index = 0;
                Radio manager = null;

                foreach (Widget widget in widgetCollection.Children)
                {
                    if(widget is Radio)
                    {
                        Radio radio = widget as Radio;

                        radios.Add(radio);
                        
                        if (index == 0)
                        {
                            manager = radio;
                        }
                        else if (0 < index && radio.Commanding == null)
                        {
                            radio.Commanding += manager.sibling_Commanding;
                        }
                        
                        ++index;
                    }
                }

                return radios;
            }
            else
            {
                int index = 0;
                Radio manager = null;
                foreach (var radio in RegisterGroupName)
                {
                    // For example, with A and C registered in group g1 and B in g2, calling this
                    // on C gives [A, C] and wires C's Commanding to A.
                    if (radio.GroupName.Equals(this.GroupName) == false)
                    {
                        continue;
                    }

                    radios.Add(radio);

                    if (index == 0)
                    {
                        manager = radio;
                    }
                    else if (0 < index && radio.Commanding == null)
                    {
                        radio.Commanding += manager.sibling_Commanding;
                    }

                    ++index;
                }
                return radios;
            }
        }

        /// <summary>
        /// The index counts positions in GetSiblings. An index outside the group, or a radio
        /// without siblings, changes nothing.
        /// </summary>
        public void SetEnable(int index, bool isEnabled)
        {
            IList<Radio> radios = GetSiblings();
            if (radios != null)
            {
                if (0 > index || index >= radios.Count)
                {
                    return;
                }
                radios[index].IsEnabled = isEnabled;
            }
        }
    }
}
