/*
 * Reads UI-definition XML and turns its attribute strings into typed values for building widgets
 * and dialogs. Most members are static converters. Each one first calls HasValue, then compares
 * the string against AttributeValue tokens and returns an enum, a number, a collection, a color or
 * a key. The instance helpers use the FrameEngine passed to the constructor, which is the only
 * state they share. Through it they load a dialog file from the file map, and resolve commands,
 * captions and images via the command, string and image managers, trying an addin adapter first
 * when the node names one.
 */
using System;
using System.Windows;
using System.Xml;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;
using static Talretec.Foundation.Interface.AttrType;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Base for XML loaders. Its protected converters and resolvers are reachable from derived
    /// classes, and IsIgnoringNode is public.
    /// </summary>
    public class Loader
    {
        /// <summary>
        /// The engine is set only by the constructor because the setter is private. Every instance
        /// helper below reaches its managers through it.
        /// </summary>
        protected FrameEngine FrameEngine { get; private set; }

        /// <summary>
        /// Stores the engine as given. Instance helpers dereference it, so it must not be null when
        /// they run.
        /// </summary>
        public Loader(FrameEngine frameEngine)
        {
            FrameEngine = frameEngine;
        }

        /// <summary>
        /// file name을 이용하여 node를 만든다
        /// </summary>
        /// <param name="fileName"></param>
        public XmlNode CreateXmlNodeByFileName(string fileName)
        {
            // Resolves a logical file name through the dialog file map. An unknown name makes the
            // whole method return null without touching any file or stream.
            DlgFileMap.Item item = FrameEngine.UxXmlLoader.DlgFileMap.GetItem(fileName);
            if (item == null)
                return null;

            // The item decides the source. A DLL item supplies a stream, and any other item
            // supplies a full path that is read from disk.
            if (item.IsDll == true) //dll에서 파일 가져오기
            {
                Stream stream = item.GetStream();
                return Util.XmlUtil.CreateXmlNodeByStream(stream);
            }
            else //INOS.UI의 Theme에서 가져오기
            {
                string fullPath = item.GetFullPath();
                return Util.XmlUtil.CreateXmlNodeByFilePath(fullPath);
            }
        }

        /// <summary>
        /// attr의 이미지 ID를 반환 한다
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="isSmall">small 여부</param>
        /// <param name="findCommand">command에서 Image를 찾을지 여부</param>
        /// <returns>attribute에 해당 하는 이미지</returns>
        protected string ConvertImageId(XmlAttribute attribute, bool? isSmall = false, bool findCommand = true)
        {
            // A missing attribute, or one whose Value is null, yields null before any brace
            // handling.
            if (!HasValue(attribute))
                return null;

            // Values that are empty, two characters or shorter, or not starting with '{' are
            // returned verbatim as image ids. For example, "lg_save" is returned as is and "{}" is
            // returned literally, because its length is 2.
            if (attribute.Value == string.Empty || attribute.Value.Length <= 2 || attribute.Value[0] != '{')
            {
                return attribute.Value;
            }
            else
            {
                // A braced value means a command reference. When the caller disables command
                // lookup, it resolves to null rather than to the literal text.
                if (findCommand == false)
                    return null;

                Command command = null;

                // The value must also end with '}'. For example, "{FileSave}" looks up command
                // "FileSave", while "{FileSave" leaves command null and the method returns null.
                if (attribute.Value[0] == '{' && attribute.Value[attribute.Value.Length - 1] == '}')
                    command = FrameEngine.CommandManager.GetCommand(attribute.Value.Substring(1, attribute.Value.Length - 2));

                // An unknown command name also yields null, not the raw text.
                if (command == null)
                    return null;

                // A null or false isSmall both select the large image, so only an explicit true
                // picks SmallImage.
                if (isSmall == null || isSmall == false)
                    return command.LargeImage;

                return command.SmallImage;
            }
        }

        #region Attribute Converter

        /// <summary>
        /// Returns the raw value unchanged. An empty string is passed through, not turned into
        /// null.
        /// </summary>
        protected static string ConvertId(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            return attribute.Value;
        }

        /// <summary>
        /// Fit and Fill map to the sentinels -1 and -2. Anything else is parsed as a 16-bit integer
        /// and widened to int.
        /// </summary>
        protected static int? ConvertSize(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;
            
            if(Talretec.Frame.UxXml.AttributeValue.Fit.Equals(attribute.Value))
            {
                return -1;
            }
            else if(Talretec.Frame.UxXml.AttributeValue.Fill.Equals(attribute.Value))
            {
                return -2;
            }

            // Int16.Parse throws FormatException for non-numeric text such as "auto" and
            // OverflowException outside -32768..32767. For example, "120" gives 120 and "40000"
            // throws.
            return Int16.Parse(attribute.Value); 
        }

        /// <summary>
        /// Returns null only when the attribute is absent. A present but unrecognized value falls
        /// through to ButtonStyle.Normal.
        /// </summary>
        protected static ButtonStyle? ConvertButtonStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Normal.Equals(attribute.Value))
                return ButtonStyle.Normal;
            else if (Talretec.Frame.UxXml.AttributeValue.Combo.Equals(attribute.Value))
                return ButtonStyle.Combo;
            else if (Talretec.Frame.UxXml.AttributeValue.TwoPart.Equals(attribute.Value))
                return ButtonStyle.TwoPart;
            else if (Talretec.Frame.UxXml.AttributeValue.BottomText.Equals(attribute.Value))
                return ButtonStyle.BottomText;
            else if (Talretec.Frame.UxXml.AttributeValue.IconText.Equals(attribute.Value))
                return ButtonStyle.IconText;
            else if (Talretec.Frame.UxXml.AttributeValue.IconTextUnderline.Equals(attribute.Value))
                return ButtonStyle.IconTextUnderline;

            // Fallback for unrecognized tokens, distinct from the null returned for a missing
            // attribute.
            return ButtonStyle.Normal;
        }

        /// <summary>
        /// Absent and unrecognized values both give VertAlign.None, so callers cannot tell a typo
        /// from an omission.
        /// </summary>
        protected static VertAlign ConvertVertAlign(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return VertAlign.None;

            if (Talretec.Frame.UxXml.AttributeValue.Top.Equals(attribute.Value))
                return VertAlign.Top;
            if (Talretec.Frame.UxXml.AttributeValue.Middle.Equals(attribute.Value))
                return VertAlign.Middle;
            if (Talretec.Frame.UxXml.AttributeValue.Bottom.Equals(attribute.Value))
                return VertAlign.Bottom;
            else
                return VertAlign.None;
        }

        /// <summary>
        /// Same rule as vertical alignment: only Left, Center and Right are recognized, and
        /// everything else is HorizAlign.None.
        /// </summary>
        protected static HorizAlign ConvertHorizAlign(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return HorizAlign.None;

            if (Talretec.Frame.UxXml.AttributeValue.Left.Equals(attribute.Value))
                return HorizAlign.Left;
            if (Talretec.Frame.UxXml.AttributeValue.Center.Equals(attribute.Value))
                return HorizAlign.Center;
            if (Talretec.Frame.UxXml.AttributeValue.Right.Equals(attribute.Value))
                return HorizAlign.Right;
            else
                return HorizAlign.None;
        }

        /// <summary>
        /// Only the Fill and Uniform tokens are mapped. Any other text returns null, the same as a
        /// missing attribute.
        /// </summary>
        protected static Stretch? ConvertStretch(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Fill.Equals(attribute.Value))
                return Stretch.Fill;
            if (Talretec.Frame.UxXml.AttributeValue.Uniform.Equals(attribute.Value))
                return Stretch.Uniform;

            return null;
        }

        /// <summary>
        /// Defaults to Left for both absent and unknown values. TextAlignment.Justify is never
        /// produced here.
        /// </summary>
        protected static TextAlignment ConvertTextAlign(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return TextAlignment.Left;

            if (Talretec.Frame.UxXml.AttributeValue.Left.Equals(attribute.Value))
                return TextAlignment.Left;
            if (Talretec.Frame.UxXml.AttributeValue.Center.Equals(attribute.Value))
                return TextAlignment.Center;
            if (Talretec.Frame.UxXml.AttributeValue.Right.Equals(attribute.Value))
                return TextAlignment.Right;
            else
                return TextAlignment.Left;
        }

        /// <summary>
        /// This is the framework's own Visibility enum, aliased at the top, not the WPF one. Absent
        /// or unknown values give Visibility.None.
        /// </summary>
        protected static Visibility ConvertVisibility(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return Visibility.None;

            if (Talretec.Frame.UxXml.AttributeValue.Show.Equals(attribute.Value))
                return Visibility.Show;
            if (Talretec.Frame.UxXml.AttributeValue.Hide.Equals(attribute.Value))
                return Visibility.Hide;
            if (Talretec.Frame.UxXml.AttributeValue.Collapse.Equals(attribute.Value))
                return Visibility.Collapse;
            else
                return Visibility.None;
        }

        /// <summary>
        /// The OnlyResize token maps to WPF CanResizeWithGrip. Absent and unknown values fall back
        /// to CanResize, so a window stays resizable unless NoResize or CanMinimize is given.
        /// </summary>
        protected static System.Windows.ResizeMode ConvertResizeMode(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return System.Windows.ResizeMode.CanResize;

            if (Talretec.Frame.UxXml.AttributeValue.CanResize.Equals(attribute.Value))
                return System.Windows.ResizeMode.CanResize;
            if (Talretec.Frame.UxXml.AttributeValue.CanMinimize.Equals(attribute.Value))
                return System.Windows.ResizeMode.CanMinimize;
            if (Talretec.Frame.UxXml.AttributeValue.OnlyResize.Equals(attribute.Value))
                return System.Windows.ResizeMode.CanResizeWithGrip;
            if (Talretec.Frame.UxXml.AttributeValue.NoResize.Equals(attribute.Value))
                return System.Windows.ResizeMode.NoResize;
            else
                return System.Windows.ResizeMode.CanResize;
        }

        /// <summary>
        /// Only the Bold token changes the weight. Every other value, including other weight names,
        /// gives FontWeights.Normal.
        /// </summary>
        protected static FontWeight ConvertFontWeight(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return FontWeights.Normal;
            
            if(Talretec.Frame.UxXml.AttributeValue.Bold.Equals(attribute.Value))
                return FontWeights.Bold;
            
            //모든 polistyle font-weight이 normal이지만 bold인 폰제들이 있다.
            else
                return FontWeights.Normal;
        }

        /// <summary>
        /// Uses the same Middle token that vertical alignment parses. Absent or unknown values give
        /// ItemSizeStyle.Normal.
        /// </summary>
        protected static Talretec.Controls.Widgets.ItemSizeStyle ConvertItemSizeStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return Talretec.Controls.Widgets.ItemSizeStyle.Normal;

            if (Talretec.Frame.UxXml.AttributeValue.Small.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ItemSizeStyle.Small;
            if (Talretec.Frame.UxXml.AttributeValue.Middle.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ItemSizeStyle.Middle;
            if (Talretec.Frame.UxXml.AttributeValue.Large.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ItemSizeStyle.Large;
            else
                return Talretec.Controls.Widgets.ItemSizeStyle.Normal;
        }

        /// <summary>
        /// attribute의 문자열을 ListSelectionMode 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static Talretec.Controls.Widgets.ListSelectionMode ConvertSelectionMode(XmlAttribute attribute)
        {
            // Both a missing attribute and an unrecognized token give Single, so a misspelled mode
            // silently becomes single selection.
            if (!HasValue(attribute))
                return Talretec.Controls.Widgets.ListSelectionMode.Single;

            if (Talretec.Frame.UxXml.AttributeValue.Single.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListSelectionMode.Single;
            else if (Talretec.Frame.UxXml.AttributeValue.Multiple.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListSelectionMode.Multiple;
            else if (Talretec.Frame.UxXml.AttributeValue.Extended.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListSelectionMode.Extended;
            else if (Talretec.Frame.UxXml.AttributeValue.Disable.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListSelectionMode.Disable;

            return Talretec.Controls.Widgets.ListSelectionMode.Single;
        }

        /// <summary>
        /// attribute의 문자열을 ItemStyle 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static Talretec.Controls.Widgets.ListItemStyle ConvertListItemStyle(XmlAttribute attribute)
        {
            // Absent and unknown values both give BottomText.
            if (!HasValue(attribute))
                return Talretec.Controls.Widgets.ListItemStyle.BottomText;

            if (Talretec.Frame.UxXml.AttributeValue.BottomText.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.BottomText;
            else if (Talretec.Frame.UxXml.AttributeValue.StartPageBottomText.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.LauncherBottomText;
            else if (Talretec.Frame.UxXml.AttributeValue.IconOnly.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.IconOnly;
            else if (Talretec.Frame.UxXml.AttributeValue.TextOnly.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.TextOnly;
            else if (Talretec.Frame.UxXml.AttributeValue.IconText.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.IconText;
            else if (Talretec.Frame.UxXml.AttributeValue.FreeIconText.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.FreeIconText;
            else if (Talretec.Frame.UxXml.AttributeValue.IconTextDesc.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.IconTextDesc;
            else if (Talretec.Frame.UxXml.AttributeValue.CheckableTextOnly.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.CheckableTextOnly;
            else if (Talretec.Frame.UxXml.AttributeValue.Translation.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.Translation;
            else if (Talretec.Frame.UxXml.AttributeValue.Command.Equals(attribute.Value))
                return Talretec.Controls.Widgets.ListItemStyle.Command;

            return Talretec.Controls.Widgets.ListItemStyle.BottomText;
        }

        /// <summary>
        /// attribute의 문자열을 ComboItemStyle 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static ComboItemStyle? ConvertComboItemStyle(XmlAttribute attribute)
        {
            // Returns null for absent and for unrecognized values, leaving the caller free to keep
            // its own default.
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.IconOnly.Equals(attribute.Value))
                return ComboItemStyle.IconOnly;
            else if (Talretec.Frame.UxXml.AttributeValue.IconText.Equals(attribute.Value))
                return ComboItemStyle.IconText;
            else if (Talretec.Frame.UxXml.AttributeValue.LargeIconText.Equals(attribute.Value))
                return ComboItemStyle.LargeIconText;

            return null;
        }

        /// <summary>
        /// attribute의 문자열을 SeparatorSizeStyle 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static SeparatorSizeStyle? ConvertSeparatorSizeStyle(XmlAttribute attribute)
        {
            // Like the combo style converter, null covers both absent and unknown tokens. Only
            // Large, Small and Indent are recognized.
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Large.Equals(attribute.Value))
                return SeparatorSizeStyle.Large;
            else if (Talretec.Frame.UxXml.AttributeValue.Small.Equals(attribute.Value))
                return SeparatorSizeStyle.Small;
            else if (Talretec.Frame.UxXml.AttributeValue.Indent.Equals(attribute.Value))
                return SeparatorSizeStyle.Indent;

            return null;
        }

        /// <summary>
        /// Bottom is the default for absent and unknown values. Left is not a recognized token, so
        /// "Left" also becomes Bottom.
        /// </summary>
        protected static CommonPanelPosition ConvertPosition(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return CommonPanelPosition.Bottom;

            if (Talretec.Frame.UxXml.AttributeValue.Bottom.Equals(attribute.Value))
                return CommonPanelPosition.Bottom;
            if (Talretec.Frame.UxXml.AttributeValue.Top.Equals(attribute.Value))
                return CommonPanelPosition.Top;
            if (Talretec.Frame.UxXml.AttributeValue.Right.Equals(attribute.Value))
                return CommonPanelPosition.Right;

            return CommonPanelPosition.Bottom;
        }

        /// <summary>
        /// Only the Bottom and Right tokens are mapped. Anything else, including Top, returns null.
        /// </summary>
        protected static HeaderStyle? ConvertHeaderStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Bottom.Equals(attribute.Value))
                return HeaderStyle.Bottom;
            if (Talretec.Frame.UxXml.AttributeValue.Right.Equals(attribute.Value))
                return HeaderStyle.Right;

            return null;
        }

        /// <summary>
        /// Maps to the native list view item style. Absent and unrecognized tokens both give
        /// BottomText.
        /// </summary>
        protected static Talretec.Controls.Native.ListViewItemStyle ConvertListViewStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return Talretec.Controls.Native.ListViewItemStyle.BottomText;

            if (Talretec.Frame.UxXml.AttributeValue.BottomText.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.BottomText;
            else if (Talretec.Frame.UxXml.AttributeValue.IconOnly.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.IconOnly;
            else if (Talretec.Frame.UxXml.AttributeValue.TextOnly.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.TextOnly;
            else if (Talretec.Frame.UxXml.AttributeValue.IconText.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.IconText;
            else if (Talretec.Frame.UxXml.AttributeValue.CheckableIconText.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.CheckableIconText;
            else if (Talretec.Frame.UxXml.AttributeValue.Content.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.Content;
            else if (Talretec.Frame.UxXml.AttributeValue.View.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.View;
            else if (Talretec.Frame.UxXml.AttributeValue.IconTextDesc.Equals(attribute.Value))
                return Talretec.Controls.Native.ListViewItemStyle.IconTextDesc;

            return Talretec.Controls.Native.ListViewItemStyle.BottomText;
        }

        /// <summary>
        /// Absent and unknown values give MainMenuItemStyle.Normal. The Object token here is the
        /// same one the shortcut-mode converter maps to ShortCutMode.Object.
        /// </summary>
        protected static Talretec.Controls.Native.MainMenuItemStyle ConvertMenuItemStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return Talretec.Controls.Native.MainMenuItemStyle.Normal;

            if (Talretec.Frame.UxXml.AttributeValue.Normal.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.Normal;
            else if (Talretec.Frame.UxXml.AttributeValue.Case.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.Case;
            else if (Talretec.Frame.UxXml.AttributeValue.CaseFixed.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.CaseFixed;
            else if (Talretec.Frame.UxXml.AttributeValue.Object.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.Object;
            else if (Talretec.Frame.UxXml.AttributeValue.ObjectLeft.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.ObjectLeft;
            else if (Talretec.Frame.UxXml.AttributeValue.ObjectRight.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.ObjectRight;
            else if (Talretec.Frame.UxXml.AttributeValue.User.Equals(attribute.Value))
                return Talretec.Controls.Native.MainMenuItemStyle.User;

            return Talretec.Controls.Native.MainMenuItemStyle.Normal;
        }
      
        /// <summary>
        /// Only BottomText and IconOnly are recognized. Everything else, including a missing
        /// attribute, is RadioStyle.None.
        /// </summary>
        protected static RadioStyle ConvertRadioStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return Talretec.Controls.Widgets.RadioStyle.None;

            if (Talretec.Frame.UxXml.AttributeValue.BottomText.Equals(attribute.Value))
                return Talretec.Controls.Widgets.RadioStyle.BottomText;
            else if (Talretec.Frame.UxXml.AttributeValue.IconOnly.Equals(attribute.Value))
                return Talretec.Controls.Widgets.RadioStyle.IconOnly;

            return Talretec.Controls.Widgets.RadioStyle.None;
        }

        /// <summary>
        /// The Fill token here means ItemsAlignType.Fill, while the size converter turns the same
        /// token into -2. Unknown values are null.
        /// </summary>
        protected static ItemsAlignType? ConvertItemsAlign(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Left.Equals(attribute.Value))
                return ItemsAlignType.Left;
            if (Talretec.Frame.UxXml.AttributeValue.Fill.Equals(attribute.Value))
                return ItemsAlignType.Fill;
            if (Talretec.Frame.UxXml.AttributeValue.Right.Equals(attribute.Value))
                return ItemsAlignType.Right;

            return null;
        }

        /// <summary>
        /// Default, Radio and Scroll are the only recognized tokens. Any other text returns null.
        /// </summary>
        protected static TabHeaderStyle? ConvertTabHeaderStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Default.Equals(attribute.Value))
                return TabHeaderStyle.Default;
            if (Talretec.Frame.UxXml.AttributeValue.Radio.Equals(attribute.Value))
                return TabHeaderStyle.Radio;
            if (Talretec.Frame.UxXml.AttributeValue.Scroll.Equals(attribute.Value))
                return TabHeaderStyle.Scroll;

            return null;

        }

        /// <summary>
        /// Behaves exactly like ConvertId: the raw value, or null when the attribute or its value
        /// is missing.
        /// </summary>
        protected static string ConvertString(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            return attribute.Value;
        }

        /// <summary>
        /// A missing attribute gives null, but an unrecognized token gives typeof(string), the same
        /// as an explicit String token.
        /// </summary>
        protected static Type ConvertType(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.String.Equals(attribute.Value))
                return typeof(string);
            else if (Talretec.Frame.UxXml.AttributeValue.Data.Equals(attribute.Value))
                return typeof(Data);
            else if (Talretec.Frame.UxXml.AttributeValue.FrameworkElement.Equals(attribute.Value))
                return typeof(FrameworkElement);
            else if (Talretec.Frame.UxXml.AttributeValue.View.Equals(attribute.Value))
                return typeof(View);

            return typeof(string);
        }

        /// <summary>
        /// Only the exact True and False tokens produce a value. Anything else, such as "yes", is
        /// null, so callers can keep a default.
        /// </summary>
        protected static bool? ConvertNullableBool(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.True.Equals(attribute.Value))
                return true;
            if (Talretec.Frame.UxXml.AttributeValue.False.Equals(attribute.Value))
                return false;

            return null;
        }

        protected static double? ConvertDouble(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;
            
            // The infinity tokens are matched before numeric parsing, so they map straight to the
            // double infinities.
            if(Talretec.Frame.UxXml.AttributeValue.PositiveInfinity.Equals(attribute.Value))
                return double.PositiveInfinity;
            else if(Talretec.Frame.UxXml.AttributeValue.NegativeInfinity.Equals(attribute.Value))
                return double.NegativeInfinity;
            
            double d;
            // TryParse uses the current culture, so the decimal separator depends on machine
            // settings. For example, "12.5" gives 12.5 where '.' is the separator. Unparsable text
            // returns null instead of throwing.
            if (double.TryParse(attribute.Value, out d))
                return d;

            return null;
        }

        protected static int? ConvertInt(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            int i;
            // Only whole numbers parse: "7" gives 7, while "7.0" or "auto" gives null. There is no
            // exception and no sentinel mapping like ConvertSize has.
            if (int.TryParse(attribute.Value, out i))
                return i;

            return null;
        }

        protected static Thickness? ConvertThickness(XmlAttribute attribute, UxXmlLoader uxXmlLoader)
        {
            if (!HasValue(attribute))
                return null;


            // Parsing is delegated to the loader's converter with the invariant culture. The
            // as-cast yields null when the converter returns anything other than a Thickness.
            Thickness? thickness = uxXmlLoader.ThicknessConverter.ConvertFromInvariantString(attribute.Value) as Thickness?;
            if (thickness != null)
                return thickness.Value;
            else
                return null;
        }

        protected static DoubleCollection ConvertDoubleCollection(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            // WPF parses a space- or comma-separated list, so "1 2 3" becomes three doubles. A
            // malformed list throws rather than returning null.
            return DoubleCollection.Parse(attribute.Value);
        }

        /// <summary>
        /// attribute의 문자열을 Dock 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static Dock ConvertDock(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return Dock.None;

            // Compared with == instead of Equals. Only Left and Right are recognized, so any other
            // value, including Top or Bottom, becomes Dock.None.
            if (Talretec.Frame.UxXml.AttributeValue.Left == attribute.Value)
                return Dock.Left;
            else if (Talretec.Frame.UxXml.AttributeValue.Right == attribute.Value)
                return Dock.Right;

            //올바르지 않을시 None
            return Dock.None;
        }

        /// <summary>
        /// attribute의 문자열을 UnitType 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static UnitType? ConvertUnitType(XmlAttribute attribute)
        {
            // A missing attribute gives null. An unknown token gives UnitType.None, which cannot
            // be told apart from an explicit None token.
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.None.Equals(attribute.Value))
                return UnitType.None;
            else if (Talretec.Frame.UxXml.AttributeValue.Milimeter.Equals(attribute.Value))
                return UnitType.Milimeter;
            else if (Talretec.Frame.UxXml.AttributeValue.Centimeter.Equals(attribute.Value))
                return UnitType.Centimeter;
            else if (Talretec.Frame.UxXml.AttributeValue.Inch.Equals(attribute.Value))
                return UnitType.Inch;
            else if (Talretec.Frame.UxXml.AttributeValue.Pica.Equals(attribute.Value))
                return UnitType.Pica;
            else if (Talretec.Frame.UxXml.AttributeValue.Pixel.Equals(attribute.Value))
                return UnitType.Pixel;
            else if (Talretec.Frame.UxXml.AttributeValue.Point.Equals(attribute.Value))
                return UnitType.Point;
            else if (Talretec.Frame.UxXml.AttributeValue.Geup.Equals(attribute.Value))
                return UnitType.Geup;
            else if (Talretec.Frame.UxXml.AttributeValue.Angle.Equals(attribute.Value))
                return UnitType.Angle;
            else if (Talretec.Frame.UxXml.AttributeValue.Percentage.Equals(attribute.Value))
                return UnitType.Percentage;
            else if (Talretec.Frame.UxXml.AttributeValue.Second.Equals(attribute.Value))
                return UnitType.Second;
            else if (Talretec.Frame.UxXml.AttributeValue.Char.Equals(attribute.Value))
                return UnitType.Character;
            else if (Talretec.Frame.UxXml.AttributeValue.Twip.Equals(attribute.Value))
                return UnitType.Twip;
            else if (Talretec.Frame.UxXml.AttributeValue.Line.Equals(attribute.Value))
                return UnitType.Line;
            else if (Talretec.Frame.UxXml.AttributeValue.Time.Equals(attribute.Value))
                return UnitType.Time;

            return UnitType.None;
        }

        protected static int? ConvertIndex(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            // Parsed as a 16-bit integer like ConvertSize but without the Fit/Fill sentinels.
            // Non-numeric or out-of-range text throws instead of returning null.
            return Int16.Parse(attribute.Value); 
        }


        /// <summary>
        /// attribute의 문자열을 ShortCutMode 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static ShortCutMode ConvertShortCutMode(XmlAttribute attribute)
        {
            // Each token is compared with ==. A missing attribute and an unmatched token both give
            // ShortCutMode.None.
            if (!HasValue(attribute))
                return Talretec.Controls.ShortCutMode.None;

            if (Talretec.Frame.UxXml.AttributeValue.Default == attribute.Value)
                return Talretec.Controls.ShortCutMode.Default;
            else if (Talretec.Frame.UxXml.AttributeValue.Custom == attribute.Value)
                return Talretec.Controls.ShortCutMode.Custom;
            else if (Talretec.Frame.UxXml.AttributeValue.Edit == attribute.Value)
                return Talretec.Controls.ShortCutMode.Edit;
            else if (Talretec.Frame.UxXml.AttributeValue.Shape == attribute.Value)
                return Talretec.Controls.ShortCutMode.Shape;
            else if (Talretec.Frame.UxXml.AttributeValue.Table == attribute.Value)
                return Talretec.Controls.ShortCutMode.Table;
            else if (Talretec.Frame.UxXml.AttributeValue.Chart == attribute.Value)
                return Talretec.Controls.ShortCutMode.Chart;
            else if (Talretec.Frame.UxXml.AttributeValue.SlideShow == attribute.Value)
                return Talretec.Controls.ShortCutMode.SlideShow;
            else if (Talretec.Frame.UxXml.AttributeValue.TableEdit == attribute.Value)
                return Talretec.Controls.ShortCutMode.TableEdit;
            else if (Talretec.Frame.UxXml.AttributeValue.TableCell == attribute.Value)
                return Talretec.Controls.ShortCutMode.TableCell;
            else if (Talretec.Frame.UxXml.AttributeValue.TableTabMoveCell == attribute.Value)
                return Talretec.Controls.ShortCutMode.TableTabMoveCell;
            else if (Talretec.Frame.UxXml.AttributeValue.Equation == attribute.Value)
                return Talretec.Controls.ShortCutMode.Equation;
            else if (Talretec.Frame.UxXml.AttributeValue.Preview == attribute.Value)
                return Talretec.Controls.ShortCutMode.Preview;
            else if (Talretec.Frame.UxXml.AttributeValue.Media == attribute.Value)
                return Talretec.Controls.ShortCutMode.Media;
            else if (Talretec.Frame.UxXml.AttributeValue.Object == attribute.Value)
                return Talretec.Controls.ShortCutMode.Object;
            else if (Talretec.Frame.UxXml.AttributeValue.InTable == attribute.Value)
                return Talretec.Controls.ShortCutMode.InTable;
            else if (Talretec.Frame.UxXml.AttributeValue.Field == attribute.Value)
                return Talretec.Controls.ShortCutMode.Field;
            else if (Talretec.Frame.UxXml.AttributeValue.ShapeTalroTo == attribute.Value)
                return Talretec.Controls.ShortCutMode.ShapeTalroTo;
            else if (Talretec.Frame.UxXml.AttributeValue.NoneEdit == attribute.Value)
                return Talretec.Controls.ShortCutMode.NoneEdit;
            else if (Talretec.Frame.UxXml.AttributeValue.Launcher == attribute.Value)
                return Talretec.Controls.ShortCutMode.Launcher;
            else if (Talretec.Frame.UxXml.AttributeValue.RecordSlideShow == attribute.Value)
                return Talretec.Controls.ShortCutMode.RecordSlideShow;
            else if (Talretec.Frame.UxXml.AttributeValue.Diagram == attribute.Value)
                return Talretec.Controls.ShortCutMode.Diagram;

            return Talretec.Controls.ShortCutMode.None;
        }

        /// <summary>
        /// attribute의 문자열을 ModifierKeys 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static ModifierKeys ConvertModifiers(XmlAttribute attribute)
        {
            // A missing attribute gives ModifierKeys.None, the same as a string with no recognized
            // modifiers.
            if (!HasValue(attribute))
                return ModifierKeys.None;

            ModifierKeys modifier = ModifierKeys.None;

            // The value is split on '+' and each recognized part is OR-ed in. For example,
            // "Ctrl+Shift" gives Control|Shift, and "Ctrl+Ctrl" still gives Control.
            foreach (string modifierValue in attribute.Value.Split('+'))
            {
                // Parts that are not modifiers, such as the "S" in "Ctrl+S", map to None and add
                // nothing to the result.
                if (GetModifier(modifierValue) != ModifierKeys.None)
                    modifier |= GetModifier(modifierValue);
            }
            return modifier;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, with no trimming, so "ctrl" or " Shift" with a
        /// leading space are not recognized.
        /// </summary>
        private static ModifierKeys GetModifier(string value)
        {
            if (value == "Ctrl")
                return ModifierKeys.Control;
            else if (value == "Alt")
                return ModifierKeys.Alt;
            else if (value == "Shift")
                return ModifierKeys.Shift;
            else
                return ModifierKeys.None;
        }

        /// <summary>
        /// attribute의 문자열을 Key 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static Key ConvertKey(XmlAttribute attribute, UxXmlLoader uxXmlLoader)
        {
            // A missing attribute gives Key.None without calling the converter.
            if (!HasValue(attribute))
                return Key.None;

            try
            {
                // Any failure inside the try falls to Key.None. That includes the converter
                // rejecting the text and the unboxing cast failing on a null or non-Key result.
                return (Key)uxXmlLoader.KeyConverter.ConvertFromString(attribute.Value);
            }
            catch
            {
                return Key.None;
            }
        }

        /// <summary>
        /// attribute의 문자열을 CompatStyle 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        protected static CompatStyle ConvertCompatStyle(XmlAttribute attribute)
        {
            // Absent and unrecognized values both give CompatStyle.Disable, which makes
            // ConvertArgs ignore any arguments.
            if (!HasValue(attribute))
                return Talretec.Controls.Manager.CompatStyle.Disable;

            if (Talretec.Frame.UxXml.AttributeValue.Disable.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.Disable;
            else if (Talretec.Frame.UxXml.AttributeValue.Unsupported.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.Unsupported;
            else if (Talretec.Frame.UxXml.AttributeValue.UnsupportedCheck.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.UnsupportedCheck;
            else if (Talretec.Frame.UxXml.AttributeValue.SupportedCheck.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.SupportedCheck;
            else if (Talretec.Frame.UxXml.AttributeValue.UnsupportedChild.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.UnsupportedChild;
            else if (Talretec.Frame.UxXml.AttributeValue.SupportedChild.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.SupportedChild;
            else if (Talretec.Frame.UxXml.AttributeValue.SupportedRange.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.SupportedRange;
            else if (Talretec.Frame.UxXml.AttributeValue.SupportedColor.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.SupportedColor;
            else if (Talretec.Frame.UxXml.AttributeValue.SupportedCharCount.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.SupportedCharCount;
            else if (Talretec.Frame.UxXml.AttributeValue.MessageResult.Equals(attribute.Value))
                return Talretec.Controls.Manager.CompatStyle.MessageResult;

            return CompatStyle.Disable;
        }

        /// <summary>
        /// attribute의 문자열을 Args 으로 변환
        /// CompatStyle가 Disable 일 경우 Args를 사용하지 않기 때문에 null을 반환한다.
        /// </summary>
        /// <param name="attribute"></param> 
        /// <param name="style"></param>
        protected static object ConvertArgs(CompatStyle style, XmlAttribute attribute)
        {
            // The style must be converted first, because it decides how the argument text is read.
            // A missing attribute gives null whatever the style.
            if (!HasValue(attribute))
                return null;

            // Disable, and any style not listed below, produce no argument object.
            if (CompatStyle.Disable.Equals(style))
                return null;
            else if (CompatStyle.UnsupportedChild.Equals(style))
                return Int32Collection.Parse(attribute.Value);
            else if (CompatStyle.SupportedChild.Equals(style))
                return Int32Collection.Parse(attribute.Value);
            else if (CompatStyle.SupportedRange.Equals(style))
                return DoubleCollection.Parse(attribute.Value);
            else if (CompatStyle.SupportedColor.Equals(style))
                return (Color)ColorConverter.ConvertFromString(attribute.Value);
            else if (CompatStyle.SupportedCharCount.Equals(style))
                return Int32.Parse(attribute.Value);

            return null;
        }
        
        /// <summary>
        /// attribute의 문자열을 Color 으로 변환
        /// </summary>
        /// <param name="attribute"></param>
        protected static Color? ConvertColor(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            // WPF accepts named colors and hex forms: "#FF0000" is opaque red and "Red" works too.
            // An unrecognized string throws instead of returning null.
            return (Color)ColorConverter.ConvertFromString(attribute.Value);
        }

        /// <summary>
        /// XmlAttribute의 유효성 검사
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static bool HasValue(XmlAttribute attribute)
        {
            // An empty string counts as a value, so converters receive "" and decide for
            // themselves. Only a null attribute or a null Value is treated as absent.
            if (attribute == null || attribute.Value == null)
                return false;

            return true;
        }

        /// <summary>
        /// attribute의 문자열을 ScrollBarVisibility로 변환
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected static ScrollBarVisibility? ConvertScrollBarVisibility(XmlAttribute attribute)
        {
            // The WPF ScrollBarVisibility, aliased at the top. Unrecognized tokens and missing
            // attributes both give null.
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.Auto.Equals(attribute.Value))
                return ScrollBarVisibility.Auto;
            if (Talretec.Frame.UxXml.AttributeValue.Disabled.Equals(attribute.Value))
                return ScrollBarVisibility.Disabled;
            if (Talretec.Frame.UxXml.AttributeValue.Visible.Equals(attribute.Value))
                return ScrollBarVisibility.Visible;
            if (Talretec.Frame.UxXml.AttributeValue.Hidden.Equals(attribute.Value))
                return ScrollBarVisibility.Hidden;

            return null;
        }

        /// <summary>
        /// A missing attribute gives null, while an unrecognized token gives
        /// DialogSerializeStyle.None, the same as an explicit None.
        /// </summary>
        protected static DialogSerializeStyle? ConvertDialogSerializeStyle(XmlAttribute attribute)
        {
            if (!HasValue(attribute))
                return null;

            if (Talretec.Frame.UxXml.AttributeValue.None.Equals(attribute.Value))
                return DialogSerializeStyle.None;
            if (Talretec.Frame.UxXml.AttributeValue.Once.Equals(attribute.Value))
                return DialogSerializeStyle.Once;
            if (Talretec.Frame.UxXml.AttributeValue.PositionAndSize.Equals(attribute.Value))
                return DialogSerializeStyle.PositionAndSize;
            if (Talretec.Frame.UxXml.AttributeValue.SizeOnly.Equals(attribute.Value))
                return DialogSerializeStyle.SizeOnly;
            if (Talretec.Frame.UxXml.AttributeValue.PositionOnly.Equals(attribute.Value))
                return DialogSerializeStyle.PositionOnly;
            if (Talretec.Frame.UxXml.AttributeValue.Dynamic.Equals(attribute.Value))
                return DialogSerializeStyle.Dynamic;

            return DialogSerializeStyle.None;
        }
        #endregion

        protected Talretec.Foundation.UI.Addin.AddinAdapter GetAddinAdapter(XmlNode node)
        {
            // Without an addin manager there is no adapter, whatever the node says.
            if(FrameEngine.AddinManager == null)
                return null;

            // XmlNode.Attributes returns null for an attribute that is not present, so a node
            // without an addin id falls through to null.
            string addinId = ConvertString(node.Attributes[AttributeName.AddinId]);
            if (string.IsNullOrEmpty(addinId) == false)
                return FrameEngine.AddinManager.AddinAdapters[addinId];

            return null;
        }

        protected void SetCommand(Widget widget, XmlNode node)
        {
            // The command named by the Command attribute is resolved first. That result decides
            // whether the addin fallback below may replace it.
            widget.CommandRef = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));

            string actorMethod = ConvertString(node.Attributes[AttributeName.Actor]);
            string updaterMethod = ConvertString(node.Attributes[AttributeName.Updater]);

            // Neither actor nor updater named means no addin lookup and no updater change.
            if (!string.IsNullOrEmpty(actorMethod) || !string.IsNullOrEmpty(updaterMethod))
            {
                Talretec.Foundation.UI.Addin.AddinAdapter addinAdapter = GetAddinAdapter(node);

                // An addin command built from the actor and updater names is used only when no
                // command was resolved by name.
                if (widget.CommandRef == null && addinAdapter != null)
                    widget.CommandRef = addinAdapter.GetAddinCommand(actorMethod, updaterMethod);

                // The updater is looked up separately and attached only when the manager finds it.
                // An unknown name leaves widget.Updater as it was.
                if(string.IsNullOrEmpty(updaterMethod) == false)
                {
                    IUpdater updater = FrameEngine.ControlEngine.UpdaterManager.GetAt(updaterMethod);
                    if (updater != null)
                        widget.Updater = updater;
                }
            }
        }

        /// <summary>
        /// Convenience overload that discards the resolved string id.
        /// </summary>
        protected string GetCaption(XmlNode node, XmlAttribute captionAttr, ContainerType containerType = ContainerType.None, Command command = null)
        {
            string id;
            return GetCaption(node, captionAttr, containerType, command, out id);
        }
        protected string GetCaption(XmlNode node, XmlAttribute captionAttr, ContainerType containerType, Command command, out string id)
        {
            // An absent attribute becomes a null captionId, which lets the command caption apply.
            // An attribute holding "" stays "" and is returned as the caption, skipping the
            // command fallback.
            string captionId = (HasValue(captionAttr)) ? captionAttr.Value : null;
            return GetCaption(node, captionId, containerType, command, out id);
        }


        /// <summary>
        /// Same as the first overload but with the caption id already extracted as text.
        /// </summary>
        protected string GetCaption(XmlNode node, string captionId, ContainerType containerType = ContainerType.None, Command command = null)
        {
            string id;
            return GetCaption(node, captionId, containerType, command, out id);
        }

        /// <summary>
        /// Every caption overload ends here. The out id is set on every path, either to the
        /// resolved string id or to the literal caption.
        /// </summary>
        protected string GetCaption(XmlNode node, string captionId, ContainerType containerType, Command command, out string id)
        {
            // With no caption id, a command that has a caption supplies both the text and its
            // StringId. With no command either, the method returns null with a null id.
            if (captionId == null && command != null && command.Caption != null)
            {
                id = command.StringId;
                return command.Caption;
            }

            // A braced id such as "{Open}" is a string-table key "Open". "{}" is too short and is
            // returned literally.
            if (captionId != null && captionId.Length > 2 && captionId[0] == '{' && captionId[captionId.Length - 1] == '}')
            {
                Talretec.Foundation.UI.Addin.AddinAdapter addinAdapter = GetAddinAdapter(node);

                // When the node names an addin, its own string table is asked first, and a null
                // answer falls through to the shared string manager.
                if (addinAdapter != null) 
                {
                    id = captionId.Substring(1, captionId.Length - 2);
                    string addinCaption = addinAdapter.GetString(id);

                    if (addinCaption != null)
                        return addinCaption;
                }
                id = captionId.Substring(1, captionId.Length - 2);
                // The shared string manager resolves the stripped key, passing the container type.
                return FrameEngine.ControlEngine.StringManager.GetString(id, containerType, false);
            }

            // Any other text is the caption itself and doubles as its id.
            id = captionId;

            return captionId;
        }

        protected Image GetImage(XmlNode node, XmlAttribute imageAttr, ref bool isChangedSmallImage, Command command = null, bool? isSmall = null)
        {
            // Passes isSmall through, which defaults to null here. ConvertImageId treats null as
            // large, so a braced command reference picks the command's LargeImage, and an unknown
            // command gives a null name, which sends the other overload to its command fallback.
            return GetImage(node, ConvertImageId(imageAttr, isSmall), ref isChangedSmallImage, command, isSmall);
        }

        protected Image GetImage(XmlNode node, string imageFileName, ref bool isChangedSmallImage, Command command = null, bool? isSmall = null)
        {
            // Addin images take priority when the node names an addin adapter.
            Talretec.Foundation.UI.Addin.AddinAdapter addinAdapter = GetAddinAdapter(node);

            if (addinAdapter != null && imageFileName != null)
            {
                Image addinImage = null;

                // Names with the sm_, lg_, dlg_ or ws_ prefixes are tried in the shared image
                // manager first, then in the addin itself.
                if (imageFileName.StartsWith("sm_") || imageFileName.StartsWith("lg_") || imageFileName.StartsWith("dlg_") || imageFileName.StartsWith("ws_"))
                    addinImage = FrameEngine.ControlEngine.ImageManager.GetImage(imageFileName);
                if (addinImage == null)
                    addinImage = addinAdapter.GetImage(imageFileName);
                // An addin hit returns at once and leaves isChangedSmallImage exactly as the
                // caller passed it, since the reset below is not reached.
                if (addinImage != null)
                    return addinImage;
            }

            // From here the flag reports only whether the large image had to be replaced by the
            // small one.
            isChangedSmallImage = false;

            if (imageFileName == null)
            {
                if (command == null)
                    return null;

                // Only an explicit false counts as large here. A null isSmall takes the
                // small-first branch, unlike ConvertImageId, where null means large.
                if (isSmall == false)
                {
                    Image image = FrameEngine.ControlEngine.ImageManager.GetImage(command.LargeImage);
                    if (image == null)
                    {
                        // When the command has no usable large image, the small one is used and
                        // the flag tells the caller it got a smaller picture.
                        image = FrameEngine.ControlEngine.ImageManager.GetImage(command.SmallImage);
                        if (image != null)
                            isChangedSmallImage = true;
                    }
                    return image;
                }
                else
                {
                    // Small first, then large as a fallback. The flag stays false even when the
                    // large image is used.
                    return FrameEngine.ControlEngine.ImageManager.GetImage(command.SmallImage) ??
                           FrameEngine.ControlEngine.ImageManager.GetImage(command.LargeImage);
                }
            }
            else if (imageFileName == "")
                return null;
            else
                return FrameEngine.ControlEngine.ImageManager.GetImage(imageFileName);
        }

        protected static DateTime? GetDateTime(XmlAttribute dateTimeAttr, Command command = null)
        {
            // Only a null attribute yields null. An empty or malformed value reaches
            // Convert.ToDateTime, which throws FormatException.
            if (dateTimeAttr == null)
                return null;

            // Parsing follows the current culture, so the accepted date order depends on machine
            // settings.
            return Convert.ToDateTime(dateTimeAttr.Value);
        }

        protected Image GetHelpImage(string imageFileName)
        {
            // Null or empty names return null without a lookup. Otherwise the image is fetched
            // from the help category rather than the default one.
            if (string.IsNullOrEmpty(imageFileName) == false)
                return FrameEngine.ControlEngine.ImageManager.GetImage(imageFileName, ImageCategory.Help);

            return null;
        }

        protected void SetLazyViewInfo(ILazyView view, string xmlText)
        {
            // The view receives the loader's lazy-view creator together with the raw XML text.
            // Nothing is parsed at this point.
            view.LazyViewCreater = FrameEngine.UxXmlLoader.LazyViewLoader;
            view.XmlText = xmlText;
        }

        public static bool IsIgnoringNode(XmlNode node)
        {
            // Comment and text nodes are skipped when walking children. Whitespace, CDATA and
            // other node types are not matched here and return false.
            if (node.NodeType == XmlNodeType.Comment ||
                node.NodeType == XmlNodeType.Text)
                return true;

            return false;
        }

    }
}
