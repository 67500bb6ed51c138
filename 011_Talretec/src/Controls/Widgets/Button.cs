/*
 * Wraps a native ButtonImpl, created lazily inside an ImplHolder, as a widget that can act as a
 * plain button, a toggle, a radio-style group member or a submenu host. Most properties forward to
 * the ButtonImpl returned by GetImpl, which builds the holder and hooks the native events on first
 * use. The Caption and Mnemonic setters strip '&' markers and rebuild the rendered caption and the
 * generated tooltip. A click runs impl_Commanding and then OnCommanding, which flips the check
 * state, hands the command to an enclosing ICommandChangeable ancestor and finally calls the base
 * handler. ToButton and ToMenuItem wrap the ButtonImpl in a ButtonMenuImpl, or unwrap it, and
 * Dispose unhooks the events and releases the holder once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Util;
using Talretec.Controls.Views;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    public class Button : MenuItemBase, ITalretecButton, ITalretecWidget, ITalretecView, ITalretecSelectEditable, ITalretecSelectable, ITalretecCommanding, ICommandChangeable, IInputCheckKeyEvent
    {
        /// <summary>
        /// Created by the first GetHolder call and set back to null by Dispose; every GetImpl call
        /// goes through it.
        /// </summary>
        private ImplHolder holder = null;
        
        /// <summary>
        /// Reused by MakeToolTip on each call; set to null on Dispose, after which MakeToolTip
        /// returns null.
        /// </summary>
        private StringBuilder tooltipBuilder = new StringBuilder();
        /// <summary>
        /// Tooltip text set through ToolTip; while it is null the tooltip is generated from
        /// caption, shortcut and mnemonic, and setting Caption regenerates it.
        /// </summary>
        private string toolTip;
        private bool disposed = false;

        public override string Caption
        {
            get
            {
                return base.Caption;
            }
            set
            {
                // Only text containing at least one '&' is rewritten; other captions, including
                // null and empty ones, pass to the base unchanged.
                if (value != null && 1 <= value.Length && 0 <= value.IndexOf("&"))
                {
                    // First form is a parenthesised marker such as "(&O)". For "Open(&O)" with no
                    // Mnemonic set, Mnemonic becomes "O" and the caption becomes "Open";
                    // UpdateRenderCaption adds the marker back for submenus.
                    Match match = Regex.Match(value, "[(][&][a-zA-Z0-9][)]");
                    if (match.Success == true)
                    {
                        if (Mnemonic == null)
                        {
                            // Substring(2, 1) takes the character after "(&". A Mnemonic that is
                            // already set is kept, so an explicit value wins over the marker in
                            // the caption.
                            Mnemonic = match.Value.Substring(2, 1);
                        }
                        // Replace removes every occurrence of the matched marker, not only the
                        // first.
                        value = value.Replace(match.Value, "");
                    }
                    else
                    {
                        // Second form is an inline "&X". For "&Save" with no Mnemonic set, the
                        // match is "&S", Mnemonic becomes "S" and the marker is replaced by the
                        // current Mnemonic, giving "Save".
                        match = Regex.Match(value, "[&][a-zA-Z0-9]");
                        if (match.Success == true)
                        {
                            if (Mnemonic == null)
                            {
                                Mnemonic = match.Value.Substring(1, 1);
                            }
                            value = value.Replace(match.Value, Mnemonic);
                        }
                    }

                    // 연속된 &이 출력되는 문제를 해결하기 위해.
                    for (int i = value.Length - 1; i >= 0; --i)
                    {
                        // Scanning backwards keeps indices still to be visited valid after a
                        // Remove. An '&' followed by a space survives ("A & B" stays as it is);
                        // any other '&', including one at the end, is dropped, so "A&&" becomes
                        // "A".
                        if (value[i] == '&')
                        {
                            if (i + 1 >= value.Length || value[i + 1] != ' ')
                            {
                                value = value.Remove(i, 1);
                            }
                        }
                    }
                }
                
                // The base stores the cleaned text; UpdateRenderCaption derives the on-screen
                // string from it, so it must run after this assignment.
                base.Caption = value;
                UpdateRenderCaption();

                // An explicitly set tooltip is left alone; only a generated one follows the new
                // caption.
                if (toolTip == null)
                {
                    UpdateToolTip();
                }
            }
        }

        /// <summary>
        /// Tri-state: when the native control is in its don't-care state the getter reports null,
        /// whatever the stored check value is.
        /// </summary>
        public override bool? IsChecked
        {
            get
            {
                if (GetImpl().IsDontCare)
                {
                    return null;
                }
                return base.IsChecked;
            }
            set
            {
                // IsEventLock is true for the whole setter; OnCommanding reads it and skips
                // handing the command to an ICommandChangeable ancestor while it is set.
                IsEventLock = true;
                // Checking a hidden button makes it visible first; unchecking it or setting null
                // leaves visibility as it is.
                if (value != null && value == true && Visibility != AttrType.Visibility.Visible)
                {
                    Visibility = AttrType.Visibility.Visible;
                }
                // A definite value also clears don't-care; null only raises don't-care and leaves
                // the native IsChecked as it was.
                if (value != null)
                {
                    GetImpl().IsChecked = (bool)value == true;
                    GetImpl().IsDontCare = false;                    
                }
                else
                {
                    GetImpl().IsDontCare = true;
                }

                // Group members behave like radio buttons: checking one sets every other Button
                // under the same IWidgetCollection parent to false. The siblings' setters only
                // loop when they receive true, so this does not recurse.
                if (IsGroup && value != null && (bool)value == true)
                {
                    IList<Button> siblings = GetSiblings();
                    if (siblings != null)
                    {
                        foreach (Button sibling in siblings)
                        {
                            if (sibling != this) 
                            {
                                sibling.IsChecked = false;
                            }
                        }
                    }
                }
                IsEventLock = false;
            }
        }

        /// <summary>
        /// Read by ToButton to decide whether the button needs a ButtonMenuImpl wrapper, and by
        /// GetMnemonicPopup to choose the popup anchor.
        /// </summary>
        public Talretec.Controls.Native.ButtonStyle ButtonStyle
        {
            get
            {
                return GetImpl().ButtonStyle;
            }
            set
            {
                GetImpl().ButtonStyle = value;
            }
        }

        /// <summary>
        /// Decides the tooltip text, caption rendering, fallback images, compatibility tooltips and
        /// the source type reported to the ActorManager.
        /// </summary>
        public ContainerType ContainerType
        {
            get
            {
                return GetImpl().ContainerType;
            }
            set
            { 
                GetImpl().ContainerType = value;
            }
        }

        /// <summary>
        /// Stored on the native control; CalcSubmenuResizeType treats All and HeightWithScroll as
        /// fixed once set.
        /// </summary>
        public ResizeType SubmenuResizeType
        {
            get 
            {
                return GetImpl().SubmenuResizeType; 
            }
            set
            {
                GetImpl().SubmenuResizeType = value;
            }
        }

        /// <summary>
        /// Maps to native visibility: true gives Visible, false gives Collapsed and null stays
        /// null. On reading, any non-null value other than Visible returns false.
        /// </summary>
        public bool? CaptionVisibility
            {
                get
                {
                    if(GetImpl().CaptionVisibility == null)
                        return null;
                    return GetImpl().CaptionVisibility == System.Windows.Visibility.Visible ? true : false;
                }
                set
                {
                    if (value == null)
                    {
                        GetImpl().CaptionVisibility = null;
                        return;
                    }
                    GetImpl().CaptionVisibility = (bool)value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }

        /// <summary>
        /// Only Visible reads as true, so Hidden and Collapsed both return false; setting false
        /// collapses the image.
        /// </summary>
        public bool ImageVisibility
        {
            get
            {
            if (GetImpl().ImageVisibility == System.Windows.Visibility.Visible)
            {
                return true;
            }
            else
            {
                return false;
            }
            }

            set
            {
                GetImpl().ImageVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Write-only from outside; UpdateToolTip fills it from the frame site and MakeToolTip
        /// appends it in angle brackets.
        /// </summary>
        public string Shortcut
        {
            private get
            {
                return GetImpl().Shortcut;
            }
            set
            {
                GetImpl().Shortcut = value;
            }
        }

        /// <summary>
        /// When true, OnCommanding passes this button's command and image to the nearest ancestor
        /// that implements ICommandChangeable.
        /// </summary>
        public bool IsCommandChangeable
        {
            private get; set;
        }

        /// <summary>
        /// With a submenu, enables the path in Update that derives expander state from
        /// IsSubmenuCommandEnabled; for a button with a command it also stops the IsEnabled setter
        /// from touching the expander.
        /// </summary>
        public bool IsAutoPopupEnabled {get; set;}

        /// <summary>
        /// Turning this on copies the current XmlText into XmlTextBackup; impl_RequestFloatingPopup
        /// later builds the floating popup from that copy.
        /// </summary>
        public bool IsFloatingPopup
        {
            get
            {
                return GetImpl().IsFloatingPopup;
            }
            set
            {
                GetImpl().IsFloatingPopup = value;
                if (value == true)
                {
                    XmlTextBackup = XmlText;
                }
            }
        }

        /// <summary>
        /// Kept in step by the XmlText setter while IsFloatingPopup is on; cleared by Dispose.
        /// </summary>
        public string XmlTextBackup { get; set; }

        /// <summary>
        /// Maps to the native HorizontalContentAlignment through AttrConverterUtil; Init sets it to
        /// Left.
        /// </summary>
        public AttrType.HorizAlign CaptionHorizAlign
        {
            get
            {
                return AttrConverterUtil.Convert(GetImpl().HorizontalContentAlignment);
            }
            set
            {
                GetImpl().HorizontalContentAlignment = AttrConverterUtil.Convert(value);
            }
        }

        /// <summary>
        /// Maps to the native ContentAlignment through AttrConverterUtil, separate from the caption
        /// alignment.
        /// </summary>
        public AttrType.HorizAlign ContentHorizAlign
        {
            get
            {
                return AttrConverterUtil.Convert(GetImpl().ContentAlignment);
            }

            set
            {
                GetImpl().ContentAlignment = AttrConverterUtil.Convert(value);
            }
        }

        public bool? BorderVisibility
        {
            get
            {
                return GetImpl().BorderVisibility;
            }
            set
            {
                GetImpl().BorderVisibility = value;
            }
        }

        /// <summary>
        /// Turns on radio-group behaviour in the IsChecked setter, SelectedIndex, DoMnemonic and
        /// impl_Commanding.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return GetImpl().IsGroup;
            }
            set
            {
                GetImpl().IsGroup = value;
            }
        }

        /// <summary>
        /// When true, OnCommanding flips the check state on each command, and SetCheckState accepts
        /// calls only for toggles.
        /// </summary>
        public bool IsToggle
        {
            get
            {
                return GetImpl().IsToggle;
            }
            set
            {
                GetImpl().IsToggle = value;
            }
        }

        /// <summary>
        /// Re-renders the caption so "..." appears or disappears for the containers that show it;
        /// the CommandRef setter turns it on for dialog actors.
        /// </summary>
        public bool IsElipsis
        {
            get
            {
                return GetImpl().IsElipsis;
            }
            set
            {
                GetImpl().IsElipsis = value;
                UpdateRenderCaption();
            }
        }

        public string ToolTip
        {
            get
            {
                // The first read of a null tooltip generates text and stores it through the
                // setter, so a non-null result then counts as explicit and later Caption changes
                // no longer regenerate it.
                if (toolTip == null)
                {
                    ToolTip = MakeToolTip();
                }
                object tip = GetImpl().ToolTip;
                return tip != null ? tip.ToString() : null;
            }
            set
            {
                // Storing null clears the explicit tooltip, and the Caption setter then generates
                // one again.
                toolTip = value;
                if (value == null)
                {
                    GetImpl().ToolTip = null;
                }
                GetImpl().ToolTip = value;
            }
        }

        public FontWeight FontWeight
        {
            get
            {
                return GetImpl().FontWeight;
            }
            set
            {
                GetImpl().FontWeight = value;
            }
        }

        /// <summary>
        /// Builds the generated tooltip. Caption "Open", Shortcut "Ctrl+O", Submenu container and
        /// IsElipsis give "Open &lt;Ctrl+O&gt;..."; a SubmenuPanel adds " (M)" with the mnemonic
        /// instead. A null or empty caption gives null.
        /// </summary>
        private string MakeToolTip()
        {
            if (tooltipBuilder == null)
            {
                return null;
            }

            // Clears text left over from the previous call before appending.
            tooltipBuilder.Remove(0, tooltipBuilder.Length);

            if (Caption != null)
            {
                tooltipBuilder.Append(Caption);

                if (Shortcut != null)
                {
                    tooltipBuilder.AppendFormat(" <{0}>", Shortcut);
                }

                if (this.ContainerType == Talretec.Controls.ContainerType.Submenu ||
                    ContainerType == Talretec.Controls.ContainerType.Dialog ||
                    ContainerType == Talretec.Controls.ContainerType.AttributeGrid ||
                    ContainerType == Talretec.Controls.ContainerType.Workspace ||
                    this.ContainerType == Talretec.Controls.ContainerType.StatusBar)
                {
                    if (IsElipsis)
                    {
                        tooltipBuilder.Append("...");
                    }
                }
                else if (this.ContainerType == Talretec.Controls.ContainerType.SubmenuPanel)
                {
                    tooltipBuilder.AppendFormat(" ({0})", Mnemonic);
                }
            }
            
            if (tooltipBuilder.Length == 0)
            {
                return null;
            }
            return tooltipBuilder.ToString();
        }

        /// <summary>
        /// Does nothing while an explicit tooltip is set. Otherwise it refreshes the shortcut and,
        /// except for toolbox and toolbar containers, writes a generated tooltip to the native
        /// control.
        /// </summary>
        private void UpdateToolTip()
        {
            if (toolTip == null)
            {
                // Launcher containers skip the shortcut lookup; an empty result keeps the previous
                // Shortcut instead of clearing it.
                if (CommandRef != null && ContainerType != Talretec.Controls.ContainerType.Launcher)
                {
                    string shortcut = this.Engine.FrameSite.GetFirstShortCutString(CommandRef.Name);
                    if (!string.IsNullOrEmpty(shortcut))
                    {
                        Shortcut = shortcut;
                    }                    
                }
                // In these containers the native tooltip is left as it is; the ToolTip getter can
                // still generate one on demand.
                if (ContainerType != Talretec.Controls.ContainerType.ToolBox &&
                    ContainerType != Talretec.Controls.ContainerType.ToolBoxSmall &&
                    ContainerType != Talretec.Controls.ContainerType.ToolBoxHorizSmall &&
                    ContainerType != Talretec.Controls.ContainerType.ToolBar)
                {
                    GetImpl().ToolTip = MakeToolTip();
                }
            }
        }

        public Thickness Padding
        {
            get { return GetImpl().Padding; }
            set { GetImpl().Padding = value; }
        }

        /// <summary>
        /// Write-only; impl_Loaded sets it when a toolbox button falls back to its command's small
        /// image.
        /// </summary>
        public bool IsSmallImage
        {
            set
            {
                GetImpl().IsSmallImage = value;
            }
        }

        public Color FontColor
        {
            get
            {
                return GetImpl().FontColor;
            }
            set
            {
                GetImpl().FontColor = value;
            }
        }

        /// <summary>
        /// Re-raised from the native control with this widget as sender.
        /// </summary>
        public event RoutedEventHandler SubmenuOpened;
        public event RoutedEventHandler SubmenuClosed;
        public event EventHandler DoubleClick;

        /// <summary>
        /// Protected so that instances come from Create, which runs Init after construction.
        /// </summary>
        protected Button(Engine engine) : base(engine)
        {            
        }

        /// <summary>
        /// Init runs only after the constructor has finished, so its setup, which creates the
        /// native control through GetImpl, works on a fully built object.
        /// </summary>
        public static Button Create(Engine engine)
        {
            Button button = new Button(engine);
            button.Init();
            return button;
        }

        protected override void Init()
        {
            base.Init();
            CaptionHorizAlign = AttrType.HorizAlign.Left;
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Managed teardown runs only when
        /// disposing is true; the base Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                // Events are unhooked before the holder is disposed because UnregisterEvent
                // reaches the native control through the holder.
                UnregisterEvent();

                if (holder != null)
                {
                    holder.Dispose();
                    holder = null;
                }
                XmlTextBackup = null;
                toolTip = null;
                tooltipBuilder = null;
            }
            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Undoes the nine subscriptions made in GetHolder; with no holder there is nothing native
        /// to unhook.
        /// </summary>
        private void UnregisterEvent()
        {
            if(this.holder != null)
            {
                this.holder.GetButtonImpl().RequestFloatingPopup -= impl_RequestFloatingPopup;
                this.holder.GetButtonImpl().Loaded -= impl_Loaded;
                this.holder.GetButtonImpl().SubmenuOpened -= impl_SubmenuOpened;
                this.holder.GetButtonImpl().SubmenuClosed -= impl_SubmenuClosed;
                this.holder.GetButtonImpl().DoubleClick -= impl_DoubleClick;
                this.holder.GetButtonImpl().MouseEnter -= impl_MouseEnter;
                this.holder.GetButtonImpl().MouseLeave -= impl_MouseLeave;
                this.holder.GetButtonImpl().Unchecked -= impl_Unchecked;
                this.holder.GetButtonImpl().LostFocus -= impl_LostFocus;
            }
            SubmenuOpened.Dispose();
            SubmenuClosed.Dispose();
            DoubleClick.Dispose();
        }

        public override string Mnemonic
        {
            get
            {
                return base.Mnemonic;
            }
            // A null value leaves the rendered caption unchanged until the next caption update.
            set
            {
                base.Mnemonic = value;
                if (value != null)
                {
                    UpdateRenderCaption();
                }
            }
        }

        public override bool IsEnabled
        {
            get
            {
                // The button reports enabled only when both the native control and its content are
                // enabled.
                return GetImpl().IsEnabled && GetImpl().IsContentEnabled;
            }
            set
            {
                // Content enablement always follows the value. The expander follows it too, except
                // for a command-backed button with a submenu and auto popup, whose expander Update
                // manages.
                GetImpl().IsContentEnabled = value;

                if (CommandRef != null && HasSubmenu == true) 
                {
                    if (IsAutoPopupEnabled == false)
                    {
                        GetImpl().IsExpanderEnabled = value;
                    }
                }
                else
                {
                    GetImpl().IsExpanderEnabled = value;
                }
            }
        }

        public override void Update(int flag)
        {
            base.Update(flag);

            // After the base update, an auto-popup button with a submenu enables its expander from
            // IsSubmenuCommandEnabled; without a command, its content follows the same value.
            if (IsAutoPopupEnabled == true && HasSubmenu == true)
            {
                if(CommandRef!=null)
                    GetImpl().IsExpanderEnabled =  IsSubmenuCommandEnabled;
                else
                    GetImpl().IsExpanderEnabled = GetImpl().IsContentEnabled = IsSubmenuCommandEnabled;
            }
        }

        /// <summary>
        /// Returns the ButtonMenuImpl wrapper while ToButton has it wrapping the button, otherwise
        /// the ButtonImpl itself.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return GetHolder().GetNativeImpl();
        }

        /// <summary>
        /// With a submenu, the mnemonic opens it, focuses its first widget and returns this button
        /// as the container for the keys that follow. Otherwise it acts as a click: focus if
        /// allowed, check a group member, run the command and return null.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {
            if (HasSubmenu == true)
            {
                GetImpl().Focus();
                IsSubmenuOpen = true;
                FocusFirstWidget();
                return this;
            }
            else
            {
                if (GetImpl().Focusable == true)
                {
                    // A Submenu container takes focus even when IsFocusable reports false.
                    if (GetImpl().IsFocusable() == true || this.ContainerType == Talretec.Controls.ContainerType.Submenu)
                    {
                        GetImpl().Focus();
                    }
                }

                if (IsGroup == true && IsChecked == false)
                {
                    IsChecked = true;
                }

                OnCommanding(CommandType.Done_Click);

                // When the command leaves keyboard focus somewhere other than this button,
                // keyboard focus is cleared entirely.
                if (!GetImpl().IsKeyboardFocused)
                {
                    if (Keyboard.FocusedElement != null)
                    {
                        Keyboard.Focus(null);
                    }
                }
                
                return null;
            }
        }

        public override Command CommandRef
        {
            get
            {
                return base.CommandRef;
            }
            // Setting a command whose Actor ends with "DlgActor" turns IsElipsis on; a later
            // command without that suffix does not turn it off.
            set
            {
                base.CommandRef = value;
                if (CommandRef != null)
                {
                    string actor = CommandRef.Actor;
                }

                // 생성시점의 커맨드로부터 다이얼로그인지 판단하여 ... 추가하도록 함
                if (value != null && !string.IsNullOrEmpty(value.Actor) && value.Actor.EndsWith("DlgActor"))
                {
                    IsElipsis = true;
                }
            }
        }

        public override string XmlText
        {
            get
            {
                return base.XmlText;
            }
            // A null value does not overwrite the backup, so the floating popup keeps its last
            // content.
            set
            {
                base.XmlText = value;
                if (IsFloatingPopup == true && value != null)
                {
                    XmlTextBackup = value;
                }
            }
        }

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        public string GetCaption()
        {
            return this.Caption;
        }

        /// <summary>
        /// The value is cast with 'as', so an ITalretecImage that is not an Image sets the image to
        /// null.
        /// </summary>
        public void SetImage(ITalretecImage image)
        {
            this.Image = image as Image;
        }
        public ITalretecImage GetImage()
        {
            return this.Image;
        }

        /// <summary>
        /// Called from OnCommanding of descendant buttons that have IsCommandChangeable set.
        /// </summary>
        void ICommandChangeable.SetData(Image image, Command command)
        {
            SetData(image, command);
        }

        /// <summary>
        /// The image is set before the command; the CommandRef setter may also turn IsElipsis on.
        /// </summary>
        protected void SetData(Image image, Command command)
        {
            this.Image = image;
            this.CommandRef = command;
        }

        // ITalretecSelectEditable
        public int SelectedIndex
        {
            // Counts only Button children of the parent, in order, and returns the index of the
            // first checked one. Example: three buttons with the second checked give 1. Returns -1
            // when the button is not in a group, the parent is not an IWidgetCollection, or none
            // is checked.
            get
            {
                if (IsGroup == true)
                {
                    int idx = 0;
                    IList<Button> siblings = GetSiblings();
                    if (siblings != null)
                    {
                        foreach (Button sibling in siblings)
                        {
                            if (sibling.IsChecked != null && sibling.IsChecked == true)
                            {
                                return idx;
                            }
                            ++idx;
                        }
                    }
                }
                return -1;
            }
            // Checks the button at the given index and unchecks the rest, writing only where the
            // state differs so that no setter side effects repeat; an index outside the range
            // unchecks them all.
            set
            {
                if (IsGroup == true)
                {
                    int idx = 0;
                    IList<Button> siblings = GetSiblings();
                    if (siblings != null)
                    {
                        foreach (Button sibling in siblings)
                        {
                            if (idx == value)
                            {
                                if (sibling.IsChecked != true)
                                {
                                    sibling.IsChecked = true;
                                }
                            }
                            else
                            {
                                if (sibling.IsChecked != false)
                                {
                                    sibling.IsChecked = false;
                                }
                            }
                            ++idx;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Buttons expose no item list: the items-source and item members of
        /// ITalretecSelectEditable return null or ignore their input.
        /// </summary>
        public ITalretecDataSource GetItemsSource()
        {
            return null;
        }

        public void SetItemsSource(ITalretecDataSource dataSource)
        {
        }

        ITalretecData ITalretecSelectEditable.GetItemAt(int index)
        {
            return GetItemAt(index);
        }

        protected Data GetItemAt(int index)
        {
            return null;
        }

        /// <summary>
        /// Returns the Button children of an IWidgetCollection parent in order, or null otherwise.
        /// When this button has no command, it also makes every later Button's Commanding call the
        /// first Button's sibling_Commanding. Removing the handler before adding it stops repeated
        /// calls from stacking duplicate subscriptions.
        /// </summary>
        private IList<Button> GetSiblings()
        {
            if (Parent is Panels.IWidgetCollection)
            {
                Panels.IWidgetCollection collection = Parent as Panels.IWidgetCollection;
                List<Button> siblings = new List<Button>();

                int i = 0;
                Button last = null;
                foreach (Widget sibling in collection.Children)
                {
                    if (sibling is Button)
                    {
                        Button button = sibling as Button;
                        siblings.Add(button);
                        if (i == 0)
                        {
                            last = button;
                        }
                        else if ( 0 < i && IsCommandNull() == true)
                        {
                            button.Commanding -= last.sibling_Commanding;
                            button.Commanding += last.sibling_Commanding;
                        }
                        ++i;
                    }
                }
                return siblings;
            }
            return null;
        }

        /// <summary>
        /// Runs on the first Button of a group when a later sibling raises Commanding, so the first
        /// Button's own command path handles the click.
        /// </summary>
        private void sibling_Commanding(object sender, EventArgs e)
        {
            OnCommanding(CommandType.Done_Click);
        }

        void IInputCheckKeyEvent.SetCheckState(bool isChecked)
        {
            SetCheckState(isChecked);
        }

        /// <summary>
        /// Ignored unless the button is enabled, visible and a toggle. With a command it stores the
        /// opposite state and then runs OnCommanding, whose toggle step flips it back, so the final
        /// state equals isChecked. Without a command it stores isChecked directly and runs nothing.
        /// </summary>
        protected void SetCheckState(bool isChecked)
        {
            if (IsEnabled == false || Visibility != AttrType.Visibility.Visible || IsToggle == false)
            {
                return;
            }
            if (IsToggle == true)
            {
                IsChecked = IsCommandNull() == false ? !isChecked : isChecked;
            }
            if (IsCommandNull() == false)
            {
                OnCommanding(CommandType.Done_Click);
            }
        }

        public override MnemonicPopup GetMnemonicPopup()
        {
            MnemonicPopup popup = base.GetMnemonicPopup();
            // With the BottomText style the mnemonic popup is anchored to the image part instead
            // of the default target.
            if (ButtonStyle == Talretec.Controls.Native.ButtonStyle.BottomText)
            {
                popup.PlacementTarget = GetImpl().PartImage;
            }
            return popup;
        }

        /// <summary>
        /// Factory called once per holder by GetHolder; subclasses can return a derived ButtonImpl.
        /// The engine is passed on to the native control.
        /// </summary>
        protected virtual ButtonImpl OnCreateButtonImpl()
        {
            return new ButtonImpl()
            {
                Engine = this.Engine,
    };
        }

        /// <summary>
        /// The resize type is recomputed both after a submenu is created and after insertion, using
        /// the width-fill flag supplied by the base.
        /// </summary>
        protected override void OnCreateSubmenuCompleted(bool isWidthFill)
        {
            SubmenuResizeType = CalcSubmenuResizeType(isWidthFill);
        }

        protected override void OnInserted(bool isWidthFill)
        {
            SubmenuResizeType = CalcSubmenuResizeType(isWidthFill);
        }

        /// <summary>
        /// All and HeightWithScroll are kept once set. Otherwise any child stretched vertically
        /// means the height fills: width and height give All, height alone gives Height, and width
        /// alone or neither gives None.
        /// </summary>
        private ResizeType CalcSubmenuResizeType(bool isWidthFill)
        {
            ResizeType resizeType = ResizeType.None;
            if (SubmenuResizeType == ResizeType.All || SubmenuResizeType == ResizeType.HeightWithScroll)
            {
                return SubmenuResizeType;
            }

            bool isHeightFill = false;
            foreach (View view in this.Children)
            {
                if (((Widget)view).GetNativeImpl().VerticalAlignment == VerticalAlignment.Stretch)
                {
                    isHeightFill = true;
                    break;
                }
            }

            if (isWidthFill && isHeightFill)
            {
                resizeType = ResizeType.All;
            }
            else if (isHeightFill)
            {
                resizeType = ResizeType.Height;
            }
            else
            {
                resizeType = ResizeType.None;
            }
            return resizeType;
        }

        /// <summary>
        /// Once the native control has loaded, the tooltip is refreshed and missing images are
        /// filled in. A ToolBox tries the command's large image, then its small image (marking
        /// IsSmallImage), then a generic large icon. Toolbars and small toolboxes go straight to a
        /// generic small icon. Neither generic icon is used when AutomationInfo is set.
        /// </summary>
        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateToolTip();
            if (this.Image == null)
            {
                if (ContainerType == Talretec.Controls.ContainerType.ToolBox)
                {
                    if (CommandRef != null && CommandRef.LargeImage != null)
                    {
                        this.Image = this.Engine.ImageManager.GetImage(CommandRef.LargeImage);
                    }
                    if (this.Image== null && CommandRef != null && CommandRef.SmallImage != null)
                    {
                        this.Image = this.Engine.ImageManager.GetImage(CommandRef.SmallImage);
                        if(this.Image != null)
                        {
                            IsSmallImage = true;
                        }
                    }
                    if (this.Image == null && this.AutomationInfo == null)
                    {
                        this.Image = this.Engine.ImageManager.GetImage("lg_etcicon.png");
                    }
                }
                else if (ContainerType == Talretec.Controls.ContainerType.ToolBar ||
                    ContainerType == Talretec.Controls.ContainerType.ToolBoxHorizSmall ||
                    ContainerType == Talretec.Controls.ContainerType.ToolBoxSmall)
                {
                    if (this.AutomationInfo == null)
                    {
                        this.Image = this.Engine.ImageManager.GetImage("sm_etcicon.png");
                    }
                }
            }
        }

        void impl_RequestFloatingPopup(object sender, EventArgs e)
        {
            // The screen rectangle is taken before the parent popups close, so it reflects the
            // popup as currently shown.
            Rect placementRect = CoordinateUtil.GetScreenRect(GetImpl().PartPopupBorder);
            CloseParentPopup(this);
            // The command's caption is preferred over the button's own; the popup content comes
            // from XmlTextBackup, not from the live XmlText.
            string caption = CommandRef != null ? CommandRef.Caption : this.Caption;
            this.Engine.FloatingPopupManager.ShowFloatingPopup(this.Id, caption, this.XmlTextBackup, LazyViewCreater, placementRect);
        }

        /// <summary>
        /// Walks up from the given view: closes the submenu of each MenuItemBase, starting with
        /// this button, and stops after closing a ContextMenu or on reaching any other view type.
        /// </summary>
        private void CloseParentPopup(ITalretecView view)
        {
            if (view == null)
            {
                return;
            }

            if (view is Talretec.Controls.Views.ContextMenu)
            {
                (view as Talretec.Controls.Views.ContextMenu).IsOpen = false;
            }
            else if (view is MenuItemBase)
            {
                (view as MenuItemBase).IsSubmenuOpen = false;
                CloseParentPopup(view.Parent);
            }
        }

        /// <summary>
        /// Re-raises with this widget as sender.
        /// </summary>
        void impl_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (this.SubmenuOpened != null)
            {
                this.SubmenuOpened(this, e);
            }
        }

        void impl_SubmenuClosed(object sender, RoutedEventArgs e)
        {
            // For the button's own submenu closing, not one bubbled up from a nested submenu, a
            // child still showing mnemonics only ends mnemonic mode, and SubmenuClosed is not
            // raised.
            if (e.Source == sender)
            {
                foreach (View item in this.Children)
                {
                    if (item.IsShowMnemonic == true)
                    {
                         SetMnemonicMode(false);
                        return;
                    }
                }
            }

            if (!GetImpl().IsFocusable() && ContainerType != Talretec.Controls.ContainerType.Submenu)
            {
                // 서브메뉴 버튼이 Focusable==false이면 니모닉 모드에서 빠져나온다.
                SetMnemonicMode(false);
            }
            // Re-raised with this widget as sender after mnemonic mode has been handled.
            if(SubmenuClosed != null)
            {
                SubmenuClosed(this, e);
            }
        }

        void impl_DoubleClick(object sender, EventArgs e)
        {
            if (DoubleClick != null)
            {
                DoubleClick(this, e);
            }
        }

        /// <summary>
        /// Native click path: a group member is checked first, which unchecks its siblings. Shift
        /// selects the shift-click command type. After the command, compatibility items are applied
        /// and their tooltip opened, except in a ToolBox, only when VisibleCompatToolTip is true.
        /// </summary>
        protected override void impl_Commanding(object sender, EventArgs e)
        {
            if (IsGroup == true)
            {
                IsChecked = true;
            }
            if (KeyUtil.IsShiftPressed == true) 
            {
                OnCommanding(CommandType.Done_ShiftClick);
            }
            else 
            {
                OnCommanding(CommandType.Done_Click);
            }
            if (CompatItems != null)
            {
                this.Engine.CompatManager.SetCompatibility(this, CompatItems);
                if (this.ContainerType != Talretec.Controls.ContainerType.ToolBox && this.VisibleCompatToolTip == true)
                {
                    // Toolbar and Submenu containers pass false as the last argument; all other
                    // containers pass true.
                    if(this.ContainerType == Talretec.Controls.ContainerType.ToolBar || this.ContainerType == Talretec.Controls.ContainerType.Submenu)
                    {
                        this.Engine.CompatManager.OpenToolTip(this, CompatItems, false);
                    }
                    else
                    {
                        this.Engine.CompatManager.OpenToolTip(this, CompatItems, true);
                    }
                }
            }
        }

        protected override void OnCommanding(CommandType commandType)
        {
            // The running source type is recorded before the enabled check, so even a disabled
            // button updates it.
            this.Engine.ActorManager.SetRunningSourceType(this.ContainerType);

            // With content disabled nothing else happens: no toggle, no command hand-off and no
            // base command.
            if (IsContentEnabled == false)
            {
                return;
            }

            // A toggle in the don't-care state becomes checked; otherwise its state flips.
            if (IsToggle == true)
            {
                if (IsChecked == null)
                {
                    IsChecked = true;
                }
                else
                {
                    IsChecked = !IsChecked;
                }
            }

            // Skipped while IsEventLock is set by the IsChecked setter.
            if (IsEventLock == false && CommandRef != null && IsCommandChangeable == true)
            {
                ICommandChangeable changeable = FindCommandChangeable(this);
                if (changeable != null)
                {
                    // A ToolBox target receives the command's large image, loaded through the
                    // ImageManager; any other target receives this button's current image.
                    if (changeable is Button && (changeable as Button).ContainerType == Talretec.Controls.ContainerType.ToolBox &&
                        CommandRef != null && !string.IsNullOrEmpty(CommandRef.LargeImage))
                    {
                        Image image = this.Engine.ImageManager.GetImage(CommandRef.LargeImage);
                        changeable.SetData(image, CommandRef);
                    }
                    else
                    {
                        changeable.SetData(this.Image, CommandRef);
                    }
                }
            }

            // The base handler runs last, so the check state and any command-changeable target are
            // already up to date when it runs.
            base.OnCommanding(commandType);
        }

        /// <summary>
        /// Unchecking closes the compatibility tooltip opened on click.
        /// </summary>
        void impl_Unchecked(object sender, RoutedEventArgs e)
        {
            if (CompatItems != null)
            {
                this.Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
            }
        }

        void impl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover tooltips apply only to ToolBox, ToolBar and Submenu containers; leaving closes
            // them.
            if (this.ContainerType == Talretec.Controls.ContainerType.ToolBox || this.ContainerType == Talretec.Controls.ContainerType.ToolBar || this.ContainerType == Talretec.Controls.ContainerType.Submenu)
            {
                if (CompatItems != null)
                {
                    this.Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
                }
            }
        }

        void impl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.ContainerType == Talretec.Controls.ContainerType.ToolBox || this.ContainerType == Talretec.Controls.ContainerType.ToolBar || this.ContainerType == Talretec.Controls.ContainerType.Submenu)
            {
                // Unlike impl_Commanding, hover opens the tooltip in a ToolBox too.
                if (CompatItems != null && VisibleCompatToolTip == true)
                {
                    this.Engine.CompatManager.OpenToolTip(this, CompatItems, false);
                }
            }
            // With the framework's DevMode option on, hovering adds a block to the developer
            // window listing caption, string ids, command name and the image file name and path,
            // followed by a blank line.
            if (this.Engine != null && this.Engine.Framework.IsOption("DevMode"))
            {
                DevWindow popup = DevModeUtil.GetDevWindow();
                popup.Show();
                popup.AddText(Caption);
                popup.AddText("StringID : " + StringId);
                if (CommandRef != null)
                {
                    popup.AddText("Command  : " + CommandRef.Name);
                    popup.AddText("StringID : " + CommandRef.StringId);
                }
                if (this.Image != null)
                {
                    popup.AddText(System.IO.Path.GetFileName(Image.DefaultPath));
                    popup.AddText(Image.DefaultPath);
                }
                popup.AddText("\n");
            }
        }

        /// <summary>
        /// Losing focus closes the compatibility tooltip, passing false for both flags.
        /// </summary>
        void impl_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CompatItems != null)
            {
                this.Engine.CompatManager.CloseToolTip(this, CompatItems, false, false);
            }
        }

        /// <summary>
        /// Returns the nearest ancestor strictly above the given view that implements
        /// ICommandChangeable, or null when the chain runs out.
        /// </summary>
        private ICommandChangeable FindCommandChangeable(ITalretecView view)
        {
            if (view == null)
            {
                return null;
            }
            if (view.Parent is ICommandChangeable)
            {
                return view.Parent as ICommandChangeable;
            }
            return FindCommandChangeable(view.Parent);
        }

        /// <summary>
        /// Runs the command path directly, without the group check, shift detection or
        /// compatibility handling of impl_Commanding.
        /// </summary>
        public void OccurCommanding()
        {
            OnCommanding(CommandType.Done_Click);
        }

        public void ToMenuItem()
        {
            GetHolder().ToMenuItem();
        }

        public void ToButton()
        {
            GetHolder().ToButton();
        }

        /// <summary>
        /// Owns the ButtonImpl, which always exists, and an optional ButtonMenuImpl wrapper that
        /// ToButton creates for the TwoPart, Combo and IconTextUnderline styles.
        /// </summary>
        class ImplHolder : IDisposable
        {
            private ButtonMenuImpl menuImpl;
            private ButtonImpl buttonImpl;
            private bool disposed = false;

            public ImplHolder(ButtonImpl impl)
            {
                this.buttonImpl = impl;
            }

            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// The wrapper is disposed before the button, and the button's bindings to the wrapper
            /// are cleared before the button itself is disposed.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposed == true)
                {
                    return;
                }

                if (disposing == true)
                {
                    UnregisterEvent();

                    if (menuImpl != null)
                    {
                        menuImpl.Dispose();
                        menuImpl = null;
                    }

                    if (buttonImpl != null)
                    {
                        BindingOperations.ClearAllBindings(buttonImpl);
                        buttonImpl.Dispose();
                        buttonImpl = null;
                    }
                }

                disposed = true;
            }

            private void UnregisterEvent()
            {
                if(this.menuImpl != null)
                {
                    this.menuImpl.GotKeyboardFocus -= menuImpl_GotKeyboardFocus;
                }
            }

            /// <summary>
            /// The wrapper counts as the native element only while it contains the button as an
            /// item.
            /// </summary>
            public FrameworkElement GetNativeImpl()
            {
                if (this.menuImpl != null && this.menuImpl.HasItems == true)
                {
                    return menuImpl;
                }
                else
                {
                    return buttonImpl;
                }
            }

            /// <summary>
            /// Unwraps: removes the bindings that ToButton placed on the button and takes it out of
            /// the wrapper's items. The wrapper object is kept for reuse, and GetNativeImpl returns
            /// the ButtonImpl again.
            /// </summary>
            public void ToMenuItem()
            {
                if (this.menuImpl != null && this.menuImpl.HasItems == true)
                {
                    BindingOperations.ClearAllBindings(this.buttonImpl);
                    this.menuImpl.Items.Clear();
                }
            }

            public void ToButton()
            {
                // Other styles stay unwrapped; calling this again while wrapped returns early.
                if (this.buttonImpl.ButtonStyle == Talretec.Controls.Native.ButtonStyle.TwoPart ||
                    this.buttonImpl.ButtonStyle == Talretec.Controls.Native.ButtonStyle.Combo ||
                    this.buttonImpl.ButtonStyle == Talretec.Controls.Native.ButtonStyle.IconTextUnderline)
                {
                    if (this.menuImpl == null)
                    {
                        this.menuImpl = new ButtonMenuImpl();
                        this.menuImpl.GotKeyboardFocus += menuImpl_GotKeyboardFocus;
                    }

                    if (this.menuImpl.HasItems == true)
                    {
                        return;
                    }

                    // The wrapper takes over the button's grid cell and spans so it sits where the
                    // button was.
                    int row = Grid.GetRow(this.buttonImpl);
                    int column = Grid.GetColumn(this.buttonImpl);
                    int rowSpan = Grid.GetRowSpan(this.buttonImpl);
                    int columnSpan = Grid.GetColumnSpan(this.buttonImpl);

                    // Layout values are copied into the wrapper before binding, so the button
                    // keeps its current values once it is bound to the wrapper.
                    menuImpl.Width = this.buttonImpl.Width;
                    menuImpl.Height = this.buttonImpl.Height;
                    menuImpl.MinWidth = this.buttonImpl.MinWidth;
                    menuImpl.MinHeight = this.buttonImpl.MinHeight;
                    menuImpl.HorizontalAlignment = this.buttonImpl.HorizontalAlignment;
                    menuImpl.VerticalAlignment = this.buttonImpl.VerticalAlignment;
                    menuImpl.IsEnabled = this.buttonImpl.IsEnabled;
                    menuImpl.Visibility = this.buttonImpl.Visibility;
                    menuImpl.FontSize = this.buttonImpl.FontSize;
                    menuImpl.TabIndex = this.buttonImpl.TabIndex;

                    // The wrapper is the source and the button the target, so later changes to the
                    // wrapper flow into the button.
                    Button.Binding(menuImpl, buttonImpl);

                    Grid.SetRow(menuImpl, row);
                    Grid.SetColumn(menuImpl, column);
                    Grid.SetRowSpan(menuImpl, rowSpan);
                    Grid.SetColumnSpan(menuImpl, columnSpan);
                    menuImpl.Items.Add(this.buttonImpl);
                }                
            }

            public ButtonImpl GetButtonImpl()
            {
                return this.buttonImpl;
            }

            /// <summary>
            /// Focus landing on the wrapper itself, not on a child, is moved to the button, so
            /// keyboard users end up on the button.
            /// </summary>
            void menuImpl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
            {
                if (e.NewFocus == sender)
                {
                    this.buttonImpl.Focus();
                }
            }
        }

        /// <summary>
        /// Binds ten layout and state properties of target to source. Every existing binding on
        /// target is cleared first, not only these. All bindings are one-way except IsEnabled,
        /// which is two-way so changes on target are written back to source; FontSize and TabIndex
        /// are bound only when both are Controls.
        /// </summary>
        private static void Binding(FrameworkElement source, FrameworkElement target)
        {
            BindingOperations.ClearAllBindings(target);

            Binding widthBinder = new Binding();
            widthBinder.Source = source;
            widthBinder.Path = new PropertyPath("Width");
            widthBinder.Mode = BindingMode.OneWay;
            target.SetBinding(FrameworkElement.WidthProperty, widthBinder);

            Binding heightBinder = new Binding();
            heightBinder.Source = source;
            heightBinder.Path = new PropertyPath("Height");
            heightBinder.Mode = BindingMode.OneWay;
            target.SetBinding(FrameworkElement.HeightProperty, heightBinder);

            Binding minWidthBinder = new Binding();
            minWidthBinder.Source = source;
            minWidthBinder.Path = new PropertyPath("MinWidth");
            minWidthBinder.Mode = BindingMode.OneWay;
            target.SetBinding(FrameworkElement.MinWidthProperty, minWidthBinder);

            Binding minHeightBinder = new Binding();
            minHeightBinder.Source = source;
            minHeightBinder.Path = new PropertyPath("MinHeight");
            minHeightBinder.Mode = BindingMode.OneWay;
            target.SetBinding(FrameworkElement.MinHeightProperty, minHeightBinder);

            Binding horizontalAlignmentBinder = new Binding();
            horizontalAlignmentBinder.Source = source;
            horizontalAlignmentBinder.Path = new PropertyPath("HorizontalAlignment");
            horizontalAlignmentBinder.Mode = BindingMode.OneWay;
            target.SetBinding(FrameworkElement.HorizontalAlignmentProperty, horizontalAlignmentBinder);

            Binding verticalAlignmentBinder = new Binding();
            verticalAlignmentBinder.Source = source;
            verticalAlignmentBinder.Path = new PropertyPath("VerticalAlignment");
            verticalAlignmentBinder.Mode = BindingMode.OneWay;
            target.SetBinding(FrameworkElement.VerticalAlignmentProperty, verticalAlignmentBinder);

            Binding isEnabledBinder = new Binding();
            isEnabledBinder.Source = source;
            isEnabledBinder.Path = new PropertyPath("IsEnabled");
            isEnabledBinder.Mode = BindingMode.TwoWay;
            target.SetBinding(UIElement.IsEnabledProperty, isEnabledBinder);

            Binding visibilityBinder = new Binding();
            visibilityBinder.Source = source;
            visibilityBinder.Path = new PropertyPath("Visibility");
            visibilityBinder.Mode = BindingMode.OneWay;
            target.SetBinding(UIElement.VisibilityProperty, visibilityBinder);

            if (source is Control && target is Control)
            {
                Binding fontSize = new Binding();
                fontSize.Source = source;
                fontSize.Path = new PropertyPath("FontSize");
                fontSize.Mode = BindingMode.OneWay;
                target.SetBinding(Control.FontSizeProperty, fontSize);
            }

            if (source is Control && target is Control)
            {
                Binding tabIndexBinder = new Binding();
                tabIndexBinder.Source = source;
                tabIndexBinder.Path = new PropertyPath("TabIndex");
                tabIndexBinder.Mode = BindingMode.OneWay;
                target.SetBinding(Control.TabIndexProperty, tabIndexBinder);
            }
        }

        /// <summary>
        /// The base class works on the same ButtonImpl instance as this class.
        /// </summary>
        protected override MenuItemBaseImpl GetMenuItemBaseImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Every property access goes through here, so any access creates the holder if it does not
        /// exist yet.
        /// </summary>
        protected ButtonImpl GetImpl()
        {
            return GetHolder().GetButtonImpl();
        }

        /// <summary>
        /// Creates the holder and subscribes the nine native events exactly once; UnregisterEvent
        /// holds the matching removals.
        /// </summary>
        private ImplHolder GetHolder()
        {
            if (holder == null)
            {
                holder = new ImplHolder(OnCreateButtonImpl());
                holder.GetButtonImpl().RequestFloatingPopup += impl_RequestFloatingPopup;
                holder.GetButtonImpl().Loaded += impl_Loaded;
                holder.GetButtonImpl().SubmenuOpened += impl_SubmenuOpened;
                holder.GetButtonImpl().SubmenuClosed += impl_SubmenuClosed;
                holder.GetButtonImpl().DoubleClick += impl_DoubleClick;
                holder.GetButtonImpl().MouseEnter += impl_MouseEnter;
                holder.GetButtonImpl().MouseLeave += impl_MouseLeave;
                holder.GetButtonImpl().Unchecked += impl_Unchecked;
                holder.GetButtonImpl().LostFocus += impl_LostFocus;
            }
            return holder;
        }

        /// <summary>
        /// Builds the display string from Caption. Underscores are doubled because WPF treats '_'
        /// as an access-key marker. Example: "Save_As" with Mnemonic "S" in a Submenu and IsElipsis
        /// gives "Save__As(_S)...", shown as "Save_As(S)..." with S as the access key. A null
        /// Caption gives an empty string.
        /// </summary>
        protected virtual void UpdateRenderCaption()
        {
            StringBuilder render = new StringBuilder(this.Caption);
            render = render.Replace("_", "__");

            if (ContainerType == Talretec.Controls.ContainerType.Submenu)
            {
                if (Mnemonic != null)
                {
                    render.AppendFormat("(_{0})", Mnemonic);
                }
            }
            else if (ContainerType == Talretec.Controls.ContainerType.SubmenuPanel)
            {
                if (Mnemonic != null)
                {
                    // In a SubmenuPanel the mnemonic is registered with AccessKeyManager on the
                    // native element instead of being added to the text.
                    System.Windows.Input.AccessKeyManager.Register(Mnemonic, GetNativeImpl());
                }
            }

            // Unlike MakeToolTip, the rendered caption gets no ellipsis in a StatusBar.
            if (ContainerType == Talretec.Controls.ContainerType.Submenu ||
                ContainerType == Talretec.Controls.ContainerType.Dialog ||
                ContainerType == Talretec.Controls.ContainerType.AttributeGrid ||
                ContainerType == Talretec.Controls.ContainerType.Workspace)
            {
                if (IsElipsis)
                {
                    render.Append("...");
                }
            }

            GetImpl().RenderCaption = render.ToString();
        }

        /// <summary>
        /// Forwarded to the native control.
        /// </summary>
        public void ResetHeightMeasure()
        {
            GetImpl().ResetHeightMeasure();
        }

        public void ResetMeasure()
        {
            GetImpl().ResetMeasure();
        }
    }
}
