using System.Windows;
using System.Xml ;

using Talretec.Foundation.Interface;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.UxXml;
using Talretec.Framework;

namespace Talretec.Frame.Loader
{
	/// <summary>
	/// Button 요소 로더
	/// <Button/>
	/// </summary>
	public class ButtonLoader : ViewLoader
	{
		public ButtonLoader(FrameEngine frameEngine) : base(frameEngine)
		{
		}

		/// <summary>
		/// When called again with a single ILazyView argument, the button's children are loaded on
		/// demand into it and CompatOptions nodes are skipped.
		/// </summary>
		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
		{
			if (args.Length == 1 && args[0] is ILazyView)
			{
				ILazyView parentView = args[0] as ILazyView;

				if (HasChildNodes(node))
				{
					foreach (XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == Talretec.Frame.UxXml.ElementName.CompatOptions)
                            continue;

						parentView.Children.Add(FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
					}
				}
				return parentView as View;
			}

			Button button = Button.Create(FrameEngine.ControlEngine);
			LoadAttr(button, containerType, node);
			return button;
		}

		protected void LoadAttr(Button button, ContainerType containerType, XmlNode node)
		{
			// The command must be set first, since caption, image, style, updater and shortcut all
			// read CommandRef.
			SetCommand(button, node);

			string stringId;
			string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType, button.CommandRef, out stringId);

			string captionStringId = stringId;
			bool? isFloatingPopup = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsFloatingPopup]);
			bool? hasPopupScroll = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasPopupScroll]);
			// ToolBox and Dialog get the non-32 image path because the toolbox fills in its own
			// path at load time.
			bool? m_Is32 = null;
			// toolbox쪽은 load시점에 정보를 못얻어옴. toolbox는 use32bit에 맞는 경로를 삽입해줌
			if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
				m_Is32 = false;
			else
				m_Is32 = true;
			bool isSmallImage = false;
			Image image = GetImage(node, node.Attributes[AttributeName.Image], ref isSmallImage, button.CommandRef, m_Is32);
			bool? hasCaption = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasCaption]);
			bool? isElipsis = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsElipsis]);
			bool? isGroup = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsGroup]);
			ButtonStyle? buttonStyle = Loader.ConvertButtonStyle(node.Attributes[AttributeName.ButtonStyle]);
			string toolTip = GetCaption(node, node.Attributes[AttributeName.Tooltip], containerType, null);

			bool? isToggle = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsToggle]);
			bool? isAutoSubEnabled = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAutoSubEnabled]);
            AttrType.HorizAlign captionHorizAlgin = Loader.ConvertHorizAlign(node.Attributes[AttributeName.CaptionHorizAlign]);

            bool? hasBorder = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            bool? isAutoPopupClosed = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAutoPopupClosed]);

            Thickness? padding = Loader.ConvertThickness(node.Attributes[AttributeName.Padding], FrameEngine.UxXmlLoader);

            SetWidgetAttrs(button, node);

			// Only the first child node is checked for compat options.
			SetCompatOptions(button, node.FirstChild);

			// An explicit ButtonStyle attribute wins; otherwise the style comes from the command's
			// Actor, child nodes and container, and only an element named "Button" counts as a
			// button.
			if (buttonStyle != null)
				button.ButtonStyle = (ButtonStyle)buttonStyle;
			else
				button.ButtonStyle = GetButtonStyle((button.CommandRef != null) && (!string.IsNullOrEmpty(button.CommandRef.Actor)), HasChildNodes(node), containerType, node.Name.Equals("Button"));
			button.ContainerType = containerType;

			// A Combo button drives its state through the command's updater and must not keep the
			// command, so it is cleared after an updater is taken from it; an updater that is
			// already set is kept.
			if (button.ButtonStyle == ButtonStyle.Combo && button.CommandRef != null)
			{
				if (button.Updater == null)
					button.Updater = FrameEngine.ControlEngine.UpdaterManager.GetAt(button.CommandRef.Updater);

				button.CommandRef = null;
			}

			// Checked after the Combo step, so Combo buttons get no shortcut.
			if (button.CommandRef != null)
				button.Shortcut = FrameEngine.ControlEngine.FrameSite.GetFirstShortCutString(button.CommandRef.Name);

			// In a ToolBox the height is set to -2, the list height marker, so any Height
			// attribute is overridden.
			if (containerType == ContainerType.ToolBox)
			{
				button.Height = -2;  // list height
			}
			
            if(padding != null)
            {
                button.Padding = (Thickness)padding;
            }

			if (isElipsis != null)
			{
				button.IsElipsis = (bool)isElipsis;
			}

			if (isGroup != null)
			{
				button.IsGroup = (bool)isGroup;
			}

			if (caption != null)
				button.Caption = caption;

			if (captionStringId != null)
				button.StringId = captionStringId;

			if (image != null)
			{
				button.Image = image;
				if (isSmallImage)
				{
					button.IsSmallImage = true;
				}
			}

			if (toolTip != null)
				button.ToolTip = toolTip;

			if (isToggle != null)
				button.IsToggle = (bool)isToggle;

			if (hasCaption != null)
				button.CaptionVisibility = hasCaption;

			if (isAutoSubEnabled != null)
				button.IsAutoPopupEnabled = (bool)isAutoSubEnabled;

			if (isFloatingPopup != null)
				button.IsFloatingPopup = (bool)isFloatingPopup;

			// Only an explicit true adds the scroll resize; false or absent keeps the current
			// resize type.
			if (hasPopupScroll != null && ((bool)hasPopupScroll) == true)
			{
				button.SubmenuResizeType = ResizeType.HeightWithScroll;
			}

			// Always assigned, so a missing attribute writes the parsed default instead of keeping
			// the button's own value.
			button.CaptionHorizAlign = captionHorizAlgin;

			if (hasBorder != null)
				button.BorderVisibility = (bool)hasBorder;

			if (isAutoPopupClosed != null)
			{
				button.IsAutoPopupClosed = (bool)isAutoPopupClosed;
			}

			SetHelpToolTip(button, containerType, null);
			// Child nodes load later through the lazy path in Load, from the stored XML.
			if (HasChildNodes(node))
			{
				SetLazyViewInfo(button, node.OuterXml);
			}
		}
	}

	/// <summary>
	/// ColorButton 요소 로더
	/// <ColorButton/>
	/// </summary>
	internal sealed class ColorButtonLoader : ButtonLoader
	{
		public ColorButtonLoader(FrameEngine frameEngine) : base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
		{
			if (args.Length == 1 && args[0] is ILazyView)
			{
				ILazyView parentView = args[0] as ILazyView;

				if (HasChildNodes(node))
				{
					foreach (XmlNode childNode in node.ChildNodes)
					{
						if (childNode.Name == Talretec.Frame.UxXml.ElementName.CompatOptions)
                            continue;

						parentView.Children.Add(FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
					}
				}

				return parentView as View;
			}

			// Same loading as Button plus IsColorFill, which is applied only when the attribute is
			// present.
			ColorButton button = ColorButton.Create(FrameEngine.ControlEngine);

			LoadAttr(button, containerType, node);

			bool? isColorFill = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsColorFill]);

			if (isColorFill != null)
				button.IsColorFill = (bool)isColorFill;

			return button;
		}
	}
}
