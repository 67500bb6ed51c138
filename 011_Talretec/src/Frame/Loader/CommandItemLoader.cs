/*
 * Builds a widget for a CommandItem element by merging the element's own attributes with a Command
 * that the command manager looks up by the element's Command attribute. Load has two modes. When
 * handed a single ILazyView, it only loads the node's child elements into that view. Otherwise it
 * parses the attributes into a CommandItemAttrs bag and takes one of three routes. With no
 * command, it builds a plain widget from the attributes alone. When the command carries XML (other
 * than CompatOptions) and the node has no children, the command's XML builds the view and the
 * item's attributes are layered on top. In all other cases, command values fill the gaps in the
 * attributes and the command's Widget name selects the widget kind.
 */
using System;
using System.Xml ;

using Talretec.Foundation.Interface;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
	/// <summary>
	/// CommandItem 요소 로더
	/// <CommandItem/>
	/// </summary>
	internal sealed class CommandItemLoader : ViewLoader
	{
		/// <summary>
		/// Property names are written through reflection because the view loaded from a command's
		/// XML has no statically known type that exposes them.
		/// </summary>
		private static readonly string s_Caption = "Caption";
		private static readonly string s_Image = "Image";
		private static readonly string s_StringId = "StringId";
		/// <summary>
		/// Attribute bag filled once in Load. A null value, or the None enum member, means the
		/// attribute was absent, and SetWidgetAttrs then leaves the widget's own default untouched.
		/// </summary>
		private sealed class CommandItemAttrs
		{
			public string Id { get; set; }
			public string Mnemonic { get; set; }
			public int? Width { get; set; }
			public int? Height { get; set; }
			public bool? IsEnabled { get; set; }
			public AttrType.VertAlign VertAlign { get; set; }
			public AttrType.HorizAlign HorizAlign { get; set; }
			public AttrType.Visibility Visibility { get; set; }

			public string Command { get; set; }
			public string StringId { get; set; }
			public string Caption { get; set; }
			public string Image { get; set; }
			public string ToolBoxId { get; set; }
			public MainMenuItemStyle ItemStyle { get; set; }
			public bool IsCommandChangeable { get; set; }
			public bool IsAutoPopupClosed { get; set; }
			public string Guid { get; set; }
		}

		public CommandItemLoader(FrameEngine frameEngine) : base(frameEngine)
		{
		}

		/// <summary>
		/// Copies only the attributes that were given. A Mnemonic equal to AttributeValue.None does
		/// not set a mnemonic; it turns mnemonic support off instead.
		/// </summary>
		private void SetWidgetAttrs(Widget widget, CommandItemAttrs attrs)
		{
			if (attrs.Id != null) widget.Id = attrs.Id;
			if (attrs.Mnemonic != null)
			{
				if (attrs.Mnemonic == AttributeValue.None)
					widget.IsSupportMnemonic = false;
				else
					widget.Mnemonic = attrs.Mnemonic;
			}
			if (attrs.Width != null) widget.Width = (int)attrs.Width;
			if (attrs.Height != null) widget.Height = (int)attrs.Height;
			if (attrs.IsEnabled != null) widget.IsEnabled = (bool)attrs.IsEnabled;
			if (attrs.VertAlign != AttrType.VertAlign.None) widget.VertAlign = attrs.VertAlign;
			if (attrs.HorizAlign != AttrType.HorizAlign.None) widget.HorizAlign = attrs.HorizAlign;
			if (attrs.Visibility != AttrType.Visibility.None) widget.Visibility = attrs.Visibility;
			if (attrs.Guid != null) widget.Guid = attrs.Guid;
		}

		/// <summary>
		/// A null widgetName (used when there is no command, or when the command names no widget)
		/// creates a Button. Any name not listed below leaves widget null, so CheckViewEventHandler
		/// is skipped and null is returned.
		/// </summary>
		private Widget CreateCommandItem(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType, bool hasChild, string widgetName = null)
		{
			Widget widget = null;
			if (widgetName == null || widgetName == ElementName.Button)
				widget = CreateButton(commandItemNode, attrs, containerType, hasChild);
			else if (widgetName == ElementName.RightCaptionButton)
				widget = CreateRightCaptionButton(commandItemNode, attrs, containerType, hasChild);
			else if (ElementName.Check == widgetName)
				widget = CreateCheck(commandItemNode, attrs, containerType);
			else if (ElementName.ColorPicker == widgetName)
				widget = CreateColorPicker(commandItemNode, attrs, containerType);
			else if (ElementName.ColorButton == widgetName)
				widget = CreateColorButton(commandItemNode, attrs, containerType, hasChild);
			else if (ElementName.WindowList == widgetName)
				widget = CreateWindowList(commandItemNode, attrs, containerType);
			else if (ElementName.SpinCombo == widgetName)
				widget = CreateSpinCombo(commandItemNode, attrs, containerType);

			if (widget != null)
			{
				FrameEngine.FrameManager.CheckViewEventHandler(widget);
			}

			return widget;
		}

		private Widget CreateButton(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType, bool hasChild)
		{
			// Inside a menu bar every button-like item becomes a MainMenuItem. GetImage is called
			// here without the 32-bit flag that ButtonLoader passes.
			if (containerType == ContainerType.MenuBar)
			{
				MainMenuItem mainMenuItem = MainMenuItem.Create(FrameEngine.ControlEngine);
				Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);
				bool isSmallImage = false;
				Image image = GetImage(commandItemNode, attrs.Image, ref isSmallImage, command);

				SetWidgetAttrs(mainMenuItem, attrs);
				mainMenuItem.CommandRef = command;
				if (attrs.Caption != null) mainMenuItem.Caption = attrs.Caption;
				if (attrs.StringId != null) mainMenuItem.StringId = attrs.StringId;
				if (image != null) mainMenuItem.Image = image;
				mainMenuItem.ItemStyle = attrs.ItemStyle;
				// An item is forced to Hide in two cases. The first is when its style is neither
				// Normal nor User and its Id is not "IDC_Shape". The second is when its visibility
				// after SetWidgetAttrs is anything other than Show. For example, a User-style item
				// with a Visibility of Show stays visible, while a Normal item with any other
				// visibility is hidden.
				if ((mainMenuItem.ItemStyle != MainMenuItemStyle.Normal
					&& mainMenuItem.ItemStyle != MainMenuItemStyle.User
					&& mainMenuItem.Id != "IDC_Shape")
					|| mainMenuItem.Visibility != AttrType.Visibility.Show)
				{
					mainMenuItem.Visibility = AttrType.Visibility.Hide;
				}
				if (attrs.ToolBoxId != null)
					mainMenuItem.ToolBoxId = attrs.ToolBoxId;

				return mainMenuItem;
			}
			else
			{
				Button button = Button.Create(FrameEngine.ControlEngine);
				Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);
				bool isSmallImage = false;
				Image image = GetImage(commandItemNode, attrs.Image, ref isSmallImage, command);
				// The last argument is true here, matching what ButtonLoader passes for a node
				// named "Button". The chosen style decides on the next lines whether the command
				// is bound.
				ButtonStyle buttonStyle = GetButtonStyle((command != null) && (!string.IsNullOrEmpty(command.Actor)), hasChild, containerType, true);

				SetWidgetAttrs(button, attrs);
				// A Combo button gets only the command's updater and no CommandRef, which mirrors
				// ButtonLoader clearing CommandRef for Combo. Because of that, the shortcut below
				// is looked up only for non-Combo buttons.
				if (buttonStyle != ButtonStyle.Combo)
				{
					button.CommandRef = command;
				}
				else if (command != null)
				{
					button.Updater = FrameEngine.ControlEngine.UpdaterManager.GetAt(command.Updater);
				}
				if (button.CommandRef != null && FrameEngine.ControlEngine.FrameSite != null)
					button.Shortcut = FrameEngine.ControlEngine.FrameSite.GetFirstShortCutString(command.Name);

				button.ButtonStyle = buttonStyle;
				button.ContainerType = containerType;

				if (attrs.Caption != null) button.Caption = attrs.Caption;
				if (attrs.StringId != null) button.StringId = attrs.StringId;
				if (image != null)
				{
					button.Image = image;
					if (isSmallImage)
					{
						button.IsSmallImage = true;
					}
				}

				button.IsCommandChangeable = attrs.IsCommandChangeable;
				button.IsAutoPopupClosed = attrs.IsAutoPopupClosed;

				if (containerType == ContainerType.ToolBox)
				{
					button.Height = -2;  // list height
				}

				return button;
			}
		}

		private Widget CreateRightCaptionButton(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType, bool hasChild)
		{
			RightCaptionButton rightCaptionButton = RightCaptionButton.Create(FrameEngine.ControlEngine);
			Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);
			bool isSmallImage = false;
			Image image = GetImage(commandItemNode, attrs.Image, ref isSmallImage, command);
			// ContainerType.None is passed here, so the style does not depend on the real
			// container. Unlike CreateButton, CommandRef is bound even when the style is Combo.
			ButtonStyle buttonStyle = GetButtonStyle((command != null) && (!string.IsNullOrEmpty(command.Actor)), hasChild, ContainerType.None, true);

			SetWidgetAttrs(rightCaptionButton, attrs);
			rightCaptionButton.CommandRef = command;
			if (command != null)
			{
				rightCaptionButton.Shortcut = FrameEngine.ControlEngine.FrameSite.GetFirstShortCutString(command.Name);
			}

			rightCaptionButton.ButtonStyle = buttonStyle;
			rightCaptionButton.ContainerType = containerType;

			if (attrs.Caption != null) rightCaptionButton.Caption = attrs.Caption;
			if (attrs.StringId != null) rightCaptionButton.StringId = attrs.StringId;
			if (image != null)
			{
				rightCaptionButton.Image = image;
				if (isSmallImage)
				{
					rightCaptionButton.IsSmallImage = true;
				}
			}

			rightCaptionButton.IsCommandChangeable = attrs.IsCommandChangeable;
			rightCaptionButton.IsAutoPopupClosed = attrs.IsAutoPopupClosed;

			if (containerType == ContainerType.ToolBox)
			{
				rightCaptionButton.Height = -2;  // list height
			}

			return rightCaptionButton;
		}

		private Widget CreateCheck(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType)
		{
			Check check;

			// In a submenu a check item is built as a toggle Button through CreateButton, with
			// hasChild false, so the result is a Button and not a Check.
			if (containerType == ContainerType.Submenu)
			{
				Button button = CreateButton(commandItemNode, attrs, containerType, false) as Button;

				if (!button.IsToggle)
				{
					button.IsToggle = true;
				}

				return button;
			}

			check = Check.Create(FrameEngine.ControlEngine);

			Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);

			SetWidgetAttrs(check, attrs);
			check.CommandRef = command;
			check.ContainerType = containerType;
			if (attrs.Caption != null) check.Caption = attrs.Caption;

			return check;
		}

		private ColorButton CreateColorButton(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType, bool hasChild)
		{
			ColorButton colorButton = ColorButton.Create(FrameEngine.ControlEngine);
			Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);
			ButtonStyle buttonStyle = GetButtonStyle((command != null) && (!string.IsNullOrEmpty(command.Actor)), hasChild, ContainerType.None, true);

			colorButton.ButtonStyle = buttonStyle;
			colorButton.ContainerType = containerType;
			SetWidgetAttrs(colorButton, attrs);
			colorButton.CommandRef = command;
			// Caption and Image are assigned even when null, unlike the other factories, which
			// skip absent values.
			colorButton.Caption = attrs.Caption;
			bool isSmallImage = false;
			colorButton.Image = GetImage(commandItemNode, attrs.Image, ref isSmallImage, command);
			if (isSmallImage)
			{
				colorButton.IsSmallImage = true;
			}

			// Captions are hidden in small horizontal toolboxes and toolbars, so only the colour
			// button's image shows there.
			if (containerType == ContainerType.ToolBoxHorizSmall || containerType == ContainerType.ToolBar)
			{
				colorButton.CaptionVisibility = false;
			}

			return colorButton;
		}

		private ColorPicker CreateColorPicker(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType)
		{
			ColorPicker colorPicker = ColorPicker.Create(FrameEngine.ControlEngine);
			Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);

			SetWidgetAttrs(colorPicker, attrs);
			colorPicker.CommandRef = command;

			return colorPicker;
		}

		private WindowList CreateWindowList(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType)
		{
			WindowList windowList = WindowList.Create(FrameEngine.ControlEngine);

			SetWidgetAttrs(windowList, attrs);
			windowList.CommandRef = FrameEngine.CommandManager.GetCommand(attrs.Command);
			return windowList;
		}

		private SpinCombo CreateSpinCombo(XmlNode commandItemNode, CommandItemAttrs attrs, ContainerType containerType)
		{
			SpinCombo spincombo = SpinCombo.Create(FrameEngine.ControlEngine);
			Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);

			SetWidgetAttrs(spincombo, attrs);
			spincombo.CommandRef = command;

			return spincombo;
		}

		/// <summary>
		/// Returns true only when the view has a public property with that name and its current
		/// value is null. A missing property yields false, so callers never try to set a property
		/// the view lacks.
		/// </summary>
		private bool IsExistEmptyProperty(View view, string propertyName)
		{
			Type myType = view.GetType();
			if (myType != null)
			{
				System.Reflection.PropertyInfo myPropInfo = myType.GetProperty(propertyName);
				if (myPropInfo == null)
				{
					return false;
				}
				if (myPropInfo.GetValue(view, null) == null)
				{
					return true;
				}
			}

			return false;
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
		{
			// Lazy mode: unlike the button loaders, there is no HasChildNodes check, and
			// ContextMenu children are skipped instead of CompatOptions.
			if (args.Length == 1 && args[0] is ILazyView)
			{
				ILazyView parentView = args[0] as ILazyView;

				foreach (XmlNode childNode in node.ChildNodes)
				{
					//Context menu is loaded from Widget by Lazyloading
					if (childNode.Name == Talretec.Frame.UxXml.ElementName.ContextMenu)
						continue;

					parentView.Children.Add(FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
				}
				return parentView as View;
			}
			CommandItemAttrs attrs = new CommandItemAttrs();
			attrs.Id = Loader.ConvertId(node.Attributes[AttributeName.Id]);
			attrs.Mnemonic = Loader.ConvertString(node.Attributes[AttributeName.Mnemonic]);
			attrs.Guid = Loader.ConvertString(node.Attributes[AttributeName.Guid]);
			attrs.Width = Loader.ConvertSize(node.Attributes[AttributeName.Width]);
			attrs.Height = Loader.ConvertSize(node.Attributes[AttributeName.Height]);
			attrs.IsEnabled = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEnabled]);
			attrs.VertAlign = Loader.ConvertVertAlign(node.Attributes[AttributeName.VertAlign]);
			attrs.HorizAlign = Loader.ConvertHorizAlign(node.Attributes[AttributeName.HorizAlign]);
			attrs.Visibility = Loader.ConvertVisibility(node.Attributes[AttributeName.Visibility]);
			attrs.Command = Loader.ConvertString(node.Attributes[AttributeName.Command]);

			string stringId;
			// The caption is resolved with ContainerType.None and no command; the out parameter
			// carries the string id used for DevMode.
			attrs.Caption = GetCaption(node, node.Attributes[AttributeName.Caption], ContainerType.None, null, out stringId);
			attrs.StringId = stringId;
			{
				bool? m_Is32 = null;
				// toolbox쪽은 load시점에 정보를 못얻어옴. toolbox는 use32bit에 맞는 경로를 삽입해줌
				if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
					m_Is32 = false;
				else
					m_Is32 = true;
				// The converted image id depends on the container. A false flag (for ToolBox or
				// Dialog) and a true flag (for every other container) are passed to
				// ConvertImageId.
				attrs.Image = ConvertImageId(node.Attributes[AttributeName.Image], m_Is32, true);
			}
			attrs.ToolBoxId = Loader.ConvertId(node.Attributes[AttributeName.ToolBoxId]);
			attrs.ItemStyle = Loader.ConvertMenuItemStyle(node.Attributes[AttributeName.ItemStyle]);
			// An absent or false IsCommandChangeable gives false. IsAutoPopupClosed is the
			// reverse: it is true unless the attribute is explicitly false.
			attrs.IsCommandChangeable = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsCommandChangeable]) == true ? true : false;
			attrs.IsAutoPopupClosed = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAutoPopupClosed]) == false ? false : true;
			//Command
			Command command = FrameEngine.CommandManager.GetCommand(attrs.Command);

			// With no resolvable command, the item can only be a default Button (or a MainMenuItem
			// in a menu bar) built from its own attributes.
			if (command == null)
			{
				// Command 없는 경우 우선 생성
				Widget widget = CreateCommandItem(node, attrs, containerType, HasChildNodes(node));
				if ((HasChildNodes(node)) && (widget is ILazyView))
				{
					SetLazyViewInfo(widget as ILazyView, node.OuterXml);
				}

				SetHelpToolTip(widget, containerType, null);

				return widget;
			}

			XmlNode optionCommandNode = null;
			// The command's XmlText is parsed into a node. It may describe a whole view or just a
			// CompatOptions element, and the two cases are handled differently below.
			if (!string.IsNullOrEmpty(command.XmlText))
			{
				optionCommandNode = XmlUtil.CreateXmlNodeByText(command.XmlText);
			}

			// The delegating route needs all three conditions: the item has no children, the
			// command has XML, and that XML is not CompatOptions.
			if (!HasChildNodes(node) && (optionCommandNode != null) && (optionCommandNode.Name != ElementName.CompatOptions))
			{
				// 하위 노드 없는 경우 Command에서 직접 생성하도록 위임
				View view = FrameEngine.UxXmlLoader.LoadView(optionCommandNode, containerType);
				// If the command's XML produces no view, null is returned and none of the
				// overrides run.
				if (view == null) return view;

				/*
				 *  Command에 없으면 CommandItem설정의 값 사용
				 *  단, null이면 Command에서 사용할 수 있도록 다시 채워줌
				 */
				string caption = null;
				// Only Id, Guid, Mnemonic, Caption, Image and IsAutoPopupClosed from the item
				// override the command-built view; Width, alignment and the other attributes are
				// not applied on this route.
				if (attrs.Id != null) view.Id = attrs.Id;
				if (attrs.Guid != null) view.Guid = attrs.Guid;
				if (attrs.Mnemonic != null) view.Mnemonic = attrs.Mnemonic;
				if (attrs.Caption != null)
				{
					caption = attrs.Caption;
                    // The StringId is copied only when the framework has the DevMode option.
                    ReflectionUtil.SetProperty(view, s_Caption, caption);
                    if (FrameEngine.ControlEngine.Framework.IsOption("DevMode"))
                    {
                        ReflectionUtil.SetProperty(view, s_StringId, attrs.StringId);
                    }
                }
				if (attrs.Image != null)
				{
					bool isSmallImage = false;
					ReflectionUtil.SetProperty(view, s_Image, GetImage(node, attrs.Image, ref isSmallImage));
				}
				if (view is Talretec.Controls.Widgets.Button)
				{
					(view as Talretec.Controls.Widgets.Button).IsAutoPopupClosed = attrs.IsAutoPopupClosed;
				}
				// empty의 경우 Command에서 사용할 수 있도록 채움
				if (IsExistEmptyProperty(view, s_Caption) && caption == null)
				{
					// Reaching here with caption null means the item had no Caption. The command's
					// caption is used only if the view's Caption property exists and is still
					// null, so a caption set by the command's own XML is kept.
					caption = command.Caption;
                    ReflectionUtil.SetProperty(view, s_Caption, caption);
                    if (FrameEngine.ControlEngine.Framework.IsOption("DevMode"))
                    {
                        ReflectionUtil.SetProperty(view, s_StringId, command.StringId);
                    }
				}
				// The image fallback uses the command's LargeImage for ToolBox and Dialog and its
				// SmallImage otherwise. The is_32 flag that GetImage sets is not used afterwards.
				if (IsExistEmptyProperty(view, s_Image))
				{
					bool is_32 = false;
					if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
						ReflectionUtil.SetProperty(view, s_Image, GetImage(node, command.LargeImage, ref is_32));
					else
						ReflectionUtil.SetProperty(view, s_Image, GetImage(node, command.SmallImage, ref is_32));
				}
				// A help tooltip built from the command is attached only when the native element
				// has no tooltip yet, so a tooltip defined by the command's XML is not replaced.
				if (view is Widget && System.Windows.Controls.ToolTipService.GetToolTip((System.Windows.DependencyObject)(view as Widget).GetNativeImpl()) == null)
				{
					SetHelpToolTip(view as Widget, containerType, command);
				}
				// Keeps an existing HelpToolTip's caption in step with the caption written above,
				// whether that came from the item or from the command.
				if (caption != null && view is Widget)
				{
                    // helptooltip이면 hint caption도 갱신해준다
					object tooltip = System.Windows.Controls.ToolTipService.GetToolTip((System.Windows.DependencyObject)(view as Widget).GetNativeImpl());
					if (tooltip is HelpToolTip)
					{
						(tooltip as HelpToolTip).Caption = caption;
					}
				}

				return view;
			}
			else
			{
				// 하위 노드는 있지만 command에 의해 override 되지 않음
				// 하위 노드 없거나 Command가 없는 경우 CommandItem에서 생성
				if(attrs.Caption == null)
				{
					// Reached when the node has children, when the command has no XML, or when its
					// XML is CompatOptions. Item values win, and the command only fills the fields
					// still null.
					attrs.Caption = command.Caption;
				}

				if (attrs.StringId == null)
				{
					attrs.StringId = command.StringId;
				}

				// The command's image is used only when the Image attribute is absent altogether.
				// An Image attribute that ConvertImageId turned into null gets no fallback.
				if (attrs.Image == null && node.Attributes[AttributeName.Image] == null)
				{
					// toolbox쪽은 load시점에 정보를 못얻어옴. toolbox는 use32bit에 맞는 경로를 삽입해줌
					if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
						attrs.Image = command.LargeImage;
					else
                        attrs.Image = command.SmallImage;
				}

				// The command's Widget name picks the factory: a null name or Button gives a
				// Button, and an unknown name gives null.
				Widget widget = CreateCommandItem(node, attrs, containerType, HasChildNodes(node), command.Widget);
				// optionCommandNode is null when the command had no XML; IsCompatOptions decides
				// whether the parsed node is applied as options to the new widget.
				if (IsCompatOptions(optionCommandNode))
				{
					SetCompatOptions(widget, optionCommandNode);
				}
				// For a widget with children, only the node's OuterXml is stored through
				// SetLazyViewInfo; the children are not loaded here.
				if ((HasChildNodes(node)) && (widget is ILazyView))
				{
					SetLazyViewInfo(widget as ILazyView, node.OuterXml);
				}

				SetHelpToolTip(widget, containerType, null);

				return widget;
			}
		}
	}
}
