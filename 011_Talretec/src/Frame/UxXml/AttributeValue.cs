using System;

namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// Value of UxXml attribute
    /// </summary>
    public static class AttributeValue
    {
        /// <summary>
        /// angle
        /// </summary>
        public static readonly string Angle = "angle";

        /// <summary>
        /// auto
        /// </summary>
        public static readonly string Auto = "auto";

        /// <summary>
        /// bold
        /// </summary>
        public static readonly string Bold = "bold";
        
        /// <summary>
        /// bottom
        /// </summary>
        public static readonly string Bottom = "bottom";

        /// <summary>
        /// bottomText
        /// </summary>
        public static readonly string BottomText = "bottomText";

        /// <summary>
        /// case
        /// </summary>
        public static readonly string Case = "case";

        /// <summary>
        /// caseFixed
        /// </summary>
        public static readonly string CaseFixed = "caseFixed";

        /// <summary>
        /// canResize
        /// </summary>
        public static readonly string CanResize = "canResize";

        /// <summary>
        /// canMinimize
        /// </summary>
        public static readonly string CanMinimize = "canMinimize";

        /// <summary>
        /// center
        /// </summary>
        public static readonly string Center = "center";

        /// <summary>
        /// cm
        /// </summary>
        public static readonly string Centimeter = "cm";

        /// <summary>
        /// char
        /// </summary>
        public static readonly string Char = "char";

        /// <summary>
        /// chart
        /// </summary>
        public static readonly string Chart = "chart";

        /// <summary>
        /// checkableTextOnly
        /// </summary>
        public static readonly string CheckableTextOnly = "checkableTextOnly";

        /// <summary>
        /// collapse
        /// </summary>
        public static readonly string Collapse = "collapse";

        /// <summary>
        /// combo
        /// </summary>
        public static readonly string Combo = "combo";

        /// <summary>
        /// command
        /// </summary>
        public static readonly string Command = "command";

        /// <summary>
        /// content
        /// </summary>
        public static readonly string Content = "content";

        /// <summary>
        /// custom
        /// </summary>
        public static readonly string Custom = "custom";

        /// <summary>
        /// data
        /// </summary>
        public static readonly string Data = "data";

        /// <summary>
        /// default
        /// </summary>
        public static readonly string Default = "default";

        /// <summary>
        /// diagram
        /// </summary>
        public static readonly string Diagram = "diagram";

        /// <summary>
        /// disabled
        /// </summary>
        public static readonly string Disabled = "disabled";

        /// <summary>
        /// dontcare
        /// </summary>
        public static readonly string Dontcare = "dontcare";

        /// <summary>
        /// dynamic
        /// </summary>
        public static readonly string Dynamic = "dynamic";

        /// <summary>
        /// edit
        /// </summary>
        public static readonly string Edit = "edit";

        /// <summary>
        /// eqaution
        /// </summary>
        public static readonly string Equation = "eqaution";

        /// <summary>
        /// extended
        /// </summary>
        public static readonly string Extended = "extended";

        /// <summary>
        /// false
        /// </summary>
        public static readonly string False = "false";

        /// <summary>
        /// fill
        /// </summary>
        public static readonly string Fill = "fill";

        /// <summary>
        /// fit
        /// </summary>
        public static readonly string Fit = "fit";

        /// <summary>
        /// flat
        /// </summary>
        public static readonly string Flat = "flat";

        /// <summary>
        /// frameworkElement
        /// </summary>
        public static readonly string FrameworkElement = "frameworkElement";

        /// <summary>
        /// freeIconText
        /// </summary>
        public static readonly string FreeIconText = "freeIconText";

        /// <summary>
        /// geup
        /// </summary>
        public static readonly string Geup = "geup";

        /// <summary>
        /// hanja
        /// </summary>
        public static readonly string Hanja = "hanja";

        /// <summary>
        /// hidden
        /// </summary>
        public static readonly string Hidden = "hidden";

        /// <summary>
        /// hide
        /// </summary>
        public static readonly string Hide = "hide";

        /// <summary>
        /// iconOnly
        /// </summary>
        public static readonly string IconOnly = "iconOnly";

        /// <summary>
        /// iconText
        /// </summary>
        public static readonly string IconText = "iconText";

        /// <summary>
        /// iconTextUnderline
        /// </summary>
        public static readonly string IconTextUnderline = "iconTextUnderline";

        /// <summary>
        /// checkableIconText
        /// </summary>
        public static readonly string CheckableIconText = "checkableIconText";
        
        /// <summary>
        /// iconTextDesc
        /// </summary>
        public static readonly string IconTextDesc = "iconTextDesc";

        /// <summary>
        /// inch
        /// </summary>
        public static readonly string Inch = "inch";

        /// <summary>
        /// indent
        /// </summary>
        public static readonly string Indent = "indent";

        /// <summary>
        /// last
        /// </summary>
        public static readonly string Last = "last";

        /// <summary>
        /// large
        /// </summary>
        public static readonly string Large = "large";

        /// <summary>
        /// largeIconText
        /// </summary>
        public static readonly string LargeIconText = "largeIconText";

        /// <summary>
        /// launcher
        /// </summary>
        public static readonly string Launcher = "launcher";

        /// <summary>
        /// startPageBottomText
        /// </summary>
        public static readonly string StartPageBottomText = "startPageBottomText";

        /// <summary>
        /// left
        /// </summary>
        public static readonly string Left = "left";

        /// <summary>
        /// line
        /// </summary>
        public static readonly string Line = "line";

        /// <summary>
        /// noResize
        /// </summary>
        public static readonly string NoResize = "noResize";

        /// <summary>
        /// media
        /// </summary>
        public static readonly string Media = "media";

        /// <summary>
        /// middle
        /// </summary>
        public static readonly string Middle = "middle";

        /// <summary>
        /// mm
        /// </summary>
        public static readonly string Milimeter = "mm";

        /// <summary>
        /// multiple
        /// </summary>
        public static readonly string Multiple = "multiple";

        /// <summary>
        /// negativeInfinity
        /// </summary>
        public static readonly string NegativeInfinity = "negativeInfinity";

        /// <summary>
        /// none
        /// </summary>
        public static readonly string None = "none";

        /// <summary>
        /// noneEdit
        /// </summary>
        public static readonly string NoneEdit = "noneEdit";

        /// <summary>
        /// normal
        /// </summary>
        public static readonly string Normal = "normal";

        /// <summary>
        /// object
        /// </summary>
        public static readonly string Object = "object";

        /// <summary>
        /// objectLeft
        /// </summary>
        public static readonly string ObjectLeft = "objectLeft";

        /// <summary>
        /// objectRight
        /// </summary>
        public static readonly string ObjectRight = "objectRight";

        /// <summary>
        /// once
        /// </summary>
        public static readonly string Once = "once";

        /// <summary>
        /// onlyResize
        /// </summary>
        public static readonly string OnlyResize = "onlyResize";

        /// <summary>
        /// %
        /// </summary>
        public static readonly string Percentage = "%";

        /// <summary>
        /// pica
        /// </summary>
        public static readonly string Pica = "pica";

        /// <summary>
        /// px
        /// </summary>
        public static readonly string Pixel = "px";

        /// <summary>
        /// pt
        /// </summary>
        public static readonly string Point = "pt";

        /// <summary>
        /// positionAndSize
        /// </summary>
        public static readonly string PositionAndSize = "positionAndSize";

        /// <summary>
        /// positionOnly
        /// </summary>
        public static readonly string PositionOnly = "positionOnly";

        /// <summary>
        /// positiveInfinity
        /// </summary>
        public static readonly string PositiveInfinity = "positiveInfinity";

        /// <summary>
        /// preview
        /// </summary>
        public static readonly string Preview = "preview";

        /// <summary>
        /// right
        /// </summary>
        public static readonly string Right = "right";

        /// <summary>
        /// second
        /// </summary>
        public static readonly string Second = "second";

        /// <summary>
        /// sizeOnly
        /// </summary>
        public static readonly string SizeOnly = "sizeOnly";

        /// <summary>
        /// shape
        /// </summary>
        public static readonly string Shape = "shape";

        /// <summary>
        /// sthapeTalroTo
        /// </summary>
        public static readonly string ShapeTalroTo = "shapeTalroTo";

        /// <summary>
        /// show
        /// </summary>
        public static readonly string Show = "show";

        /// <summary>
        /// slideShow
        /// </summary>
        public static readonly string SlideShow = "slideShow";

        /// <summary>
        /// single
        /// </summary>
        public static readonly string Single = "single";

        /// <summary>
        /// small
        /// </summary>
        public static readonly string Small = "small";

        /// <summary>
        /// symbol
        /// </summary>
        public static readonly string Symbol = "symbol";

        /// <summary>
        /// recentSymbol
        /// </summary>
        public static readonly string RecentSymbol = "recentSymbol";

        /// <summary>
        /// recordSlideShow
        /// </summary>
        public static readonly string RecordSlideShow = "recordSlideShow";

        /// <summary>
        /// string
        /// </summary>
        public static readonly string String = "string";

        /// <summary>
        /// table
        /// </summary>
        public static readonly string Table = "table";

        /// <summary>
        /// tableCell
        /// </summary>
        public static readonly string TableCell = "tableCell";

        /// <summary>
        /// tableEdit
        /// </summary>
        public static readonly string TableEdit = "tableEdit";

        /// <summary>
        /// tableTabMoveCell
        /// </summary>
        public static readonly string TableTabMoveCell = "tableTabMoveCell";

        /// <summary>
        /// textOnly
        /// </summary>
        public static readonly string TextOnly = "textOnly";

        /// <summary>
        /// title
        /// </summary>
        public static readonly string Title = "title";

        /// <summary>
        /// top
        /// </summary>
        public static readonly string Top = "top";

        /// <summary>
        /// translation
        /// </summary>
        public static readonly string Translation = "translation";

        /// <summary>
        /// true
        /// </summary>
        public static readonly string True = "true";

        /// <summary>
        /// twip
        /// </summary>
        public static readonly string Twip = "twip";

        /// <summary>
        /// twoPart
        /// </summary>
        public static readonly string TwoPart = "twoPart";

        /// <summary>
        /// user
        /// </summary>
        public static readonly string User = "user";

        /// <summary>
        /// uniform
        /// </summary>
        public static readonly string Uniform = "uniform";

        /// <summary>
        /// InTable
        /// </summary>
        public static readonly string InTable = "inTable";

        /// <summary>
        /// Field
        /// </summary>
        public static readonly string Field = "field";

        /// <summary>
        /// Time
        /// </summary>
        public static readonly string Time = "time";

        /// <summary>
        /// visible
        /// </summary>
        public static readonly string Visible = "visible";

        /// <summary>
        /// view
        /// </summary>
        public static readonly string View = "view";

        /// <summary>
        /// radio
        /// </summary>
        public static readonly string Radio = "radio";

        /// <summary>
        /// scroll
        /// </summary>
        public static readonly string Scroll = "scroll";

        /// <summary>
        /// disable
        /// </summary>
        public static readonly string Disable = "disable";

        /// <summary>
        /// unsupported
        /// </summary>
        public static readonly string Unsupported = "unsupported";

        /// <summary>
        /// unsupportedCheck
        /// </summary>
        public static readonly string UnsupportedCheck = "unsupportedCheck";

        /// <summary>
        /// supportedCheck
        /// </summary>
        public static readonly string SupportedCheck = "supportedCheck";

        /// <summary>
        /// unsupportedChild
        /// </summary>
        public static readonly string UnsupportedChild = "unsupportedChild";

        /// <summary>
        /// supportedChild
        /// </summary>
        public static readonly string SupportedChild = "supportedChild";

        /// <summary>
        /// unsupportedRange
        /// </summary>
        public static readonly string UnsupportedRange = "unsupportedRange";

        /// <summary>
        /// supportedRange
        /// </summary>
        public static readonly string SupportedRange = "supportedRange";

        /// <summary>
        /// supportedColor
        /// </summary>
        public static readonly string SupportedColor = "supportedColor";

        /// <summary>
        /// unsupportedChar
        /// </summary>
        public static readonly string UnsupportedChar = "unsupportedChar";

        /// <summary>
        /// supportedChar
        /// </summary>
        public static readonly string SupportedChar = "supportedChar";

        /// <summary>
        /// supportedCharCount
        /// </summary>
        public static readonly string SupportedCharCount = "supportedCharCount";

        /// <summary>
        /// messageResult
        /// </summary>
        public static readonly string MessageResult = "messageResult";

        /// <summary>
        /// web
        /// </summary>
        public static readonly string Web = "web";

        /// <summary>
        /// webInstall
        /// </summary>
        public static readonly string WebInstall = "webInstall";

        /// <summary>
        /// dll
        /// </summary>
        public static readonly string Dll = "dll";

        /// <summary>
        /// read
        /// </summary>
        public static readonly string Read = "read";

        /// <summary>
        /// readWrite
        /// </summary>
        public static readonly string ReadWrite = "readWrite";

        /// <summary>
        /// write
        /// </summary>
        public static readonly string Write = "write";

        /// <summary>
        /// workspace
        /// </summary>
        public static readonly string Workspace = "workspace";

        /// <summary>
        /// dialog
        /// </summary>
        public static readonly string Dialog = "dialog";

        /// <summary>
        /// submenu
        /// </summary>
        public static readonly string Submenu = "submenu";

        /// <summary>
        /// script
        /// </summary>
        public static readonly string Script = "script";
    }
}
