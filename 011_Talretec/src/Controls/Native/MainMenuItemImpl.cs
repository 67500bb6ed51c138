/*
 * Main menu item control that can act as a two-part item. Pressing its content can ask for a tool
 * box, and in styles other than Normal an image border part also takes mouse presses. It builds on
 * the MenuItemBaseImpl callbacks OnContentDown, OnExpanderUp and OnIsTwoPart, and reports through
 * the RequestToolBoxChanged, Clicked and Closed events. The border handlers are attached only in
 * OnApplyTemplate and are detached in Dispose. Keyboard handling adds Space to request the tool
 * box and Down to open and focus the submenu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using Talretec.Controls.Views;

namespace Talretec.Controls.Native
{
    [TemplatePart(Name = "PART_ImageBorder", Type = typeof(FrameworkElement))]
    public class MainMenuItemImpl : MenuItemBaseImpl, IAutomationPeerImpl
    {
        FrameworkElement partImageBorder;

        /// <summary>
        /// Defaults to Normal. Only styles other than Normal hook the image border, and the Case
        /// style also hides the item on expander up.
        /// </summary>
        public static readonly DependencyProperty ItemStyleProperty =
            DependencyProperty.Register("ItemStyle", typeof(MainMenuItemStyle), typeof(MainMenuItemImpl),
                                        new PropertyMetadata(MainMenuItemStyle.Normal));
        public MainMenuItemStyle ItemStyle
        {
            get { return (MainMenuItemStyle)GetValue(ItemStyleProperty); }
            set { SetValue(ItemStyleProperty, value); }
        }
        /// <summary>
        /// A non-empty ToolBoxId makes an item with children two-part, and makes a content press
        /// request the tool box.
        /// </summary>
        public static readonly DependencyProperty ToolBoxIdProperty =
            DependencyProperty.Register("ToolBoxId", typeof(string), typeof(MainMenuItemImpl),
                                        new PropertyMetadata((PropertyChangedCallback)null));

        public string ToolBoxId
        {
            get { return (string)GetValue(ToolBoxIdProperty); }
            set { SetValue(ToolBoxIdProperty, value); }
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style for MainMenuItemImpl is
        /// used instead of the base type's style.
        /// </summary>
        static MainMenuItemImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MainMenuItemImpl),
                new FrameworkPropertyMetadata(typeof(MainMenuItemImpl)));
        }

        private bool disposed = false;

        /// <summary>
        /// Detaches the border handlers and clears references, including the cached automation
        /// peer, then lets the base class dispose. The flag makes later calls return early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free any other managed objects here.
                UnregisterEvent();

                partImageBorder = null;
                ToolBoxId = null;

                automationPeer = null;
            }

            // Free any unmanaged objects here.
            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (partImageBorder != null)
            {
                partImageBorder.MouseLeftButtonDown -= partContent_MouseLeftButtonDown;
                partImageBorder.MouseLeftButtonUp -= partContent_MouseLeftButtonUp;
            }

            RequestToolBoxChanged.Dispose();
            Closed.Dispose();
        }

        public string Mnemonic { get; set; }

        public event EventHandler RequestToolBoxChanged;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (ItemStyle != MainMenuItemStyle.Normal)
            {
                // The part is cast to Border, so a template part of another FrameworkElement type
                // is left unhooked.
                partImageBorder = GetTemplateChild("PART_ImageBorder") as Border;

                if (partImageBorder != null)
                {
                    partImageBorder.MouseLeftButtonDown += partContent_MouseLeftButtonDown;
                    partImageBorder.MouseLeftButtonUp += partContent_MouseLeftButtonUp;
                }
            }
        }

        protected override bool OnIsTwoPart()
        {
            // For example, a menu with sub items and ToolBoxId "x" is two-part; with no ToolBoxId,
            // the base class decides.
            if (HasItems && !string.IsNullOrEmpty(ToolBoxId))
            {
                return true;
            }

            return base.OnIsTwoPart();
        }

        protected override void OnContentDown()
        {
            base.OnContentDown();

            // The submenu closes before RequestToolBoxChanged is raised. Clicked is raised
            // afterwards for every content press, with or without a ToolBoxId.
            if (!string.IsNullOrEmpty(ToolBoxId))
            {
                IsSubmenuOpen = false;

                if (RequestToolBoxChanged != null)
                {
                    RequestToolBoxChanged(this, null);
                }
            }

            if (Clicked != null)
            {
                Clicked(this, null);
            }
        }

        public event EventHandler Closed;
        public event EventHandler Clicked;

        protected override void OnExpanderUp()
        {
            base.OnExpanderUp();

            // A Case-style item hides itself and raises Closed; Hidden keeps its layout space.
            // Clicked follows for every style.
            if (ItemStyle == MainMenuItemStyle.Case)
            {
                Visibility = Visibility.Hidden;

                if (Closed != null)
                {
                    Closed(this, null);
                }
            }

            if (Clicked != null)
            {
                Clicked(this, null);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space raises RequestToolBoxChanged only when there is a listener. With no listener,
            // Space is neither handled nor passed on to the base class.
            if (e.GetRealKey() == Key.Space)
            {
                if (RequestToolBoxChanged != null)
                {
                    RequestToolBoxChanged(this, null);
                    return;
                }
            }
            else
            {
                // Down on an item with children opens the submenu, moves focus into it and marks
                // the key as handled.
                if (HasItems && Items.Count > 0 && e.GetRealKey() == Key.Down)
                {
                    IsSubmenuOpen = true;
                    FocusFirstSubmenu();
                    e.Handled = true;
                    return;
                }

                // On an item with no children, Up and Down are swallowed, so the base handler
                // never sees them.
                if (!HasItems)
                {
                    if (e.GetRealKey() == Key.Down || e.GetRealKey() == Key.Up)
                    {
                        e.Handled = true;
                        return;
                    }

                }

                base.OnKeyDown(e);
            }
        }

        AutomationPeer automationPeer;

        /// <summary>
        /// The peer is created once and then reused; Dispose drops it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new MainMenuItemImplAutomationPeer(this);
            }

            return automationPeer;
        }
    }
}
