/*
 * Wraps a native colour-theme entry and records what the user does with it in the recent manager
 * under this item's Id. Choosing the entry stores its Index; when the entry has an expander, a sub
 * ColorPicker is built on first load and added as a child menu item. Colours chosen in that picker
 * store both Index and ARGB colour. Both paths then raise ColorThemeInfoChanged, and hovering
 * raises Highlighted.
 */
using System;

using Auto = System.Windows.Automation;
using Controls = System.Windows.Controls;
using Media = System.Windows.Media;
using Windows = System.Windows;
using Input = System.Windows.Input;
using Shapes = System.Windows.Shapes;

using Talretec.Controls.Native;
using Manager = Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets {
    public sealed class ColorThemeItem : Widget {
        private ColorThemeItemImpl impl;
        private MenuItemBase child;
        private bool disposed;

        public int Index {
            get {
                return GetImpl().Index;
            }
            set {
                GetImpl().Index = value;
            }
        }

        public event EventHandler ColorThemeInfoChanged;
        public event EventHandler Highlighted;

        private ColorThemeItem(Engine engine) : base(engine) {
        }

        public static ColorThemeItem Create(Engine engine) {
            ColorThemeItem colorThemeItem = new ColorThemeItem(engine);
            colorThemeItem.Init();
            return colorThemeItem;
        }

        protected override void Init() {
            base.Init();
            Width = -2d;
        }

        /// <summary>
        /// Events are unhooked while impl and child still exist, because UnregisterEvent reads
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposed) {
                return;
            }

            if (disposing) {
                UnregisterEvent();
                if (impl != null) {
                    impl.Dispose();
                    impl = null;
                }
                if (child != null) {
                    child.Dispose();
                    child = null;
                }
            }
            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// The picker's handler is found through the WidgetMenuItem wrapper made by
        /// MenuItemBase.ToMenuItem, which is how it is reached again for removal.
        /// </summary>
        private void UnregisterEvent() {
            impl.Loaded -= new Windows.RoutedEventHandler(impl_Loaded);
            impl.MouseEnter -= new Input.MouseEventHandler(impl_MouseEnter);
            impl.ColorThemeItemSelected -= new EventHandler(impl_ColorThemeItemSelected);
            if (child is WidgetMenuItem) {
                ColorPicker widget;
                widget = (child as WidgetMenuItem).Widget as ColorPicker;
                if (widget != null) {
                    widget.CurrentColorChanged -= new EventHandler(colorPicker_CurrentColorChanged);
                }
            }
            ColorThemeInfoChanged.Dispose();
            Highlighted.Dispose();
        }

        public override string Id {
            get {
                return base.Id;
            }
            set {
                // The value is read back through Id after the base setter runs, and the native
                // item gets the id only when that value is not null.
                base.Id = value;
                if (Id != null) {
                    GetImpl().Id = value;
                }
            }
        }

        public override ITalretecView Find(string id, bool descendant) {
            return null;
        }

        public override Windows.FrameworkElement GetNativeImpl() {
            return GetImpl();
        }

        /// <summary>
        /// WPF can raise Loaded again when the element is put back into the visual tree, so the
        /// sub-picker is built once and later loads only reseed its colour from the first theme
        /// colour.
        /// </summary>
        private void impl_Loaded(object sender, Windows.RoutedEventArgs e) {
            if (GetImpl().HasExpander) {
                if (child == null) {
                    ColorPicker colorPicker;
                    colorPicker = ColorPicker.Create(Engine);
                    colorPicker.IsSubColorPicker = true;
                    // The colour is set before the handler is attached, so seeding the new picker
                    // does not write to the recent manager.
                    colorPicker.CurrentColor = new ColorInfo(GetImpl().Colors[0]);
                    colorPicker.CurrentColorChanged += new EventHandler(colorPicker_CurrentColorChanged);
                    child = MenuItemBase.ToMenuItem(colorPicker);
                    GetImpl().Items.Add(child.GetNativeImpl());
                } else {
                    ColorPicker widget;
                    widget = (child as WidgetMenuItem).Widget as ColorPicker;
                    // Reseeding happens under the picker's event lock, so it is not reported as a
                    // user pick and nothing is saved.
                    widget.IsEventLock = true;
                    widget.CurrentColor = new ColorInfo(GetImpl().Colors[0]);
                    widget.IsEventLock = false;
                }
            }
        }

        private void impl_MouseEnter(object sender, Input.MouseEventArgs e) {
            if (Highlighted != null) {
                Highlighted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the stored theme info for this Id, records this item's Index as the selection,
        /// writes it back, and then notifies listeners.
        /// </summary>
        private void impl_ColorThemeItemSelected(object sender, EventArgs e) {
            Manager.ColorThemeInfo colorThemeInfo;
            colorThemeInfo = Engine.RecentManager.GetColorThemeInfo(Id, 0);
            colorThemeInfo.Index = Index;
            Engine.RecentManager.SetColorThemeInfo(colorThemeInfo, Id);

            if (ColorThemeInfoChanged != null) {
                ColorThemeInfoChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Like a selection, but it also stores the sub-picker's colour as an ARGB value, so the
        /// chosen index and its custom colour are saved together.
        /// </summary>
        private void colorPicker_CurrentColorChanged(object sender, EventArgs e) {
            ColorPicker colorPicker;
            colorPicker = sender as ColorPicker;

            Manager.ColorThemeInfo colorThemeInfo;
            colorThemeInfo = Engine.RecentManager.GetColorThemeInfo(Id, 0);
            colorThemeInfo.Index = Index;
            colorThemeInfo.Color = colorPicker.CurrentColor.ArgbValue;
            Engine.RecentManager.SetColorThemeInfo(colorThemeInfo, Id);
            
            if (ColorThemeInfoChanged != null) {
                ColorThemeInfoChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The handlers are attached only when impl is first created, so each is subscribed once.
        /// </summary>
        private ColorThemeItemImpl GetImpl() {
            if (impl == null) {
                impl = new ColorThemeItemImpl(Engine);
                impl.Loaded += new Windows.RoutedEventHandler(impl_Loaded);
                impl.MouseEnter += new Input.MouseEventHandler(impl_MouseEnter);
                impl.ColorThemeItemSelected += new EventHandler(impl_ColorThemeItemSelected);
            }
            return impl;
        }
    }
}
