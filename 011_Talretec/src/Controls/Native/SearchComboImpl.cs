/*
 * A search box built from two template parts, an edit and an expander button, plus a list that is
 * created in code and shown inside the expander's submenu. Before the template is applied,
 * SelectedIndex and ItemsSource are kept in fields. OnApplyTemplate creates the list and moves
 * these values into it, and from then on both properties read and write the list directly. Search
 * text reaches subscribers through the Commanding event in two ways: when Enter is pressed with
 * non-empty text, or when an item is committed from the list, whose caption is first copied into
 * the edit. Dispose unhooks handlers and releases the menu, parts and data source in a fixed
 * order.
 */
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    [TemplatePart(Name = "PART_Edit", Type = typeof(EditImplBase))]
    [TemplatePart(Name = "PART_Expander", Type = typeof(ButtonImpl))]
    public class SearchComboImpl : Control, IDisposable, IContextMenuable
    {
        /// <summary>
        /// Extension context menu, created on the first ContextMenuOpening only if EditExt has
        /// started. It is released in Dispose.
        /// </summary>
        private Talretec.Controls.Views.ContextMenu menu;

        private EditImplBase partEdit;
        public EditImplBase PartEditSite { get { return partEdit; } }
        private ButtonImpl partExpander;
        public ButtonImpl partExpanderSite { get { return partExpander; } }
        /// <summary>
        /// Built in OnApplyTemplate rather than taken from the template. It stays null until then,
        /// and SelectedIndex and ItemsSource test for that null to decide where their values live.
        /// </summary>
        private ListImpl listImpl;
        public ListImpl ListImplSite { get { return listImpl; } }
        /// <summary>
        /// Must be set before the template is applied, because OnApplyTemplate reads StringManager
        /// from it without a check and passes it to the new list.
        /// </summary>
        public Engine Engine
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the selection only while no list exists; OnApplyTemplate copies it into the list.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// -1 means no selection, which is the constructor's starting value. Once the list exists,
        /// setting this also scrolls the list to the new item.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (listImpl == null)
                    return selectedIndex;
                else
                    return listImpl.SelectedIndex;
            }
            set
            {
                if (listImpl == null)
                {
                    selectedIndex = value;
                }
                else
                {
                    listImpl.SelectedIndex = value;
                    listImpl.ScrollToSelectedItem();
                }
            }
        }
        private DataSource itemsSource;
        /// <summary>
        /// The getter is private. Every non-null source assigned here has its RefCount incremented,
        /// and the source it replaces is passed to Dispose. Assigning null, as Dispose(bool) does,
        /// releases the current source without taking a new one. When a list exists, the list is
        /// switched to the new source before the old one is disposed.
        /// </summary>
        public DataSource ItemsSource
        {
            private get
            {
                if (listImpl == null)
                    return itemsSource;

                return listImpl.ItemsSource as DataSource;
            }
            set
            {
                if (listImpl == null)
                {
                    if (itemsSource != null)
                        itemsSource.Dispose();

                    itemsSource = value;
                    if (itemsSource != null)
                        itemsSource.RefCount++;
                }
                else
                {
                    var old = listImpl.ItemsSource as DataSource;
                    listImpl.ItemsSource = value;

                    if (old != null)
                        old.Dispose();

                    if (value != null)
                        value.RefCount++;
                }
            }
        }

        #region EmptyText

        /// <summary>
        /// Placeholder text. OnApplyTemplate loads it from the string resource, and Dispose sets it
        /// back to null.
        /// </summary>
        public static readonly DependencyProperty EmptyTextProperty =
        DependencyProperty.Register("EmptyText", typeof(string),
        typeof(SearchComboImpl), new PropertyMetadata(null));

        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        #endregion

        static SearchComboImpl()
        {
            // Makes the theme style for this type apply; that style must supply PART_Edit and
            // PART_Expander.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchComboImpl), new FrameworkPropertyMetadata(typeof(SearchComboImpl)));
        }

        public SearchComboImpl()
        {
            // No list exists yet, so this stores -1 in the field.
            SelectedIndex = -1;
        }

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeat calls do nothing.
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers are removed first, while partEdit and listImpl are still referenced,
                // because UnregisterEvent reads both.
                UnregisterEvent();

				if (menu != null)
				{
					menu.Dispose();
					menu = null;
				}

				if (partExpander != null)
				{
					partExpander.Dispose();
					partExpander = null;
				}

				// Runs before listImpl is released, so the setter can still reach the list and
				// dispose the source it holds.
				ItemsSource = null;

				if (listImpl != null)
				{
					listImpl.Dispose();
					listImpl = null;
				}

				if (partEdit != null)
				{
					partEdit.Dispose();
					partEdit = null;
				}

				Engine = null;

				EmptyText = null;

				automationPeer = null;
            }

            disposed = true;
        }

        private bool disposed;

        /// <summary>
        /// Detaches what OnApplyTemplate and InitContextMenu attached. HotKeyRun is removed here
        /// even though it is attached only once the extension menu has been created.
        /// </summary>
        private void UnregisterEvent()
        {
            ContextMenuOpening -= new System.Windows.Controls.ContextMenuEventHandler(SearchComboImpl_ContextMenuOpening);

            if (partEdit != null)
            {
                partEdit.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(partEdit_GotKeyboardFocus);
                partEdit.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(partEdit_PreviewMouseLeftButtonDown);
                partEdit.HotKeyRun -= new EventHandler<EditExtEventArgs>(edit_HotKeyRun);
            }

            if (listImpl != null)
            {
                listImpl.Commanding -= new EventHandler<SelectionChangedEventArgs>(partList_Commanding);
            }

            ExtensionMethods.Dispose<string>(this.Commanding);
        }

        #endregion

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Cached, so repeated requests return one peer; RaiseAutomationEvents fetches it
            // through CreatePeerForElement.
            if (automationPeer == null)
                automationPeer = new SearchComboImplAutomationPeer(this);

            return automationPeer;
        }

        public string Text
        {
            get
            {
                // There is no edit before the template is applied, so reads return an empty string
                // and writes are dropped. SelectedText behaves the same way.
                if (partEdit == null)
                    return string.Empty;
                else
                    return partEdit.Text;
            }
            set
            {
                if (partEdit != null)
                    partEdit.Text = value;
            }
        }

        public string SelectedText
        {
            get
            {
                if (partEdit == null)
                    return string.Empty;
                else
                    return partEdit.SelectedText;
            }
            set
            {
                if (partEdit != null)
                    partEdit.SelectedText = value;
            }
        }
        /// <summary>
        /// Like the other edit-backed members, this returns 0 until the template supplies the edit.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                if (partEdit == null)
                    return 0;
                else
                    return partEdit.SelectionStart;
            }
        }
        public int SelectionLength
        {
            get
            {
                if (partEdit == null)
                    return 0;
                else
                    return partEdit.SelectionLength;
            }
        }
        public int MaxLength
        {
            get
            {
                if (partEdit == null)
                    return 0;
                else
                    return partEdit.MaxLength;
            }
        }
        /// <summary>
        /// These values are fixed and the setters ignore their input. With editable true and
        /// numeric false, edit_HotKeyRun never takes its early return.
        /// </summary>
        public bool IsEditable
        {
            get { return true; }
            set { }
        }
        public bool IsNumeric
        {
            get { return false; }
            set { }
        }


        public void Select(int start, int length)
        {
            if (partEdit != null)
                partEdit.Select(start, length);
        }

        public FrameworkElement GetNativeCommandTarget()
        {
            // Null before the template is applied.
            return partEdit;
        }

        public void SetSelectedText(string text)
        {
            // Unlike the SelectedText setter, this has no null check, so the template must already
            // be applied.
            this.partEdit.SelectedText = text;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must supply PART_Edit as an EditImplBase, because handlers are attached
            // to it without a null check. The same holds for PART_Expander below.
            this.partEdit = this.GetTemplateChild("PART_Edit") as EditImplBase;
            partEdit.GotKeyboardFocus +=new KeyboardFocusChangedEventHandler(partEdit_GotKeyboardFocus);
            partEdit.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(partEdit_PreviewMouseLeftButtonDown);

            EmptyText = Engine.StringManager.GetString("IDS_FindWhat", false);

            this.partExpander = this.GetTemplateChild("PART_Expander") as ButtonImpl;
            partExpander.SubmenuResizeType = ResizeType.Height;

            // The selection and source saved while no list existed move into the new list. The
            // source's RefCount, taken when it was assigned, carries over unchanged.
            this.listImpl = new ListImpl(Engine);
            this.listImpl.SelectedIndex = this.selectedIndex;
            this.listImpl.ScrollToSelectedItem();
            this.listImpl.ItemsSource = this.itemsSource;
            // Clearing the field leaves the list as the only holder, so the ItemsSource getter and
            // setter work on the list's source from now on.
            this.itemsSource = null;
            this.listImpl.Commanding += new EventHandler<SelectionChangedEventArgs>(partList_Commanding);
            // Dropdown layout: one fixed column, five rows, text only.
            this.listImpl.IsFixColCount = true;
            this.listImpl.ColCount = 1;
            this.listImpl.RowCount = 5;
            this.listImpl.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.listImpl.VerticalAlignment = VerticalAlignment.Stretch;
            this.listImpl.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.listImpl.ListItemStyle = ListItemStyle.TextOnly;
            
            // The list becomes the header of a single menu item so that it appears inside the
            // expander's submenu.
            var newMenuItem = new WidgetMenuItemImpl();
            newMenuItem.HorizontalAlignment = HorizontalAlignment.Stretch;
            newMenuItem.VerticalAlignment = VerticalAlignment.Stretch;
            newMenuItem.Header = listImpl;
            
            this.partExpander.Add(newMenuItem);

            // The context menu is set up in two stages. Here the edit gets a plain menu built from
            // Engine. On the first ContextMenuOpening, InitContextMenu(true) may replace it with
            // the extension menu.
            ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(SearchComboImpl_ContextMenuOpening);
            InitContextMenu(false);
        }
        /// <summary>
        /// Selects all text whenever the edit gains focus, but only when the sender is a TextBox.
        /// </summary>
        private void partEdit_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                SelectAll();
            }
        }
        /// <summary>
        /// A click on an unfocused edit is marked handled and turned into focus plus select-all, so
        /// the first click selects the whole text. Once the edit has focus, clicks pass through
        /// unchanged.
        /// </summary>
        void partEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBox;

            if (!textBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                textBox.Focus();
                SelectAll();
            }
        }
        /// <summary>
        /// Enter with non-empty text raises Commanding. Down with the submenu closed moves focus to
        /// the expander and opens the submenu. Escape with the submenu closed returns focus to the
        /// editing view and is not marked handled. Only other keys reach the base class. After
        /// that, Up or Down with the submenu open raises a focus-changed automation event. For
        /// example, Down while the submenu is closed opens it, and the second check then sees it
        /// open and raises the event.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(partEdit.Text))
                {
                    OnCommanding(partEdit.Text);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Down)
            {
                if (!partExpander.IsSubmenuOpen)
                {
                    partExpander.Focus();
                    partExpander.IsSubmenuOpen = true;
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (!this.partExpander.IsSubmenuOpen)
                {
                    Engine.FrameSite.CurrentFrame.FocusEditingView();
                }
            }
            else
            {
                base.OnPreviewKeyDown(e);
            }

            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                if (this.partExpander.IsSubmenuOpen)
                {
                    RaiseAutomationEvents();
                }
            }
        }
        /// <summary>
        /// Does nothing unless some automation client listens for focus changes.
        /// </summary>
        private void RaiseAutomationEvents()
        {
            if (System.Windows.Automation.Peers.AutomationPeer.ListenerExists(System.Windows.Automation.Peers.AutomationEvents.AutomationFocusChanged))
            {
                SearchComboImplAutomationPeer parentPeer = UIElementAutomationPeer.CreatePeerForElement(this) as SearchComboImplAutomationPeer;

                if (parentPeer != null)
                {
                    parentPeer.RaiseAutomationEvent(System.Windows.Automation.Peers.AutomationEvents.AutomationFocusChanged);
                }
            }
        }
        /// <summary>
        /// Does nothing when the list has no selection (-1). Otherwise the index is read from the
        /// list and looked up in ItemsSource, which the getter also reads from the list. The
        /// caption is copied into the edit, the text is selected, and the submenu closes before
        /// Commanding is raised with the caption.
        /// </summary>
        void partList_Commanding(object sender, SelectionChangedEventArgs e)
        {
            if (listImpl.SelectedIndex != -1)
            {
                string itemCaption = this.ItemsSource.GetAt(listImpl.SelectedIndex).Caption;
                partEdit.Text = itemCaption;
                SelectAll();
                partExpander.IsSubmenuOpen = false;
                OnCommanding(itemCaption);
            }
        }


        void SearchComboImpl_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // Lets EditExt adjust the menu for this control in Normal style. The menu is passed by
            // ref, so the call may replace it.
            InitContextMenu(true);
            EditExt.Instance.ChangeMenuMode(this, ref menu, ContextMenuStyle.Normal);
        }

        /// <summary>
        /// Routes each edit hot key to the matching EditExt dialog, with this control as target;
        /// other event types are ignored.
        /// </summary>
        private void edit_HotKeyRun(object sender, EditExtEventArgs e)
        {
            if (!IsEditable || IsNumeric)
                return;

            switch (e.EventType)
            {
                case EditExtEventType.SymbolDlg:
                    EditExt.Instance.DoSymbolDlg(this);
                    break;
                case EditExtEventType.HanjaDlg:
                    EditExt.Instance.DoHanjaDlg(this, false);
                    break;
                case EditExtEventType.HanjaBusuDlg:
                    EditExt.Instance.DoHanjaBusuDlg(this);
                    break;
                case EditExtEventType.HanjaMeanDlg:
                    EditExt.Instance.DoHanjaMeanDlg(this);
                    break;
            }
        }

        /// <summary>
        /// With false, the edit gets a fresh menu built from Engine, which is skipped if Engine is
        /// null. With true, it acts only while menu is null: it builds the extension menu from the
        /// edit's current menu, installs it as the edit's WPF ContextMenu, and hooks HotKeyRun.
        /// Because menu is non-null afterwards, the hook is added once. If EditExt has not started,
        /// menu stays null and creation is tried again on the next opening.
        /// </summary>
        private void InitContextMenu(bool isOpen = false)
        {
            if (isOpen)
            {
                if (this.menu == null)
                {
                    this.menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(partEdit.GetContextMenu()) : null;
                    if (menu == null || partEdit == null)
                        return;

                    menu.ContextMenuableTarget = this;
                    partEdit.ContextMenu = (System.Windows.Controls.ContextMenu)menu.GetImpl();
                    partEdit.HotKeyRun += new EventHandler<EditExtEventArgs>(edit_HotKeyRun);
                }
            }
            else
            {
                if (Engine != null)
                    partEdit.SetContextMenu(new Talretec.Controls.Views.ContextMenu(Engine));
            }
        }
        #region Commands
        void OnCommanding(string searchText)
        {
            // Copied to a local before the null check, so an unsubscribe between the test and the
            // call cannot leave a null delegate to invoke.
            ItemEventHandler<string> commanding = Commanding;
            if (commanding != null)
                commanding(this, searchText);
        }

        public event ItemEventHandler<string> Commanding;
        #endregion
        /// <summary>
        /// Focuses the edit first, then selects all its text. It does nothing before the template
        /// is applied.
        /// </summary>
        public void SelectAll()
        {
            if (this.partEdit != null)
            {
                this.partEdit.Focus();
                this.partEdit.SelectAll();
            }
        }

        /// <summary>
        /// Cached peer returned by OnCreateAutomationPeer; Dispose clears it.
        /// </summary>
        private AutomationPeer automationPeer;
    }
}
