/*
 * Renders a frame window's custom title bar and turns clicks on its templated buttons into window
 * actions. The constructor subscribes to the FrameWindowImpl's Activated, Deactivated and
 * StateChanged events. OnApplyTemplate then looks up the named parts, attaches click handlers,
 * fills captions from the engine's string table and inserts a caption-icon button that opens the
 * native system menu. MeasureOverride limits the frame-panel column to the panel's natural width.
 * Dispose detaches the handlers and disposes the buttons held in the same fields OnApplyTemplate
 * filled, so it only reaches parts that were found in the template.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native {
  [TemplatePart( Name = "PART_Fold", Type = typeof( TitleButtonImpl ) )]
  [TemplatePart( Name = "PART_Min", Type = typeof( TitleButtonImpl ) )]
  [TemplatePart( Name = "PART_Restore", Type = typeof( TitleButtonImpl ) )]
  [TemplatePart( Name = "PART_Close", Type = typeof( TitleButtonImpl ) )]
  [TemplatePart( Name = "PART_More", Type = typeof( TitleButtonImpl ) )]
  [TemplatePart( Name = "PART_CloseFullScreen", Type = typeof( TitleButtonImpl ) )]
  [TemplatePart( Name = "PART_Close", Type = typeof( TitleButtonImpl ) )]
  public class TitleBarImpl : ContentControl, IDisposable {
    /// <summary>
    /// Filled by OnApplyTemplate from the named template parts. Each field is null before the
    /// template is applied or when the template lacks that part.
    /// </summary>
    private TitleButtonImpl partFold = null;
    private TitleButtonImpl partMore = null;
    private TitleButtonImpl partCloseFullScreen = null;
    private TitleButtonImpl partMin = null;
    private TitleButtonImpl partRestore = null;
    private TitleButtonImpl partClose = null;

    private StackPanel titleBarLeftPanel = null;
    private Border titleBarTopBorder = null;

    /// <summary>
    /// Source of the captions, images and current frame used while applying the template and in the
    /// click handlers; cleared on Dispose.
    /// </summary>
    private Engine Engine { get; set; }

    /// <summary>
    /// These accessors return null until OnApplyTemplate has run.
    /// </summary>
    public TitleButtonImpl PartFold {
      get { return partFold; }
    }
    public TitleButtonImpl PartMore {
      get { return partMore; }
    }
    public TitleButtonImpl PartCloseFullScreen {
      get { return partCloseFullScreen; }
    }
    public TitleButtonImpl PartMin {
      get { return partMin; }
    }
    public TitleButtonImpl PartRestore {
      get { return partRestore; }
    }
    public TitleButtonImpl PartClose {
      get { return partClose; }
    }

    public static readonly DependencyProperty FrameWindowImplProperty = DependencyProperty.Register(
       "FrameWindowImpl", typeof( FrameWindowImpl ), typeof( TitleBarImpl ), new PropertyMetadata( null ) );

    /// <summary>
    /// Set once by the constructor, which also subscribes to this window's events. UnregisterEvent
    /// detaches from whatever the property holds at Dispose time, so the constructor's handlers are
    /// removed only if it still holds the same window.
    /// </summary>
    public FrameWindowImpl FrameWindowImpl {
      get { return (FrameWindowImpl)GetValue( FrameWindowImplProperty ); }
      set { SetValue( FrameWindowImplProperty, value ); }
    }

    public static readonly DependencyProperty IsFullScreenProperty = DependencyProperty.Register(
      "IsFullScreen", typeof( bool ), typeof( TitleBarImpl ), new PropertyMetadata( false ) );

    public bool IsFullScreen {
      get { return (bool)GetValue( IsFullScreenProperty ); }
      set { SetValue( IsFullScreenProperty, value ); }
    }

    public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
      "Caption", typeof( string ), typeof( TitleBarImpl ), new PropertyMetadata( string.Empty ) );

    public string Caption {
      get { return (string)GetValue( CaptionProperty ); }
      // Only this CLR setter runs the value through ConvertToTitlePath. Bindings and direct
      // SetValue calls on CaptionProperty store the value unchanged.
      set { SetValue( CaptionProperty, Talretec.Util.VfsUtils.ConvertToTitlePath( value ) ); }
    }

    public static readonly DependencyProperty TitleAlignmentProperty = DependencyProperty.Register(
      "TitleAlignment", typeof( HorizontalAlignment ), typeof( TitleBarImpl ), new PropertyMetadata( HorizontalAlignment.Center ) );

    public HorizontalAlignment TitleAlignment {
      get { return (HorizontalAlignment)GetValue( TitleAlignmentProperty ); }
      set { SetValue( TitleAlignmentProperty, value ); }
    }

    public static readonly DependencyProperty QuickMenuPanelProperty = DependencyProperty.Register(
      "QuickMenuPanel", typeof( FrameworkElement ), typeof( TitleBarImpl ), new PropertyMetadata( null ) );

    public FrameworkElement QuickMenuPanel {
      get { return (FrameworkElement)GetValue( QuickMenuPanelProperty ); }
      set { SetValue( QuickMenuPanelProperty, value ); }
    }

    public static readonly DependencyProperty FrameMenuPanelProperty = DependencyProperty.Register(
      "FrameMenuPanel", typeof( FrameworkElement ), typeof( TitleBarImpl ), new PropertyMetadata( null ) );

    public FrameworkElement FrameMenuPanel {
      get { return (FrameworkElement)GetValue( FrameMenuPanelProperty ); }
      set { SetValue( FrameMenuPanelProperty, value ); }
    }

    public static readonly DependencyProperty FrameTitlePanelProperty = DependencyProperty.Register(
      "FrameTitlePanel", typeof( FrameworkElement ), typeof( TitleBarImpl ), new PropertyMetadata( null ) );

    public FrameworkElement FrameTitlePanel {
      get { return (FrameworkElement)GetValue( FrameTitlePanelProperty ); }
      set { SetValue( FrameTitlePanelProperty, value ); }
    }

    public static readonly DependencyProperty IsTitleCollapsedProperty = DependencyProperty.Register(
      "IsTitleCollapsed", typeof( bool ), typeof( TitleBarImpl ), new PropertyMetadata( false ) );

    /// <summary>
    /// Read when the template is applied, to zero two columns, and on each measure, to skip the
    /// column cap. There is no change callback, so changing it later does not restore or shrink the
    /// columns.
    /// </summary>
    public bool IsTitleCollapsed {
      get { return (bool)GetValue( IsTitleCollapsedProperty ); }
      set { SetValue( IsTitleCollapsedProperty, value ); }
    }

    public static readonly DependencyProperty IsShowOnlyTitleProperty = DependencyProperty.Register(
      "IsShowOnlyTitle", typeof( bool ), typeof( TitleBarImpl ), new PropertyMetadata( false ) );

    public bool IsShowOnlyTitle {
      get { return (bool)GetValue( IsShowOnlyTitleProperty ); }
      set { SetValue( IsShowOnlyTitleProperty, value ); }
    }

    /// <summary>
    /// Created in OnApplyTemplate and added to the template's left panel; it is the title icon that
    /// opens the system menu.
    /// </summary>
    private Widgets.Button captionIconButton = null;

    static TitleBarImpl() {
      DefaultStyleKeyProperty.OverrideMetadata( typeof( TitleBarImpl ), new FrameworkPropertyMetadata( typeof( TitleBarImpl ) ) );
    }

    /// <summary>
    /// Accepts any element, but only a FrameWindowImpl is stored; for anything else the property
    /// stays null and no window events are subscribed.
    /// </summary>
    public TitleBarImpl( Engine engine, FrameworkElement windowImpl ) {
      this.Engine = engine;

      this.FrameWindowImpl = windowImpl as FrameWindowImpl;
      if (this.FrameWindowImpl != null) {
        this.FrameWindowImpl.Activated += new EventHandler( windowImpl_Activated );
        this.FrameWindowImpl.Deactivated += new EventHandler( windowImpl_Deactivated );
        this.FrameWindowImpl.StateChanged += new EventHandler( windowImpl_StateChanged );
      }
    }

    private bool disposed = false;

    public void Dispose() {
      Dispose( true );
    }

    /// <summary>
    /// The disposed flag turns repeat calls into no-ops. Handlers are removed before each button is
    /// disposed and nulled, and the dependency properties are cleared so the bar stops referencing
    /// panels and the caption.
    /// </summary>
    protected virtual void Dispose( bool disposing ) {
      if (disposed) {
        return;
      }

      if (disposing) {
        UnregisterEvent();

        if (partFold != null) {
          partFold.Dispose();
          partFold = null;
        }

        if (partMore != null) {
          partMore.Dispose();
          partMore = null;
        }

        if (partCloseFullScreen != null) {
          partCloseFullScreen.Dispose();
          partCloseFullScreen = null;
        }

        if (partMin != null) {
          partMin.Dispose();
          partMin = null;
        }

        if (partRestore != null) {
          partRestore.Dispose();
          partRestore = null;
        }

        if (partClose != null) {
          partClose.Dispose();
          partClose = null;
        }

        if (captionIconButton != null) {
          captionIconButton.Dispose();
          captionIconButton = null;
        }

        titleBarLeftPanel = null;
        titleBarTopBorder = null;
        this.Engine = null;
        this.Caption = null;
        this.QuickMenuPanel = null;
        this.FrameMenuPanel = null;
        this.FrameTitlePanel = null;
        automationPeer = null;
        this.framePanel = null;
        this.panelColumn = null;
      }
      disposed = true;
    }

    private void UnregisterEvent() {
      if (this.FrameWindowImpl != null) {
        // Removing a newly created delegate works because delegate equality compares target and
        // method, so it matches the one added earlier.
        this.FrameWindowImpl.Activated -= new EventHandler( windowImpl_Activated );
        this.FrameWindowImpl.Deactivated -= new EventHandler( windowImpl_Deactivated );
        this.FrameWindowImpl.StateChanged -= new EventHandler( windowImpl_StateChanged );
      }

      if (partFold != null) {
        partFold.Click -= new RoutedEventHandler( partFold_Click );
      }

      if (partMore != null) {
        // Mirrors the subscription in OnApplyTemplate, where the More button also uses
        // partFold_Click.
        partMore.Click -= new RoutedEventHandler( partFold_Click );
      }

      if (partCloseFullScreen != null) {
        partCloseFullScreen.Click -= new RoutedEventHandler( partCloseFullScreen_Click );
      }

      if (partMin != null) {
        partMin.Click -= new RoutedEventHandler( partMin_Click );
      }

      if (partRestore != null) {
        partRestore.Click -= new RoutedEventHandler( partRestore_Click );
      }

      if (partClose != null) {
        partClose.Click -= new RoutedEventHandler( partClose_Click );
      }

      if (captionIconButton != null) {
        captionIconButton.Commanding -= new EventHandler( captionIcon_Commanding );
        captionIconButton.DoubleClick -= new EventHandler( captionIcon_DoubleClick );
      }

      if (titleBarTopBorder != null) {
        titleBarTopBorder.MouseEnter -= new System.Windows.Input.MouseEventHandler( titleBarTopBorder_MouseEnter );
      }
    }

    private AutomationPeer automationPeer = null;
    /// <summary>
    /// Returns the same peer on every call until Dispose clears the cache.
    /// </summary>
    protected override AutomationPeer OnCreateAutomationPeer() {
      if (automationPeer == null) {
        automationPeer = new TitleBarImplAutomationPeer( this );
      }
      return automationPeer;
    }
    
    public override void OnApplyTemplate() {
      base.OnApplyTemplate();

      titleBarLeftPanel = this.GetTemplateChild( "PART_TitleBarLeftPanel" ) as StackPanel;
      if (titleBarLeftPanel != null) {
        // The icon is a widget button; its native element is what goes into the panel, after any
        // children the template already placed there.
        captionIconButton = Widgets.Button.Create( this.Engine );
        captionIconButton.Image = this.Engine.ImageManager.GetImage( "title_icon.png" );
        captionIconButton.ContainerType = ContainerType.TitleIcon;
        captionIconButton.Commanding += new EventHandler( captionIcon_Commanding );
        captionIconButton.DoubleClick += new EventHandler( captionIcon_DoubleClick );
        titleBarLeftPanel.Children.Add( (UIElement)captionIconButton.GetNativeImpl() );
      }

      titleBarTopBorder = this.GetTemplateChild( "TopBorder" ) as Border;
      if (titleBarTopBorder != null) {
        titleBarTopBorder.MouseEnter += new System.Windows.Input.MouseEventHandler( titleBarTopBorder_MouseEnter );
      }

      partFold = this.GetTemplateChild( "PART_Fold" ) as TitleButtonImpl;
      if (partFold != null) {
        partFold.Click += new RoutedEventHandler( partFold_Click );
        partFold.Caption = this.Engine.StringManager.GetString( "IDS_HideToolbar" );
      }

      partMore = this.GetTemplateChild( "PART_More" ) as TitleButtonImpl;
      if (partMore != null) {
        // More and Fold share one handler, so both toggle the frame popup; only their captions
        // differ.
        partMore.Click += new RoutedEventHandler( partFold_Click );
        partMore.Caption = this.Engine.StringManager.GetString( "IDS_ShowToolbar" );
      }

      partCloseFullScreen = this.GetTemplateChild( "PART_CloseFullScreen" ) as TitleButtonImpl;
      if (partCloseFullScreen != null) {
        partCloseFullScreen.Click += new RoutedEventHandler( partCloseFullScreen_Click );
        partCloseFullScreen.Caption = this.Engine.StringManager.GetString( "IDS_CloseFullScreen" );
        partCloseFullScreen.Image = this.Engine.ImageManager.GetImage( "titlebutton_fullscreen_close.png" ).Source;
      }

      partMin = this.GetTemplateChild( "PART_Min" ) as TitleButtonImpl;
      if (partMin != null) {
        partMin.Click += new RoutedEventHandler( partMin_Click );
        partMin.Caption = this.Engine.StringManager.GetString( "IDS_TitleMin" );
      }

      partRestore = this.GetTemplateChild( "PART_Restore" ) as TitleButtonImpl;
      if (partRestore != null) {
        partRestore.Click += new RoutedEventHandler( partRestore_Click );
        // Sets the first caption from the current window state; later changes arrive through
        // StateChanged.
        UpdateRestoreButton();
      }

      partClose = this.GetTemplateChild( "PART_Close" ) as TitleButtonImpl;
      partClose.Click += new RoutedEventHandler( partClose_Click );
      partClose.Caption = this.Engine.StringManager.GetString( "IDS_TitleClose" );

      framePanel = this.GetTemplateChild( "FramePanel" ) as ContentControl;
      panelColumn = this.GetTemplateChild( "PanelColumn" ) as ColumnDefinition;

      if (IsTitleCollapsed) {
        // A collapsed title removes two template columns by giving them zero width.
        var column1 = this.GetTemplateChild( "Part_Column1" ) as ColumnDefinition;
        var column2 = this.GetTemplateChild( "Part_Column2" ) as ColumnDefinition;
        column1.Width = new GridLength( 0.0 );
        column2.Width = new GridLength( 0.0 );
      }
    }

    private ContentControl framePanel;
    private ColumnDefinition panelColumn;
    /// <summary>
    /// Measuring the panel with infinite space gives its natural width, which then becomes the
    /// column's limit before the grid measures. For example, a panel wanting 240 wide caps the
    /// column at 241.
    /// </summary>
    protected override Size MeasureOverride( Size constraint ) {
      if (!IsTitleCollapsed && framePanel != null && panelColumn != null) {
        framePanel.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );
        panelColumn.MaxWidth = framePanel.DesiredSize.Width + 1.0;
      }
      return base.MeasureOverride( constraint );
    }

    private void windowImpl_Deactivated( object sender, EventArgs e ) {
      if (titleBarLeftPanel == null)
        return;
    }

    private void windowImpl_Activated( object sender, EventArgs e ) {
      if (titleBarLeftPanel == null)
        return;

      // Re-enables the left panel on activation, except in full screen, where it is left as it is.
      if (!this.IsFullScreen) {
        titleBarLeftPanel.IsEnabled = true;
      }
    }

    private void windowImpl_StateChanged( object sender, EventArgs e ) {
      UpdateRestoreButton();
    }

    private void captionIcon_Commanding( object sender, EventArgs e ) {
      // A click that is part of a double-click does not open the menu, so the double-click can
      // close the window without the system menu appearing first.
      if ((sender as Widgets.Button).IsDoubleClick)
        return;

      var mousePoint = this.PointToScreen( Mouse.GetPosition( this ) );
      IntPtr sysMenu = NativeMethods.GetSystemMenu( FrameWindowImpl.GetHandle(), false );
      // The 0x0100 flag (TPM_RETURNCMD) makes TrackPopupMenu return the chosen command id instead
      // of posting it. The menu opens 5 pixels right of and below the cursor.
      int menuResult = NativeMethods.TrackPopupMenu( sysMenu, (uint)0x0100, (int)mousePoint.X + 5, (int)mousePoint.Y + 5, 0, FrameWindowImpl.GetHandle(), IntPtr.Zero );
      // Zero means the menu was dismissed; any chosen id is sent to the window as a WM_SYSCOMMAND,
      // as if the native system menu had been used.
      if (menuResult > 0) {
        NativeMethods.SendMessage( FrameWindowImpl.GetHandle(), NativeMethods.WM_SYSCOMMAND, (IntPtr)menuResult, IntPtr.Zero );
      }
    }

    private void captionIcon_DoubleClick( object sender, EventArgs e ) {
      FrameWindowImpl.Close();
    }

    private void partFold_Click( object sender, RoutedEventArgs e ) {
      FrameWindowImpl.ToggleFramePopup();
    }

    private void partCloseFullScreen_Click( object sender, RoutedEventArgs e ) {
      // Full screen is turned off on the engine's current frame, not on the window this bar
      // belongs to.
      this.Engine.FrameSite.CurrentFrame.IsFullScreen = false;
    }

    private void partMin_Click( object sender, RoutedEventArgs e ) {
      FrameWindowImpl.Minimize();
    }

    private void partRestore_Click( object sender, RoutedEventArgs e ) {
      FrameWindowImpl.ToggleWindowState();
    }

    private void partClose_Click( object sender, RoutedEventArgs e ) {
      FrameWindowImpl.Close();
    }

    private void titleBarTopBorder_MouseEnter( object sender, System.Windows.Input.MouseEventArgs e ) {
      // In full screen, moving the mouse onto the top border opens the frame popup.
      if (IsFullScreen == true) {
        FrameWindowImpl.OpenFramePopup();
      }
    }

    private void UpdateRestoreButton() {
      if (partRestore == null)
        return;

      // Maximized shows the restore caption and Normal shows the maximize caption; any other
      // state, such as Minimized, keeps the previous caption.
      if (this.FrameWindowImpl.WindowState == System.Windows.WindowState.Maximized) {
        partRestore.Caption = this.Engine.StringManager.GetString( "IDS_TitleRestore" );
      } else if (this.FrameWindowImpl.WindowState == System.Windows.WindowState.Normal) {
        partRestore.Caption = this.Engine.StringManager.GetString( "IDS_TitleMax" );
      }
    }
  }
}
