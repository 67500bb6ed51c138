using System.Windows;
using System.Xml;

using Talretec.Foundation.Interface;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.UxXml;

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

    /// <summary>
    /// <see cref="RepeatButton"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2010-08-24</createdate>
    internal sealed class RepeatButtonLoader : ButtonLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="RepeatButtonLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public RepeatButtonLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2010-08-24</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // A single ILazyView argument means the caller already holds the view. This branch
            // only fills in that view's children and never creates a new repeat button.
            if (args.Length == 1 && args[0] is Controls.Views.ILazyView)
            {
                Controls.Views.ILazyView lazyView = args[0] as Controls.Views.ILazyView;

                // HasChildNodes guards the loop, so a node without children returns the lazy view
                // with its child list untouched.
                if (ViewLoader.HasChildNodes(node))
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Compatibility option elements are settings of this node, not views.
                        // Loading them as children would add unwanted entries to the lazy view.
                        if (childNode.Name == UxXml.ElementName.CompatOptions)
                            continue;

                        // Each child is loaded with this node's container type, so nested views
                        // lay out as if they sat in the same container. Children are added in
                        // document order.
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                    }
                }

                return lazyView as Controls.Views.View;
            }

            // This path runs when no lazy view was supplied. The attributes are then applied to a
            // freshly created widget.
            Controls.Widgets.RepeatButton repeatButton = Controls.Widgets.RepeatButton.Create(this.FrameEngine.ControlEngine);

            // The caller's container type is passed through unchanged, so the same button looks
            // different in, for example, a toolbar and a dialog.
            LoadAttr(repeatButton, containerType, node);

            return repeatButton;
        }
    }

    /// <summary>
    /// <see cref="RightCaptionButton"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2010-10-04</createdate>
    internal sealed class RightCaptionButtonLoader : ButtonLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="RightCaptionButtonLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public RightCaptionButtonLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2010-10-04</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // Same lazy path as the repeat button. A single ILazyView argument gets only its
            // children filled, and no right-caption button is created.
            if (args.Length == 1 && args[0] is Controls.Views.ILazyView)
            {
                Controls.Views.ILazyView lazyView = args[0] as Controls.Views.ILazyView;

                // A node without children returns the lazy view unchanged.
                if (ViewLoader.HasChildNodes(node))
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Compatibility option elements configure the node itself and are never
                        // loaded as child views.
                        if (childNode.Name == UxXml.ElementName.CompatOptions)
                            continue;

                        // Children keep this node's container type and are appended in document
                        // order.
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                    }
                }

                return lazyView as Controls.Views.View;
            }

            // Without a lazy view argument, a new right-caption button is built and configured
            // from the attributes.
            Controls.Widgets.RightCaptionButton rightButton = Controls.Widgets.RightCaptionButton.Create(this.FrameEngine.ControlEngine);

            LoadAttr(rightButton, containerType, node);

            return rightButton;
        }
    }

    /// <summary>
    /// <see cref="DialogButton"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2010-08-29</createdate>
    internal sealed class DialogButtonLoader : ButtonLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="DialogButtonLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public DialogButtonLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2010-08-29</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // Lazy path for dialog buttons, the same as the other button loaders.
            if (args.Length == 1 && args[0] is Controls.Views.ILazyView)
            {
                Controls.Views.ILazyView lazyView = args[0] as Controls.Views.ILazyView;

                if (ViewLoader.HasChildNodes(node))
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == UxXml.ElementName.CompatOptions)
                            continue;

                        // Children are loaded with the caller's container type. Only the widget
                        // created below is forced to the dialog button container type.
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                    }
                }

                return lazyView as Controls.Views.View;
            }

            Controls.Widgets.DialogButton dialogButton = Controls.Widgets.DialogButton.Create(this.FrameEngine.ControlEngine);

            // The container type is always DialogButton here, whatever the caller passed. Dialog
            // buttons therefore never take toolbar or menu styling from their parent.
            LoadAttr(dialogButton, Controls.ContainerType.DialogButton, node);

            // IsDefault is applied after LoadAttr, so this attribute takes precedence over
            // anything LoadAttr set on the same property.
            bool? isDefault = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsDefault]);

            // When the attribute is absent, the widget's own default for IsDefault is left as is.
            if (isDefault != null)
            {
                dialogButton.IsDefault = (bool)isDefault;
            }

            return dialogButton;
        }
    }
}
