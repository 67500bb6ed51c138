/*
 * Configures the frame engine: the constructor installs custom command, context-menu, recent-file
 * and space-config managers, and Init registers widget loaders and named view event handlers. Most
 * static handlers choose a context menu name from the current frame's slide type, selected object
 * or clicked list, then open it through HslApp.ContextMenuManager. Skin, culture and UX XML
 * changes are passed on to every open frame. Three external add-ins are matched by manifest id.
 * Layout designer and image analyzer messages share one JSON command dispatcher. Speech-to-text
 * messages are short strings that are either run as actions on the current frame or forwarded
 * through HslAppProxy.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI.Addin;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Util;
using TalretecParameterSetModule;
using Hsl.Controls;
using Hsl.Define;
using HslAppModule;
using Hsl.Updater;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using HslCommentTreeView = Lannelia.Controls.Widget.LanneliaCommentTreeView;
using HslPreviewAlbum = Lannelia.Controls.Widget.LanneliaPreviewAlbum;
using HslPreviewAudioWave = Lannelia.Controls.Widget.LanneliaPreviewAudioWave;
using HslPreviewFontPage = Lannelia.Controls.Widget.LanneliaPreviewFontPage;
using HslPreviewHeaderFooter = Lannelia.Controls.Widget.LanneliaPreviewHeaderFooter;
using HslPreviewHyperlinkSlide = Lannelia.Controls.Widget.LanneliaPreviewHyperlinkSlide;
using HslPreviewStampImage = Lannelia.Controls.Widget.LanneliaPreviewStampImage;

namespace Hsl
{
  public partial class HslFrameEngine : FrameEngine
  {
    /// <summary>
    /// Add-in manifest ids are compared with ==, an ordinal case-sensitive match, so each id's
    /// casing must match the manifest exactly; the image analyzer id is upper case while the other
    /// two are lower case.
    /// </summary>
    public string ExternalAddin_LayoutDesignerID => "7626a195-88c6-41cc-800d-7d847f1ba8f9";

    public string ExternalAddin_ImageAnalyzerID => "5136D8F6-A057-4FE1-8AE9-D37855FD8E9A";

    public string ExternalAddin_SpeechToText => "a96300ec-084a-40fe-ba4f-09d157454966";

    /// <summary>
    /// One HslCommandManager instance serves as both the app command manager and the DRM manager.
    /// The control engine must exist before the context menu manager is built, because that manager
    /// takes the engine as an argument.
    /// </summary>
    public HslFrameEngine()
      : base(false)
    {
      this.CommandManager.CommandFactory = new HslCommandFactory();
      HslCommandManager hslCommandManager = new HslCommandManager();
      this.CommandManager.AppCommandManager = hslCommandManager;
      this.CommandManager.AppDRMManager = (IAppDRMManager) hslCommandManager;
      this.ControlEngine = new OfficeDlgControlEngine(new HslOfficeFramework(), false, false, false, false, false);
      this.ControlEngine.ContextMenuManager = new HslContextMenuManager(this.ControlEngine);
      this.ControlEngine.RecentManager = (RecentManager) new HslRecentManager();
      (this.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).TalretecSpaceConfigManager = (Talretec.Office.Controls.Manager.TalretecSpaceConfigManager) new HslSpaceConfigManager();
    }

    public override FrameEngine Create() => new HslFrameEngine();

    /// <summary>
    /// The extra registrations run after base.Init. Its result is ignored, and this override always
    /// returns true.
    /// </summary>
    public override bool Init(
      string productName,
      string versionName,
      string appName,
      string uxXmlName = null,
      string skinName = null,
      string cultureName = null,
      string helpMainUrl = null)
    {
      base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl);
      // Each loader is registered under the widget node name used in the UX XML. Every loader gets
      // this engine, so widgets it builds can reach the engine's managers.
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewThemeFontWidget", new Hsl.Loader.HslPreviewThemeFontWidgetLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewThemeColorSchemeWidget", new Hsl.Loader.HslPreviewThemeColorSchemeWidgetLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewStampImage", new Hsl.Loader.HslPreviewStampImageLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewHyperlinkSlide", new Hsl.Loader.HslPreviewHyperlinkSlideLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewAudioWave", new Hsl.Loader.HslPreviewAudioWaveLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewAlbum", new Hsl.Loader.HslPreviewAlbumLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewHeaderFooter", new Hsl.Loader.HslPreviewHeaderFooterLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewFontPage", new Hsl.Loader.HslPreviewFontPageLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslPreviewThemeShow", new Hsl.Loader.HslPreviewThemeShowLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslAnimationTimelineList", new Hsl.Loader.HslAnimationTimelineListLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslAnimationTimelineRuler", new Hsl.Loader.HslAnimationTimelineRulerLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslTimeLineContextButton", new Hsl.Loader.HslTimeLineContextButtonLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslTimeLineLeftScrollButton", new Hsl.Loader.HslTimeLineLeftScrollButtonLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslTimeLineRightScrollButton", new Hsl.Loader.HslTimeLineRightScrollButtonLoader(this));
      this.UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HslCommentTreeView", new Hsl.Loader.HslCommentTreeViewLoader(this));
      this.UxXmlLoader.RegisterWorkspaceItemFactory(new HslWorkspaceItemFactory());
      this.ControlEngine.ContextMenuManager.RegisterFactory(new ContextMenuFactory(this.ControlEngine));
      LoaderRegister.Register(this);
      // Handlers are keyed by control id and event name, and several ids share one handler. The
      // four layout galleries share the layout menu handler, and the four table style groups
      // (General, Bright, Normal, Dark) share the table style handler.
      this.FrameManager.RegisterEventHandler("IDC_Clipboard", "Initialized", new ViewEventHandler(HslFrameEngine.clipboard_Initialized));
      this.FrameManager.RegisterEventHandler("IDC_Clipboard", "Uninitialized", new ViewEventHandler(HslFrameEngine.clipboard_Uninitialized));
      this.FrameManager.RegisterEventHandler("IDC_WORKSPACE_Dic", "VisibilityChanged", new ViewEventHandler(HslFrameEngine.item_VisibilityChanged));
      this.FrameManager.RegisterEventHandler("IDC_LayoutBody", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeLayout_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_LayoutContents", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeLayout_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_LayoutBodyContents", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeLayout_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_LayoutEtc", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeLayout_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_ThemebackgroundList", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeBackGround_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_ThemeToolBoxGallery", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeTheme_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_TableStyleToolBoxGallery", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeTableStyleToolBox_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_General", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeTableStyle_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_Bright", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeTableStyle_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_Normal", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeTableStyle_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_Dark", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeTableStyle_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_InsertShapeToolBoxGallery", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.InsertShapeToolBoxGallery_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_ShapeStyleToolBoxGallery", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.ChangeShapeStyle_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_User", "ExecuteContextMenu", new ViewEventHandler(HslFrameEngine.FillOverlay_ExecuteContextMenu));
      this.FrameManager.RegisterEventHandler("IDC_FontNameCombo", "DropDownOpened", new ViewEventHandler(HslFrameEngine.FontNameCombo_DropDownOpened));
      this.FrameManager.RegisterEventHandler("IDC_AnimationOptionButton", "SubmenuOpend", new ViewEventHandler(HslFrameEngine.AnimationOptionButton_SubmenuOpend));
      this.FrameManager.SkinChanged += new EventHandler(this.FrameManager_SkinChanged);
      this.FrameManager.CultureChanged += new EventHandler(this.FrameManager_CultureChanged);
      this.FrameManager.UxXmlChanged += new EventHandler(this.FrameManager_UxXmlChanged);
      // When the framework has the DisableOnlineService option, the translate and web video
      // commands are switched off as custom commands. OfficeTalkWorkspace is switched off in every
      // case.
      if (this.ControlEngine.Framework.IsOption("DisableOnlineService"))
      {
        this.CommandManager.SetIsCustom("TranslateButton", false);
        this.CommandManager.SetIsCustom("WebVideo", false);
      }
      this.CommandManager.SetIsCustom("OfficeTalkWorkspace", false);
      return true;
    }

    /// <summary>
    /// Routes add-in messages by manifest id, always to the current frame rather than
    /// targetFrameId. The layout designer and the image analyzer both go to the same JSON
    /// dispatcher. Any other add-in gets an empty reply.
    /// </summary>
    public override string OnReceiveAddinData(AddinAdapter adapter, string data, string targetFrameId = null)
    {
      HslFrame current = HslApp.Instance.Current;
      if (adapter.Manifest.Id == this.ExternalAddin_LayoutDesignerID)
        return this.OnReceiveLayoutDesignerAddinData(current, adapter, data);
      if (adapter.Manifest.Id == this.ExternalAddin_ImageAnalyzerID)
        return this.OnReceiveLayoutDesignerAddinData(current, adapter, data);
      return adapter.Manifest.Id == this.ExternalAddin_SpeechToText ? this.OnReceiveSpeechToTextAddinData(current, adapter, data) : "";
    }

    /// <summary>
    /// Opening the animation option submenu stops a running preview show. It does nothing when
    /// there is no current frame or it has no ShowManager.
    /// </summary>
    private static void AnimationOptionButton_SubmenuOpend(object sender, EventArgs eventArgs)
    {
      HslFrame current = HslApp.Instance.Current;
      if (current == null || current.ShowManager == null)
        return;
      current.ShowManager.StopPreviewShow();
    }

    /// <summary>
    /// Reloads the font list from the current frame each time the drop-down opens. The order
    /// matters: the list info is set, then the manager is initialised, then the combo rebuilds its
    /// categories.
    /// </summary>
    private static void FontNameCombo_DropDownOpened(object sender, EventArgs eventArgs)
    {
      FontNameCombo fontNameCombo = sender as FontNameCombo;
      HslFrame current = HslApp.Instance.Current;
      if (current == null)
        return;
      (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager.SetFontListInfo(current.FrameProxy.GetFontListInfo());
      (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager.Init();
      fontNameCombo.CreateCategories();
    }

    /// <summary>
    /// Runs when the dictionary workspace changes visibility. It reacts only when the workspace
    /// becomes Visible.
    /// </summary>
    private static void item_VisibilityChanged(object sender, EventArgs eventArgs)
    {
      WorkspaceItem workspaceItem = sender as WorkspaceItem;
      if (workspaceItem.VisibilityStatus != AttrType.Visibility.Visible)
        return;
      HslMarker marker = HslApp.Instance.Current.FrameProxy.GetMarker();
      if (marker == null)
        return;
      // Text is taken only while the marker is in text editing. Otherwise searchWord stays empty
      // and nothing happens.
      string searchWord = marker.IsTextEditing() ? marker.GetTextString(true, false) : "";
      if (!(searchWord != ""))
        return;
      HslFrame current = HslApp.Instance.Current;
      if (current == null)
        return;
      // If the workspace has no editable search combo, the method stops without searching.
      if (!(workspaceItem.Find("IDC_COMBO_SearchWord", true) is ITalretecTextEditable talretecTextEditable))
        return;
      talretecTextEditable.Text = searchWord;
      // The search combo gets its text before SearchDic runs, so the search uses the word from the
      // editor.
      HslApp.ActorManager.Run("SearchDic");
    }

    /// <summary>
    /// The gallery widget that raised the event owns the menu, and the first entry of AddedDatas is
    /// the item the menu acts on. Events that are not ViewEventArgs are ignored.
    /// </summary>
    private static void InsertShapeToolBoxGallery_ExecuteContextMenu(
      object sender,
      EventArgs eventArgs)
    {
      Widget widget = sender as Widget;
      if (!(eventArgs is ViewEventArgs viewEventArgs))
        return;
      HslApp.ContextMenuManager.Open("IDC_InsertShapeMenu", widget, viewEventArgs.AddedDatas[0] as Widget);
    }

    /// <summary>
    /// The sender is used both as the owner of the menu and as its target.
    /// </summary>
    private static void ChangeLayout_ExecuteContextMenu(object sender, EventArgs eventArgs)
    {
      Widget w = sender as Widget;
      HslApp.ContextMenuManager.Open("IDC_ChangeLayoutWSMenu", w, w);
    }

    /// <summary>
    /// Picks the background-style menu from the type of the slide being worked on. Slide pages and
    /// slide masters get a different menu when more than one slide master exists.
    /// </summary>
    private static void ChangeBackGround_ExecuteContextMenu(object sender, EventArgs eventArgs)
    {
      Widget widget = sender as Widget;
      HslFrame current = HslApp.Instance.Current;
      if (current == null)
        return;
      string menuName;
      switch (current.GetWorkPageSlideType())
      {
        case HslDef.HslSlideType.HslSlidePage:
          // Example: on a slide page with 2 masters, the count is greater than 1, so
          // IDC_BackgroundStyleMasterPageMenu opens. With a single master,
          // IDC_BackgroundStylePageMenu opens instead.
          menuName = current.GetSlideMasterCount() <= 1 ? "IDC_BackgroundStylePageMenu" : "IDC_BackgroundStyleMasterPageMenu";
          break;
        case HslDef.HslSlideType.HslSlideMaster:
          menuName = current.GetSlideMasterCount() <= 1 ? "IDC_BackgroundStyleMasterMenu" : "IDC_BackgroundStyleMasterAllMenu";
          break;
        case HslDef.HslSlideType.HslSlideLayout:
          menuName = "IDC_BackgroundStyleLayoutMenu";
          break;
        case HslDef.HslSlideType.HslSlideNote:
          menuName = "IDC_BackgroundStyleNoteMenu";
          break;
        case HslDef.HslSlideType.HslNoteMaster:
          menuName = "IDC_BackgroundStyleNoteMasterMenu";
          break;
        case HslDef.HslSlideType.HslHandoutMaster:
          menuName = "IDC_BackgroundStyleHandoutMenu";
          break;
        // Slide types not listed here open no menu.
        default:
          return;
      }
      HslApp.ContextMenuManager.Open(menuName, widget, widget);
    }

    /// <summary>
    /// Opens a theme gallery context menu. It first records which theme group and item was clicked,
    /// then chooses the menu from the slide type. It returns early when there is no marker or UI
    /// helper, or when the first added datum is not a List.
    /// </summary>
    private static void ChangeTheme_ExecuteContextMenu(object sender, EventArgs eventArgs)
    {
      if (!(sender is Widget owner))
        return;
      HslFrame current = HslApp.Instance.Current;
      if (current == null)
        return;
      HslMarker marker = current.GetMarker();
      if (marker == null || current.GetUIHelper() == null || !(eventArgs is ViewEventArgs viewEventArgs) || !(viewEventArgs.AddedDatas[0] is Widget addedData) || !(addedData is List list))
        return;
      // groupIndex is 1 for the user group. For the default group it is 1, or 2 when user package
      // themes exist. Any other list, such as the current theme group, leaves it at 0. Example:
      // default group with 3 user themes gives 2.
      int groupIndex = 0;
      string menuName;
      if (list.Id == "IDC_UserThemeGroup")
        groupIndex = 1;
      else if (list.Id == "IDC_DefaultThemeGroup")
      {
        groupIndex = 1;
        HslThemeManagerProxy themeManager = marker.GetThemeManager();
        if (themeManager != null && themeManager.GetThemeCount(ThemeType.HWPML_PACKAGE_USER) > 0)
          groupIndex = 2;
      }
      // The group and item index are written to the shared HslUpdateWidgetManager before the slide
      // type is checked. They therefore stay set even when the switch below returns without
      // opening a menu.
      HslUpdateWidgetManager.Instance.ThemeGroupIndex = groupIndex;
      HslUpdateWidgetManager.Instance.ThemeItemIndex = list.ExecuteIndex;
      switch (current.GetWorkPageSlideType())
      {
        // On a slide page, a non-current group opens a Default menu and the current group opens a
        // page menu. The master-page variant of each is used when more than one slide master
        // exists.
        case HslDef.HslSlideType.HslSlidePage:
          if (list.Id != "IDC_CurrentThemeGroup")
          {
            menuName = current.GetSlideMasterCount() <= 1 ? "IDC_ThemeMasterPageDefaultMenu" : "IDC_ThemeMasterPageMasterDefaultMenu";
            break;
          }
          menuName = current.GetSlideMasterCount() <= 1 ? "IDC_ThemePageMenu" : "IDC_ThemeMasterPageMenu";
          break;
        case HslDef.HslSlideType.HslSlideMaster:
        case HslDef.HslSlideType.HslSlideLayout:
          menuName = "IDC_ThemeMasterLayout";
          break;
        default:
          return;
      }
      // User themes get a menu built from the loaded definition, with a Remove entry bound to the
      // RemoveTheme command appended. The entry is skipped if the IDS_Remove string is empty.
      if (addedData.Id == "IDC_UserThemeGroup")
      {
        string removeCaption = HslApp.StringManager.GetString("IDS_Remove");
        ContextMenu contextMenu = HslApp.ContextMenuManager.Load(menuName);
        if (!string.IsNullOrEmpty(removeCaption))
          contextMenu.Add(removeCaption, "RemoveTheme");
        HslApp.ContextMenuManager.Open(contextMenu, owner, addedData);
      }
      else
        HslApp.ContextMenuManager.Open(menuName, owner, addedData);
    }

    /// <summary>
    /// Shared by the four table style group ids. The sender is both the owner and the target of
    /// IDC_TableStyleMenu.
    /// </summary>
    private static void ChangeTableStyle_ExecuteContextMenu(object sender, EventArgs eventArgs)
    {
      Widget w = sender as Widget;
      HslApp.ContextMenuManager.Open("IDC_TableStyleMenu", w, w);
    }

    /// <summary>
    /// Same menu as the group handler, but the target is the first added datum of the toolbox
    /// gallery event.
    /// </summary>
    private static void ChangeTableStyleToolBox_ExecuteContextMenu(
      object sender,
      EventArgs eventArgs)
    {
      Widget widget = sender as Widget;
      if (!(eventArgs is ViewEventArgs viewEventArgs))
        return;
      HslApp.ContextMenuManager.Open("IDC_TableStyleMenu", widget, viewEventArgs.AddedDatas[0] as Widget);
    }

    /// <summary>
    /// The sender is both the owner and the target of IDC_FillOverlayMenu.
    /// </summary>
    private static void FillOverlay_ExecuteContextMenu(object sender, EventArgs eventArgs)
    {
      Widget w = sender as Widget;
      HslApp.ContextMenuManager.Open("IDC_FillOverlayMenu", w, w);
    }

    /// <summary>
    /// The menu depends on the type of the first selected object. Shapes, free shapes and text
    /// boxes share IDC_ShapeStyle, connections get IDC_ShapeStyleConnection, and any other type
    /// opens nothing.
    /// </summary>
    private static void ChangeShapeStyle_ExecuteContextMenu(object sender, EventArgs eventArgs)
    {
      Widget widget = sender as Widget;
      HslFrame current = HslApp.Instance.Current;
      if (current == null)
        return;
      HslDef.HslObjectType objectTypeAtFirst = current.GetObjectTypeAtFirst();
      string menuName = string.Empty;
      switch (objectTypeAtFirst)
      {
        case HslDef.HslObjectType.HslObjectTypeShape:
        case HslDef.HslObjectType.HslObjectTypeFreeShape:
        case HslDef.HslObjectType.HslObjectTypeTextBox:
          menuName = "IDC_ShapeStyle";
          break;
        case HslDef.HslObjectType.HslObjectTypeConnection:
          menuName = "IDC_ShapeStyleConnection";
          break;
        default:
          return;
      }
      // The object type is checked before the event args. An unsupported selection therefore
      // returns even when the event carries data.
      if (!(eventArgs is ViewEventArgs viewEventArgs))
        return;
      HslApp.ContextMenuManager.Open(menuName, widget, viewEventArgs.AddedDatas[0] as Widget);
    }

    /// <summary>
    /// The framework updates its skin before each frame does. Null frame slots are skipped.
    /// </summary>
    private void FrameManager_SkinChanged(object sender, EventArgs e)
    {
      HslApp.Framework.ChangedSkin();
      int frameCount = HslApp.Instance.GetFrameCount();
      for (int index = 0; index < frameCount; ++index)
      {
        HslFrame at = HslApp.Instance.GetAt(index);
        if (at != null)
          at.ChangedSkin();
      }
      // Only the layout designer and image analyzer are told about the skin change, with a JSON
      // message whose Command is SkinChanged. The speech-to-text add-in is not sent this message.
      TalretecAddinJsonData talretecAddinJsonData = new TalretecAddinJsonData();
      talretecAddinJsonData.Command = "SkinChanged";
      string dataJson = JsonConvert.SerializeObject(talretecAddinJsonData);
      this.SendDataToAddin(this.ExternalAddin_LayoutDesignerID, dataJson);
      this.SendDataToAddin(this.ExternalAddin_ImageAnalyzerID, dataJson);
    }

    /// <summary>
    /// Passes the culture change to every non-null frame in index order.
    /// </summary>
    private void FrameManager_CultureChanged(object sender, EventArgs e)
    {
      int frameCount = HslApp.Instance.GetFrameCount();
      for (int index = 0; index < frameCount; ++index)
      {
        HslFrame at = HslApp.Instance.GetAt(index);
        if (at != null)
          at.ChangedCulture();
      }
    }

    /// <summary>
    /// For every non-null frame this refreshes the theme, then rebuilds the toolbox tab. The active
    /// layout type is passed as both arguments, with true as the third argument.
    /// </summary>
    private void FrameManager_UxXmlChanged(object sender, EventArgs e)
    {
      int frameCount = HslApp.Instance.GetFrameCount();
      for (int index = 0; index < frameCount; ++index)
      {
        HslFrame at = HslApp.Instance.GetAt(index);
        if (at != null)
        {
          at.ChangedTheme();
          HslFrameUI hslFrameUi = new HslFrameUI(at.FrameWindow);
          if (hslFrameUi != null)
            hslFrameUi.UpdateToolboxTab(at.LayoutManager.GetActiveLayoutType(), at.LayoutManager.GetActiveLayoutType(), true);
        }
      }
    }

    /// <summary>
    /// An add-in counts as usable only when the AddinManager holds an adapter under its manifest
    /// id. Types with no id here return false.
    /// </summary>
    public bool IsUseableExternalAddin(HslDef.HslExternalAddinType type)
    {
      switch (type)
      {
        case HslDef.HslExternalAddinType.LayoutDesigner:
          return this.AddinManager.AddinAdapters.ContainsKey(this.ExternalAddin_LayoutDesignerID);
        case HslDef.HslExternalAddinType.ImageAnalyzer:
          return this.AddinManager.AddinAdapters.ContainsKey(this.ExternalAddin_ImageAnalyzerID);
        case HslDef.HslExternalAddinType.SpeechToText:
          return this.AddinManager.AddinAdapters.ContainsKey(this.ExternalAddin_SpeechToText);
        default:
          return false;
      }
    }

    /// <summary>
    /// Only speech-to-text commands 0 and 1 are handled; they send the single-character messages C
    /// and B. True is returned without checking the add-in's reply. Any other type or command id
    /// returns false.
    /// </summary>
    public bool ExecuteExternalAddinCommand(HslDef.HslExternalAddinType type, int commandId, int value)
    {
      if (type == HslDef.HslExternalAddinType.SpeechToText)
      {
        switch (commandId)
        {
          case 0:
            this.SendDataToAddin(this.ExternalAddin_SpeechToText, "C");
            return true;
          case 1:
            this.SendDataToAddin(this.ExternalAddin_SpeechToText, "B");
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Handles JSON messages from the layout designer and image analyzer, dispatching on the
    /// Command field. A reply is serialized only for the stream, image-path and screenshot requests
    /// that succeed. Every other case, including a missing marker, returns an empty string.
    /// Malformed JSON makes Json.NET throw.
    /// </summary>
    private string OnReceiveLayoutDesignerAddinData(
      HslFrame targetFrame,
      AddinAdapter adapter,
      string data)
    {
      HslMarker marker = null;
      if (targetFrame != null)
        marker = targetFrame.FrameProxy.GetMarker();
      TalretecAddinJsonData talretecAddinJsonData = JsonConvert.DeserializeObject<TalretecAddinJsonData>(data);
      if (talretecAddinJsonData.Command == "GetSelectedGVMLStream")
      {
        if (marker != null)
        {
          TalretecAddinJsonStreamData jsonStreamData = new TalretecAddinJsonStreamData();
          jsonStreamData.Command = "SelectedGVMLStream";
          jsonStreamData.StreamData = marker.SelectFormsGVMLStream();
          return JsonConvert.SerializeObject(jsonStreamData);
        }
      }
      else if (talretecAddinJsonData.Command == "AddFormsFromGVMLStream")
      {
        // The message is parsed a second time as stream data. Only a non-empty stream is used.
        TalretecAddinJsonStreamData jsonStreamData = JsonConvert.DeserializeObject<TalretecAddinJsonStreamData>(data);
        if (jsonStreamData.StreamData != null && jsonStreamData.StreamData.Count > 0)
        {
          TalretecAddinJsonData pageSizeRequest = new TalretecAddinJsonData();
          pageSizeRequest.Command = "GetPageSize";
          string pageSizeRequestJson = JsonConvert.SerializeObject(pageSizeRequest);
          // Before adding forms, the page size is requested from the same add-in by a synchronous
          // call. If the reply is null or empty, no forms are added.
          string pageSizeReply = this.SendDataToAddin(adapter.Manifest.Id, pageSizeRequestJson);
          if (pageSizeReply != null && pageSizeReply.Length > 0)
          {
            TalretecAddinJsonSizeData jsonSizeData = JsonConvert.DeserializeObject<TalretecAddinJsonSizeData>(pageSizeReply);
            if (marker != null)
              marker.AddFormsFromGVMLStream(jsonStreamData.StreamData, jsonSizeData.Width, jsonSizeData.Height);
          }
        }
      }
      else if (talretecAddinJsonData.Command == "AddLayoutFromGVMLStream")
      {
        TalretecAddinJsonStreamData jsonStreamData = JsonConvert.DeserializeObject<TalretecAddinJsonStreamData>(data);
        if (jsonStreamData.StreamData != null && jsonStreamData.StreamData.Count > 0 && marker != null)
          marker.ApplyLayoutFromStream(jsonStreamData.StreamData);
      }
      else if (talretecAddinJsonData.Command == "GetLoadImage")
      {
        // Opens the ImageAnalyzer file dialog. Only a confirmed dialog with info returns the
        // chosen file path in a LoadImage message.
        HslFileDialogManager.HslFileDialogInfo dialogInfo;
        if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.ImageAnalyzer, "", out dialogInfo, false, false, 0, null, null, null) && dialogInfo != null)
        {
          TalretecAddinJsonPathData jsonPathData = new TalretecAddinJsonPathData();
          jsonPathData.Command = "LoadImage";
          jsonPathData.Path = dialogInfo.FileName;
          return JsonConvert.SerializeObject(jsonPathData);
        }
      }
      else if (talretecAddinJsonData.Command == "GetScreenShot")
      {
        // ShowDialog returns a nullable bool. The check passes only when it has a value and that
        // value is true, so cancel or a null result returns an empty string.
        ScreenShotDlg screenShotDlg = new ScreenShotDlg(HslApp.ControlEngine);
        bool? dialogResult = screenShotDlg.ShowDialog();
        bool expectedResult = true;
        if (dialogResult.GetValueOrDefault() == expectedResult & dialogResult.HasValue)
        {
          BitmapSource selectedBitmap = screenShotDlg.GetSelectedBitmap();
          if (selectedBitmap != null)
          {
            TalretecAddinJsonStreamData jsonStreamData = new TalretecAddinJsonStreamData();
            jsonStreamData.Command = "ScreenShot";
            jsonStreamData.StreamData = new List<byte>();
            // The selected bitmap is written to a temporary PNG and read back, so StreamData holds
            // the PNG file bytes.
            string tempGuidFileName = Talretec.Office.Util.PathUtil.GetTempGuidFileName("png");
            Talretec.Controls.Image image = new Talretec.Controls.Image(selectedBitmap);
            if (image.SavePng(tempGuidFileName))
            {
              // Reads the file one byte per ReadByte call. If SavePng fails, StreamData stays
              // empty and the ScreenShot reply is still returned.
              FileStream fileStream = new FileStream(tempGuidFileName, FileMode.Open);
              for (int index = 0; (long) index < fileStream.Length; ++index)
                jsonStreamData.StreamData.Add((byte) fileStream.ReadByte());
              fileStream.Dispose();
            }
            image.Dispose();
            // The temporary file is removed whether or not the save succeeded.
            Talretec.Util.PathUtil.Remove(tempGuidFileName);
            return JsonConvert.SerializeObject(jsonStreamData);
          }
        }
      }
      return "";
    }

    /// <summary>
    /// Speech-to-text messages use a short string format. A 4-character message is handled here and
    /// its reply returned. Any other length, after a 136-character message is first normalised, is
    /// forwarded through HslAppProxy. A null frame or empty data returns an empty string.
    /// </summary>
    private string OnReceiveSpeechToTextAddinData(
      HslFrame targetFrame,
      AddinAdapter adapter,
      string data)
    {
      if (targetFrame == null || string.IsNullOrEmpty(data))
        return "";
      HslDef.HslExternalAddinType type = HslDef.HslExternalAddinType.SpeechToText;
      if (data.Length == 4)
      {
        // The third character is a hex digit ORed into 57344 to form the action key. The fourth is
        // a hex argument. A non-hex character makes Convert.ToInt32 throw. Example: data[2] = '3'
        // gives key 57347.
        int key = 57344 | Convert.ToInt32(string.Format("{0}", data[2]), 16);
        int commandArgument = Convert.ToInt32(string.Format("{0}", data[3]), 16);
        // A leading 'A' runs an action. Keys 57347 and 57348 need a parameter set, 714 and 715
        // respectively, with item 16384 set to the argument. Any other key runs as a plain action.
        if (data[0] == 'A')
        {
          int parameterSetId = 0;
          int parameterItemId = 0;
          switch (key)
          {
            case 57347:
              parameterSetId = 714;
              parameterItemId = 16384;
              break;
            case 57348:
              parameterSetId = 715;
              parameterItemId = 16384;
              break;
          }
          if (parameterSetId == 0)
          {
            targetFrame.ExecuteAction(key);
          }
          else
          {
            // The parameter set is disposed right after ExecuteSetAction, so it is used only for
            // this call.
            TalretecParameterSet parameter = new TalretecParameterSet(parameterSetId);
            parameter.SetUInt(parameterItemId, 8, commandArgument);
            targetFrame.ExecuteSetAction(key, parameter);
            parameter.Dispose();
          }
        }
        else if (data[0] == 'U')
        {
          // A leading 'U' queries a command value from the UI helper. Without a helper the reply
          // is 0:0.
          HslUIHelper uiHelper = targetFrame.FrameProxy.GetUIHelper();
          if (uiHelper == null)
            return "0:0";
          // A second character 'T' sets the sign bit of the argument before the query.
          if (data[1] == 'T')
            commandArgument |= int.MinValue;
          int pOutValue = 0;
          bool commandValue = uiHelper.GetExternalAddInCommandValue((int) type, key, commandArgument, ref pOutValue);
          // The reply is '1' or '0' for the returned bool, a colon, then the output value.
          // Example: true with pOutValue 5 gives 1:5.
          return string.Format("{0}:{1,1:D1}", commandValue ? '1' : '0', pOutValue);
        }
        // A 4-character message with any other first character gets an empty reply and is not
        // forwarded.
        return "";
      }
      // For a 136-character message, the characters at positions 5, 8, up to 134 are checked,
      // which is 44 positions. Any that is not hex F is replaced as described below. A non-hex
      // character there makes Convert.ToInt32 throw.
      if (data.Length == 136)
      {
        int charIndex = 2;
        while ((charIndex += 3) < 136)
        {
          if (Convert.ToInt32(string.Format("{0}", data[charIndex]), 16) != 15)
          {
            // Removing at charIndex and then inserting "F" at charIndex - 1 keeps the length at 136. The
            // character that was at charIndex - 1 moves to charIndex, and the new 'F' takes its place.
            data = data.Remove(charIndex, 1);
            data = data.Insert(charIndex - 1, "F");
          }
        }
      }
      // The data is sent with false. A second send with true and an empty string is queued on the
      // frame window's dispatcher at Normal priority, so it runs after the current dispatcher work
      // rather than inside this call.
      HslAppModule.HslAppProxy.GetInstance().SendExternalAddinData((int) type, targetFrame.FrameProxy, false, data);
      targetFrame.FrameWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action) (() => HslAppModule.HslAppProxy.GetInstance().SendExternalAddinData((int) type, targetFrame.FrameProxy, true, "")));
      return "";
    }
  }
}
