/*
 * Provides a WPF context menu tied to an Engine, plus the UI Automation peer that reports its
 * items. The constructor captures the engine's current frame window. When IsGotKeyboardFocus is
 * set, keyboard focus is pushed back to that window if it would otherwise land outside both the
 * menu and the window. Changes to IsOpen raise Openning or Closing before the base ContextMenu
 * handling runs, and on open the templated PopupBorder is flagged as default-measured. Key
 * handling sends mnemonic characters through AccessKeyManager to the matching scope and maps Home
 * and End to the first and last usable item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;


namespace Talretec.Controls.Native {
  public class ContextMenuImplAutomationPeer : FrameworkElementAutomationPeer {
    public ContextMenuImplAutomationPeer( ContextMenuImpl owner )
      : base( owner ) {
    }

    /// <summary>
    /// Reports a fixed class name and a fixed name, whatever the owner's header or items hold.
    /// </summary>
    protected override string GetClassNameCore() {
      return "ContextMenuImpl";
    }

    protected override string GetNameCore() {
      return "ContextMenu";
    }

    /// <summary>
    /// Exposes each item to UI Automation. A menu item whose header is an element is represented by
    /// that element's peer, not by the item itself. Returns null rather than an empty list when there
    /// are no items or none yields a peer.
    /// </summary>
    protected override List<AutomationPeer> GetChildrenCore() {
      var owner = this.Owner as ContextMenuImpl;
      if (owner == null || owner.Items == null || owner.Items.Count < 1)
        return null;

      List<AutomationPeer> items = new List<AutomationPeer>();
      foreach (var item in owner.Items) {
        AutomationPeer peer = null;
        if (item is MenuItemBaseImpl) {
          var menuItem = item as MenuItemBaseImpl;
          if (menuItem.Header is UIElement) {
            peer = UIElementAutomationPeer.CreatePeerForElement( menuItem.Header as UIElement );
          } else {
            peer = UIElementAutomationPeer.CreatePeerForElement( menuItem );
          }
        } else if (item is UIElement) {
          // Elements placed directly in Items get their own peer; data items that are neither menu
          // items nor UIElements add nothing.
          peer = UIElementAutomationPeer.CreatePeerForElement( item as UIElement );
        }

        if (peer != null) {
          items.Add( peer );
        }
      }

      if (items.Count <= 0)
        return null;
      return items;
    }
  }

  public sealed class ContextMenuImpl : ContextMenu, IDisposable {
    /// <summary>
    /// Read only by the constructor to find the frame window, and cleared by Dispose.
    /// </summary>
    private Engine Engine { get; set; }

    public PopupBorder PopupBorder { get; set; }

    private FrameWindowImpl frameWindowRef;
    private ResizeType resizeType;
    /// <summary>
    /// Reads through to PopupBorder once the template has supplied one. Until then the backing
    /// field holds the value, and OnApplyTemplate copies it into the border, so a value set before
    /// templating is kept.
    /// </summary>
    public ResizeType ResizeType {
      get {
        if (this.PopupBorder != null) {
          return PopupBorder.ResizeType;
        }
        return resizeType;
      }
      set {
        resizeType = value;
        if (this.PopupBorder != null) {
          PopupBorder.ResizeType = value;
        }
      }
    }

    public event RoutedEventHandler Openning;
    public event RoutedEventHandler Closing;

    public Controls.Views.View LogicalParent { get; set; }

    /// <summary>
    /// Opt-in switch for the focus redirect in OnPreviewGotKeyboardFocus; false leaves focus
    /// handling to the base class.
    /// </summary>
    public bool IsGotKeyboardFocus { get; set; } = false;

    private bool disposed = false;

    static ContextMenuImpl() {
      DefaultStyleKeyProperty.OverrideMetadata( typeof( ContextMenuImpl ), new FrameworkPropertyMetadata( typeof( ContextMenuImpl ) ) );
      FrameworkPropertyMetadata fpm = IsOpenProperty.GetMetadata( typeof( ContextMenu ) ) as FrameworkPropertyMetadata;
      // Keeps ContextMenu's default value, but makes IsOpen bind two-way by default so a bound
      // source sees the menu close. ContextMenu's change callback is merged in, so it runs once.
      IsOpenProperty.OverrideMetadata( typeof( ContextMenuImpl ), new FrameworkPropertyMetadata( fpm.DefaultValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault ) );
    }

    /// <summary>
    /// With a null engine, or no current frame, frameWindowRef stays null and the focus redirect
    /// never runs.
    /// </summary>
    public ContextMenuImpl( Engine engine ) {
      this.Engine = engine;
      if (this.Engine != null && this.Engine.FrameSite != null && this.Engine.FrameSite.CurrentFrame != null) {
        frameWindowRef = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
      }
    }

    public void Dispose() {
      Dispose( true );
    }

    /// <summary>
    /// The disposed flag makes every call after the first return at once; Items.Clear empties the
    /// menu so it no longer holds its item objects.
    /// </summary>
    private void Dispose( bool disposing ) {
      if (disposed) {
        return;
      }

      if (disposing) {
        //remove event
        UnregisterEvent();

        //dispose managed objects
        frameWindowRef = null;
        this.Engine = null;
        this.PopupBorder = null;
        if (this.Items != null) {
          this.Items.Clear();
        }
        automationPeer = null;
        LogicalParent = null;
      }
      disposed = true;
    }

    private void UnregisterEvent() {
      Openning.Dispose();
      Closing.Dispose();
    }

    private AutomationPeer automationPeer = null;
    /// <summary>
    /// Caches the peer so automation clients get the same instance on every request until Dispose
    /// clears it.
    /// </summary>
    protected override AutomationPeer OnCreateAutomationPeer() {
      if (automationPeer == null) {
        automationPeer = new ContextMenuImplAutomationPeer( this );
      }
      return automationPeer;
    }
    
    public override void OnApplyTemplate() {
      base.OnApplyTemplate();
      this.PopupBorder = this.GetTemplateChild( "PART_PopupBorder" ) as PopupBorder;
      // Copies the value buffered by ResizeType's setter into the border that has just been found.
      this.PopupBorder.ResizeType = resizeType;
    }

    /// <summary>
    /// The events fire before base processing, so handlers see the new IsOpen value before
    /// ContextMenu reacts; both pass null event args. IsDefaultMeasured is set after base
    /// processing, and only on opening.
    /// </summary>
    protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e ) {
      if (e.Property == ContextMenu.IsOpenProperty) {
        if ((bool)e.NewValue == true) {
          if (Openning != null) {
            Openning( this, null );
          }
        } else if ((bool)e.NewValue == false) {
          if (Closing != null) {
            Closing( this, null );
          }
        }
      }

      base.OnPropertyChanged( e );

      if (e.Property == ContextMenu.IsOpenProperty) {
        if ((bool)e.NewValue == true) {
          if (PopupBorder != null) {
            PopupBorder.IsDefaultMeasured = true;
          }
        }
      }
    }

    protected override void OnPreviewGotKeyboardFocus( System.Windows.Input.KeyboardFocusChangedEventArgs e ) {
      base.OnPreviewGotKeyboardFocus( e );
      // Redirects only when the flag is on, the frame window is known, focus is not already inside
      // the menu, and the frame window does not hold focus itself.
      if (IsGotKeyboardFocus && frameWindowRef != null && !this.IsKeyboardFocusWithin && !frameWindowRef.IsKeyboardFocused) {
        frameWindowRef.Focus();
      }
    }

    protected override void OnPreviewKeyDown( System.Windows.Input.KeyEventArgs e ) {
      base.OnPreviewKeyDown( e );
      // Mnemonics are handled here only while no application window is active; if any one is, the
      // key is left to normal routing.
      foreach (Window window in System.Windows.Application.Current.Windows) {
        if (window.IsActive)
          return;
      }
      // Keys typed into an edit control are left alone, so letters reach the text box instead of
      // triggering menu items.
      if (e.Source is EditImpl) {
        return;
      }

      // A null result means the key is not a mnemonic character, and the event stays unhandled.
      var key = MnemonicManager.ToMnemonicChar( e.GetRealKey() );
      if (key == null)
        return;

      MenuItemBaseImpl focusItem = null;
      // A focused button whose submenu is open takes the key in its own scope, so its child items
      // match the mnemonic.
      if (System.Windows.Input.Keyboard.FocusedElement is ButtonImpl) {
        focusItem = System.Windows.Input.Keyboard.FocusedElement as ButtonImpl;
        if ((focusItem as ButtonImpl).IsSubmenuOpen) {
          System.Windows.Input.AccessKeyManager.ProcessKey( focusItem, key, false );
          e.Handled = true;
          return;
        }
      } else {
        // Walks up from the focused element to its menu item; if there is none, the whole menu is
        // the access-key scope.
        focusItem = (System.Windows.Input.Keyboard.FocusedElement as FrameworkElement).FindParent<WidgetMenuItemImpl>();
        if (focusItem == null) {
          System.Windows.Input.AccessKeyManager.ProcessKey( this, key, false );
          e.Handled = true;
          return;
        }
      }

      if (focusItem != null) {
        // For example, focus on an item inside a button's submenu sends the key to that button's
        // scope; a top-level item sends it to the menu itself.
        var parentItem = focusItem.FindLogicalParent<ButtonImpl>();
        if (parentItem != null) {
          System.Windows.Input.AccessKeyManager.ProcessKey( parentItem, key, false );
        } else {
          System.Windows.Input.AccessKeyManager.ProcessKey( this, key, false );
        }
        e.Handled = true;
      }
    }

    protected override void OnKeyDown( System.Windows.Input.KeyEventArgs e ) {
      if (e.Source is EditImpl) {
        return;
      }

      // Home and End move focus first, and the key still goes to the base handler afterwards.
      if (e.Key == System.Windows.Input.Key.Home) {
        FocusFirstSubmenu();
      } else if (e.Key == System.Windows.Input.Key.End) {
        FocusLastSubmenu();
      }

      base.OnKeyDown( e );
    }

    /// <summary>
    /// Skips entries that are not MenuItem, or are unfocusable, disabled, hidden or collapsed. If
    /// none qualifies, focus does not change.
    /// </summary>
    private void FocusFirstSubmenu() {
      foreach (var item in Items) {
        MenuItem submenu = item as MenuItem;
        if (submenu != null && submenu.Focusable && submenu.IsEnabled && submenu.Visibility == Visibility.Visible) {
          submenu.Focus();
          break;

        }
      }
    }

    private void FocusLastSubmenu() {
      // Same test as FocusFirstSubmenu, scanning from the last item backwards.
      for (int i = this.Items.Count - 1; i >= 0; i--) {
        MenuItem submenu = this.Items[i] as MenuItem;
        if (submenu != null && submenu.Focusable && submenu.IsEnabled && submenu.Visibility == Visibility.Visible) {
          submenu.Focus();
          break;
        }
      }
    }
  }
}
