/*
 * Wraps a native default-palette control as a Widget. It passes current color, color scheme and
 * theme mode through to that control and re-raises its color change as this widget's own event.
 * The control is built on first access to Impl, which also subscribes to its two events. When the
 * control reports that its theme popup was created and theme mode is on, the widget fills the
 * popup's DownButton with one ColorThemeItem per ColorTheme.Infos entry plus a separator, and
 * those items report highlights and theme-info changes back. Dispose unhooks every handler before
 * it releases the control and the items.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Widgets
{
    public sealed class ColorPickerDefaultPalette : Widget
    {
        /// <summary>
        /// Property for <see cref="Impl"/>. 
        /// </summary>
        private ColorPickerDefaultPaletteImpl impl;

        /// <summary>
        /// Views built for the theme popup and owned here. They are disposed and replaced each time
        /// a popup is created in theme mode, and again on Dispose. Null until the first such popup.
        /// </summary>
        private List<View> children;

        /// <summary>
        /// Set only after Dispose has finished, so later calls return at once.
        /// </summary>
        private bool disposed;

        public ColorInfo CurrentColor
        {
            get { return Impl.CurrentColorRef; }
            set { Impl.CurrentColorRef = value; }
        }

        public ColorScheme ColorSchemeRef
        {
            get { return Impl.ColorSchemeRef; }
            set { Impl.ColorSchemeRef = value; }
        }

        public bool IsColorTheme
        {
            get { return Impl.IsColorTheme; }
            set { Impl.IsColorTheme = value; }
        }

        /// <summary>
        /// Raised with this widget as sender rather than the native control, and suppressed while
        /// IsEventLock is true.
        /// </summary>
        public event EventHandler CurrentColorChanged;

        private ColorPickerDefaultPalette(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// The constructor is private, so every instance comes from here with Init already run.
        /// </summary>
        public static ColorPickerDefaultPalette Create(Engine engine)
        {
            ColorPickerDefaultPalette obj = new ColorPickerDefaultPalette(engine);
            obj.Init();
            return obj;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if(disposing)
            {
                // Runs while impl and children are still set, because it needs both to remove the
                // handlers.
                UnregisterEvent();

                if (this.impl != null)
                {
                    // Clears the references held by the native control before it is disposed. impl
                    // is non-null here, so Impl returns the existing control instead of creating
                    // one.
                    this.CurrentColor = null;
                    this.ColorSchemeRef = null;
                    this.impl.Dispose();
                    this.impl = null;
                }

                if (this.children != null)
                {
                    foreach (var child in this.children)
                    {
                        child.Dispose();
                    }
                    this.children.Clear();
                    this.children = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.CurrentColorChanged -= impl_CurrentColorChanged;
                this.impl.ColorThemePopupCreated -= impl_ColorThemePopupCreated;
            }

            if (this.children != null)
            {
                foreach(var child in this.children)
                {
                    var item = child as ColorThemeItem;
                    if(item != null)
                    {
                        item.ColorThemeInfoChanged -= colorTheme_ColorThemeInfoChanged;
                        item.Highlighted -= colorThemeItem_Highlighted;
                    }
                }
            }

            this.CurrentColorChanged.Dispose();
        }

        /// <summary>
        /// <see cref="Talretec.Foundation.Interface.ITalretecView.Id"/>
        /// </summary>
        public override string Id
        {
            get { return base.Id; }
            set
            {
                base.Id = value;
                // Checks the id read back from base, so the native control only receives it when
                // base holds a non-null value. Reaching Impl here creates the native control if it
                // did not exist yet.
                if (Id != null)
                {
                    Impl.Id = value;
                }
            }
        }

        /// <summary>
        /// <see cref="Talretec.Foundation.Interface.ITalretecView.Find"/>
        /// </summary>
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            // Returns null for any id, so lookups never descend into the theme items.
            return null;
        }

        /// <summary>
        /// <see cref="Talretec.Foundation.Interface.ITalretecView.Update"/>
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(flag);

            // In theme mode the color theme is reapplied after the base update.
            if(IsColorTheme)
            {
                this.Impl.SetColorTheme();
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return Impl;
        }

        /// <summary>
        /// Event handler. Called by Impl for CurrentColorChanged event.
        /// </summary>
        private void impl_CurrentColorChanged(object sender, EventArgs e)
        {
            if (!IsEventLock && CurrentColorChanged != null)
            {
                CurrentColorChanged(this, e);
            }
        }

        /// <summary>
        /// Event handler. Called by Impl for ColorThemePopupCreated event.
        /// </summary>
        private void impl_ColorThemePopupCreated(object sender, EventArgs e)
        {
            // Outside theme mode the popup keeps whatever the native control put in it.
            if (!IsColorTheme)
            {
                return;
            }

            if (this.children == null)
            {
                this.children = new List<View>();
            }
            // Items from an earlier popup are disposed first, so the list ends up holding only the
            // new set.
            foreach (var child in this.children)
            {
                child.Dispose();
            }
            this.children.Clear();

            // Each item gets this widget's id and its index in ColorTheme.Infos, and its native
            // element is appended to DownButton in that same order.
            for (var i = 0; i < ColorTheme.Infos.Length; ++i)
            {
                var item = ColorThemeItem.Create(this.Engine);
                item.Id = this.Id;
                item.Index = i;
                item.ColorThemeInfoChanged += colorTheme_ColorThemeInfoChanged;
                item.Highlighted += colorThemeItem_Highlighted;
                this.children.Add(item);

                Impl.DownButton.Items.Add(item.GetNativeImpl());

                // The separator follows the next-to-last entry, setting the last one apart. With 5
                // infos it goes after index 3 and before index 4. With a single info the condition
                // never holds, so no separator is added.
                if (i == ColorTheme.Infos.Length - 2)
                {
                    var separator = MenuItemBase.ToMenuItem(Separator.Create(this.Engine, false));
                    this.children.Add(separator);

                    Impl.DownButton.Items.Add(separator.GetNativeImpl());
                }
            }
        }

        /// <summary>
        /// Event handler. Called by ColorThemeItem for ColorThemeInfoChanged event.
        /// </summary>
        private void colorTheme_ColorThemeInfoChanged(object sender, EventArgs e)
        {
            // A change in any one item reapplies the whole theme, not just that item.
            Impl.SetColorTheme();
        }

        /// <summary>
        /// Event handler. Called by ColorThemeItem for Highlighted event.
        /// </summary>
        private void colorThemeItem_Highlighted(object sender, EventArgs e)
        {
            // Only ColorThemeItem instances subscribe this handler, so the cast relies on that
            // sender type.
            var sourceItem = sender as ColorThemeItem;
            Impl.HighlightColorThemeItem(sourceItem.GetNativeImpl());
        }

        /// <summary>
        /// Impl getter.
        /// </summary>
        private ColorPickerDefaultPaletteImpl Impl
        {
            get
            {
                // The first access creates the native control and wires its events. Every
                // property, method and GetNativeImpl call then shares that one instance until
                // Dispose resets the field.
                if (impl == null)
                {
                    impl = new ColorPickerDefaultPaletteImpl(this.Engine);
                    impl.CurrentColorChanged += impl_CurrentColorChanged;
                    impl.ColorThemePopupCreated += impl_ColorThemePopupCreated;
                }
                return impl;
            }
        }

        public void SetColors(ColorInfo[] documentColors, ColorInfo[] standardColors)
        {
            // A null array leaves that group as the native control already had it, so either group
            // can be updated alone.
            if(documentColors != null)
            {
                Impl.SetDocumentColors(documentColors);
            }
            if(standardColors != null)
            {
                Impl.SetStandardColors(standardColors);
            }
        }

        public void SetRecentColors(List<ColorInfo> recentColors)
        {
            // Passed straight through, with no null check, unlike SetColors.
            Impl.SetRecentColors(recentColors);
        }

        public void SetUserColors(List<ColorInfo> userColors)
        {
            Impl.SetUserColors(userColors);
        }

        public void CloseThemePopup()
        {
            Impl.CloseThemePopup();
        }
    }
}
