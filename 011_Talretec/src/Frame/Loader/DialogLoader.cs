/*
 * Fills an existing Dialog, passed as the first argument, from a dialog XML node rather than
 * creating one. All attribute values are read first, then common view attributes are applied with
 * SetViewAttrs. Each optional setting is copied only when its attribute converted to a value, so
 * absent attributes keep the dialog's current settings. Child nodes are then sorted by kind:
 * QuickMenu children become quick-menu widgets, DialogButton and Separator views become bottom
 * buttons, and a Panel becomes the main panel; any other loaded view is dropped.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Windows.Media;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class DialogLoader : ViewLoader
    {
        public DialogLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // Precondition: args[0] is the Dialog to fill, and the same instance is returned at
            // the end.
            Dialog dialog = args[0] as Dialog;

            // 属性
            string caption = this.GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], ContainerType.Dialog);
            bool? isBottomLayout = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsBottomLayout]);
            int? minWidth = ConvertInt(node.Attributes[UxXml.AttributeName.MinWidth]);
            int? minHeight = ConvertInt(node.Attributes[UxXml.AttributeName.MinHeight]);
            int? maxWidth = ConvertInt(node.Attributes[UxXml.AttributeName.MaxWidth]);
            double? defaultWidth =
                ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight =
                ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultHeight]);
            bool? hasContextHelp = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasContextHelp]);
            bool? isSheet = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSheet]);
            bool? isResizable = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsResizable]);
            bool? showAdView = ConvertNullableBool(node.Attributes[UxXml.AttributeName.ShowAdView]);
            DialogSerializeStyle? dialogSerializeStyle =
                ConvertDialogSerializeStyle(node.Attributes[UxXml.AttributeName.DialogSerializeStyle]);
            bool? isCacheable = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsCacheable]);
            string defaultTabStop = ConvertString(node.Attributes[UxXml.AttributeName.DefaultTabStop]);
            bool? isSupportOpacity = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSupportOpacity]);
            Color? background = ConvertColor(node.Attributes[UxXml.AttributeName.Background]);

            // 设置属性
            this.SetViewAttrs(dialog, node);
            if (caption != null) dialog.Caption = caption;
            if (isBottomLayout != null) dialog.IsBottomLayout = isBottomLayout.Value;
            if (minWidth != null) dialog.MinWidth = minWidth.Value;
            if (minHeight != null) dialog.MinHeight = minHeight.Value;
            if (maxWidth != null) dialog.MaxWidth = maxWidth.Value;
            if (defaultWidth != null) dialog.DefaultWidth = defaultWidth.Value;
            if (defaultHeight != null) dialog.DefaultHeight = defaultHeight.Value;
            if (hasContextHelp != null) dialog.HasContextHelp = hasContextHelp.Value;
            if (isSheet != null) dialog.IsSheet = isSheet.Value;
            if (isResizable != null) dialog.IsResizable = isResizable.Value;
            if (showAdView != null) dialog.ShowAdView = showAdView.Value;
            if (dialogSerializeStyle != null) dialog.DialogSerializeStyle = dialogSerializeStyle.Value;
            if (isCacheable != null) dialog.IsCacheable = isCacheable.Value;
            // DefaultTabStop is the one setting assigned unconditionally, so whatever
            // ConvertString yields for a missing attribute replaces the previous value.
            dialog.DefaultTabStop = defaultTabStop;
            if (isSupportOpacity != null) dialog.IsSupportOpacity = isSupportOpacity.Value;
            if (background != null) dialog.Background = background.Value;

            // 快捷菜单登记
            dialog.ClearQuickMenu();
            // 按钮登记
            dialog.ClearDialogButton();
            // 节点解析(除了MainPanel，全部放在底部按钮框)
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // 快捷菜单登记
                if (childNode.Name == UxXml.ElementName.QuickMenu && childNode.ChildNodes != null)
                {
                    // Quick-menu items load with ContainerType.ToolBar; null results are skipped,
                    // and each view is handed over through an as Widget cast.
                    foreach (XmlNode quickMenuItemNode in childNode.ChildNodes)
                    {
                        View view = this.FrameEngine.UxXmlLoader.LoadView(quickMenuItemNode, ContainerType.ToolBar);
                        if (view != null) dialog.AddQuickMenu(view as Widget);
                    }
                    // The QuickMenu element itself is never loaded as a view.
                    continue;
                }

                // All other children load with ContainerType.Dialog; the type tests below run in
                // order, so the first matching branch decides where a view goes.
                View childView = this.FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.Dialog);
                // 按钮登记
                if (childView is DialogButton) {
                    dialog.AddDialogButton(childView as DialogButton);
                }
                // 按钮登记[分隔线]
                else if (childView is Separator)
                {
                    dialog.AddDialogButton(childView as Separator);
                }
                // 主面板登记
                else if (childView is Panel) {
                    // With several Panel children, each assignment replaces the previous one,
                    // leaving the last as MainPanel.
                    dialog.MainPanel = childView as Panel;
                }
            }            
            return dialog;
        }
    }
}
