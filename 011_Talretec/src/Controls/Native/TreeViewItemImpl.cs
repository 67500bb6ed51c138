/*
 * Adapts the WPF TreeViewItem into a tree node tied to a widget-level owner, adding dependency
 * properties for caption, images, check state, style and group. Changes to Caption and IsChecked
 * are passed on to subscribers through the Commanding event. In the Editable style, an in-place
 * text box from the template replaces the caption on click and writes its text back into Caption.
 * Selecting an item expands its ancestors, and changes to child items are reported up to the
 * enclosing TreeViewImpl. Dispose detaches handlers and resets properties, and releases images
 * through their setters.
 */
using System.Windows.Controls;
using System.Windows;

using System;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// <see cref="System.Windows.Controls.TreeViewItem"/> implementation class.
    /// </summary>
    public class TreeViewItemImpl
        : System.Windows.Controls.TreeViewItem
        , IDisposable
        ,IEventLocker
    {
        /// <summary>
        /// Template part "PART_EditBox", looked up only when the style is Editable; while it is
        /// null, ShowEditor records a pending request instead of showing it.
        /// </summary>
        private TextBox partEditBox;
        private TextBlock partCaption;
        protected Talretec.Controls.Widgets.TreeViewItem owner;
        /// <summary>
        /// True after a mouse-down on an already selected item or after ShowEditor; editing commits
        /// reset it, and IsEditing requires it.
        /// </summary>
        private bool isClicked;
        /// <summary>
        /// Set when ShowEditor runs before the template is applied; OnApplyTemplate replays the
        /// request once the edit box exists.
        /// </summary>
        private bool mustShowEditor;

        /// <summary>
        /// Specify the <see cref="Caption"/> property.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
              "Caption",
              typeof(string),
              typeof(TreeViewItemImpl),
              new PropertyMetadata(null, new PropertyChangedCallback(OnCaptionChanged)));

        /// <summary>
        /// Specify the <see cref="Image"/> property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
              "Image",
              typeof(Image),
              typeof(TreeViewItemImpl),
              new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Specify the <see cref="ImageOpacity"/> property.
        /// </summary>
        public static readonly DependencyProperty ImageOpacityProperty =
          DependencyProperty.Register(
              "ImageOpacity",
              typeof(bool),
              typeof(TreeViewItemImpl),
              new PropertyMetadata(false));

        /// <summary>
        /// Specify the <see cref="SelectedImage"/> property.
        /// </summary>
        public static readonly DependencyProperty SelectedImageProperty =
            DependencyProperty.Register(
              "SelectedImage",
              typeof(Image),
              typeof(TreeViewItemImpl),
              new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Specify the <see cref="ItemsCount"/> property.
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty =
          DependencyProperty.Register(
              "ItemsCount",
              typeof(bool),
              typeof(TreeViewItemImpl),
              new PropertyMetadata(false));

        /// <summary>
        /// Specify the <see cref="TreeViewItemStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty TreeViewItemStyleProperty =
          DependencyProperty.Register(
              "TreeViewItemStyle",
              typeof(TreeViewItemStyle),
              typeof(TreeViewItemImpl),
              new PropertyMetadata(TreeViewItemStyle.TextOnly));

        /// <summary>
        /// Specify the <see cref="IsChecked"/> property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
          DependencyProperty.Register(
              "IsChecked",
              typeof(bool?),
              typeof(TreeViewItemImpl),
              new PropertyMetadata(null, new PropertyChangedCallback(OnCheckedChanged)));

        /// <summary>
        /// Specify the <see cref="Group"/> property.
        /// </summary>
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register(
              "Group",
              typeof(string),
              typeof(TreeViewItemImpl),
              new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Specify the <see cref="EmptyText"/> property.
        /// </summary>
        public static readonly DependencyProperty EmptyTextProperty =
          DependencyProperty.Register(
              "EmptyText",
              typeof(string),
              typeof(TreeViewItemImpl),
              new PropertyMetadata(""));

        /// <summary>
        /// Gets and sets the caption.
        /// </summary> 
        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the image.
        /// </summary>
        public Image Image
        {
            get
            {
                return (Image)GetValue(ImageProperty);
            }
            // The setter acts only on a new value: the current image is disposed before being
            // replaced, and the incoming image's RefCount is raised, so assigning null releases
            // the current one.
            set
            {

                if (Image != value)
                {
                    if (Image != null)
                        Image.Dispose();
                    SetValue(ImageProperty, value);
                    if (value != null)
                        value.RefCount++;
                }
            }
        }

        /// <summary>
        /// Gets and sets the image opacity.
        /// </summary>
        public bool ImageOpacity
        {
            get
            {
                return (bool)GetValue(ImageOpacityProperty);
            }
            set
            {
                SetValue(ImageOpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the selected image.
        /// </summary>
        public Image SelectedImage
        {
            get { return (Image)GetValue(SelectedImageProperty); }
            // Same release-then-count order as Image: an equal value returns early, the old image
            // is disposed, and a non-null new one gets its RefCount raised.
            set
            {
                if (SelectedImage == value)
                    return;
                if (SelectedImage != null && SelectedImage != null)
                    SelectedImage.Dispose();
                SetValue(SelectedImageProperty, value);
                if (value != null)
                    value.RefCount++;

            }
        }

        /// <summary>
        /// Gets and sets the items count flag.
        /// </summary>
        public bool ItemsCount
        {
            get
            {
                return (bool)GetValue(ItemsCountProperty);
            }
            set
            {
                SetValue(ItemsCountProperty, value);
            }
        }


        /// <summary>
        /// Gets and sets the tree item style.
        /// </summary>
        public TreeViewItemStyle TreeViewItemStyle
        {
            get
            {
                return (TreeViewItemStyle)GetValue(TreeViewItemStyleProperty);
            }
            // Expansion for GroupHeader happens only through this CLR setter; a value written with
            // SetValue or a binding stores the style without expanding.
            set
            {
                SetValue(TreeViewItemStyleProperty, value);
                if (value == TreeViewItemStyle.GroupHeader)
                {
                    this.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Gets and sets the checked value of tree view item.
        /// </summary>
        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }


        /// <summary>
        /// Gets and sets the group of tree view item.
        /// </summary>
        public string Group
        {
            get
            {
                return (string)GetValue(GroupProperty);
            }
            set
            {
                SetValue(GroupProperty, value);
            }
        }


        /// <summary>
        /// Gets and sets the text when editable and empty.
        /// </summary>
        public string EmptyText
        {
            get
            {
                return (string)GetValue(EmptyTextProperty);
            }
            set
            {
                SetValue(EmptyTextProperty, value);
            }
        }

        public Talretec.Controls.Widgets.TreeViewItem Owner { get { return this.owner; } set { this.owner = value; } }

        /// <summary>
        /// Forwards the change, with its old and new values, to the Commanding subscribers.
        /// </summary>
        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TreeViewItemImpl)d).OnCommanding(e);
        }

        protected static void OnCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TreeViewItemImpl)d).OnCommanding(e);
        }

        /// <summary>
        /// updateイベント
        /// </summary>
        public event DependencyPropertyChangedEventHandler Commanding;

        /// <summary>
        /// Raises Commanding only when it has subscribers; sender is this item and e names the
        /// changed property.
        /// </summary>
        public void OnCommanding(DependencyPropertyChangedEventArgs e)
        {
            if (Commanding != null)
            {
                Commanding(this, e);
            }
        }


        /// <summary>
        /// Overrides the default style key so the theme style keyed by this type is used instead of
        /// the base TreeViewItem style.
        /// </summary>
        static TreeViewItemImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TreeViewItemImpl),
                new FrameworkPropertyMetadata(typeof(TreeViewItemImpl)));
        }

        /// <summary>
        /// Chaining to the parameterless constructor attaches the Selected handler before the owner
        /// and the Group value "a" are stored.
        /// </summary>
        public TreeViewItemImpl(Talretec.Controls.Widgets.TreeViewItem owner)
            : this()
        {
            this.owner = owner;
            this.Group = "a";
        }


        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The base handling runs first so Items already reflects the change. The foreach casts
            // each child, so every item must be a TreeViewItemImpl.
            base.OnItemsChanged(e);
            // Flips each child's ItemsCount on every change, so two collection changes return the
            // flag to its start value.
            foreach (TreeViewItemImpl item in this.Items)
                item.ItemsCount = !item.ItemsCount;
            FindRoot(this);
        }

        /// <summary>
        /// Climbs the Parent chain through TreeViewItemImpl ancestors; at the topmost item, a
        /// TreeViewImpl parent is notified with OnItemsChanged, and any other parent stops the walk
        /// silently. For example, grandchild, child, then the top item reach the tree in three
        /// calls.
        /// </summary>
        public void FindRoot(TreeViewItemImpl item)
        {
            if (item.Parent != null && item.Parent is TreeViewItemImpl)
            {
                FindRoot(item.Parent as TreeViewItemImpl);
            }
            else if (item.Parent is TreeViewImpl)
            {
                (item.Parent as TreeViewImpl).OnItemsChanged();
            }
        }

        /// <summary>
        /// Applies the control template and hooks up the template parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call must come first so that GetTemplateChild can find the parts of the
            // newly applied template.
            base.OnApplyTemplate();

            partCaption = GetTemplateChild("Caption") as TextBlock;

            // The style is checked only when the template is applied, so changing
            // TreeViewItemStyle later does not add or remove these handlers.
            if (TreeViewItemStyle == TreeViewItemStyle.CheckableTextOnly)
                this.KeyDown += TreeViewItemImpl_KeyDown;

            if (TreeViewItemStyle == TreeViewItemStyle.Editable)
            {
                if (partCaption != null)
                {
                    partCaption.MouseDown += partCaption_MouseDown;
                    partCaption.MouseLeftButtonUp += partCaption_MouseLeftButtonUp;
                }

                // Every later edit step depends on this part being present once the style is
                // Editable.
                partEditBox = GetTemplateChild("PART_EditBox") as TextBox;
                partEditBox.LostFocus += partEditBox_LostFocus;
                partEditBox.KeyDown += partEditBox_KeyDown;
                // Completes a ShowEditor call that arrived before the template existed.
                if (mustShowEditor)
                { ShowEditor(); }
            }
            this.RequestBringIntoView += TreeViewItemImpl_RequestBringIntoView;
        }

        /// <summary>
        /// Records whether the item was already selected at the moment of the press, before the
        /// click changes selection.
        /// </summary>
        private void partCaption_MouseDown(object sender, MouseButtonEventArgs e)
        {
          
            if (IsSelected)
            {
                isClicked = true;
            }
            else
            {
                isClicked = false;
            }
        }

        /// <summary>
        /// Return commits the text to Caption and hides the box; any other key is left to the text
        /// box.
        /// </summary>
        private void partEditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.Caption = partEditBox.Text;
                partEditBox.Visibility = Visibility.Collapsed;
                isClicked = false;

            }
        }

        /// <summary>
        /// Without Ctrl or Shift held, the editor is queued at Background priority, so it opens
        /// only after the click's own selection and focus handling has finished.
        /// </summary>
        private void partCaption_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!KeyUtil.IsCtrlPressed && !KeyUtil.IsShiftPressed)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate ()
                {
                    ShowEditor();
                });
            }

        }

        /// <summary>
        /// Losing focus also commits, and unlike SaveItem this accepts an empty text.
        /// </summary>
        private void partEditBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (partEditBox != null)
            {
                this.Caption = partEditBox.Text;
                partEditBox.Visibility = Visibility.Collapsed;
                isClicked = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handling the request stops the enclosing ScrollViewer from scrolling this item into view
        /// when it gets focus or selection.
        /// </summary>
        private void TreeViewItemImpl_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Space toggles between true and false; a null IsChecked is left unchanged.
        /// </summary>
        private void TreeViewItemImpl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                if (IsChecked != null)
                    IsChecked = !IsChecked;

            }
        }

        public TreeViewItemImpl()
        {
            this.Selected += this.TreeViewItemImpl_Selected;
        }

        /// <summary>
        /// Selected bubbles, so ancestors also receive it; OriginalSource identifies the item that
        /// was actually selected.
        /// </summary>
        private void TreeViewItemImpl_Selected(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as TreeViewItemImpl;
            if (item != null)
                ParentExpand(item);
        }

        /// <summary>
        /// Expands every TreeViewItemImpl ancestor up to the first parent of another type; the item
        /// itself keeps its own expansion state.
        /// </summary>
        public void ParentExpand(TreeViewItemImpl item)
        {
            if (item.Parent != null && item.Parent is TreeViewItemImpl)
            {
                (item.Parent as TreeViewItemImpl).IsExpanded = true;
                ParentExpand(item.Parent as TreeViewItemImpl);
            }
        }

        /// <summary>
        /// TreeViewItemのパーツEditBoxを表示する
        /// </summary>
        public void ShowEditor()
        {
            // Before the template is applied there is no box to show, so the call is deferred
            // through mustShowEditor.
            if (partEditBox == null)
            {
                mustShowEditor = true;
                return;
            }
            // Setting isClicked lets IsEditing report true; Select(length, 0) places the caret
            // after the last character without selecting text.
            isClicked = true;
            partEditBox.Visibility = Visibility.Visible;
            partEditBox.Focus();
            partEditBox.Select(partEditBox.Text.Length, 0);
            mustShowEditor = false;
        }

        /// <summary>
        /// TreeViewItemのパーツEditBoxを表示されたか
        /// </summary>
        public bool IsEditing()
        {
            // All four conditions must hold: Editable style, keyboard focus inside this item, a
            // recorded click and a visible edit box.
            if (TreeViewItemStyle == TreeViewItemStyle.Editable &&
                IsKeyboardFocusWithin && isClicked && partEditBox.Visibility == Visibility.Visible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the box text into Caption unless it is empty; the box stays visible.
        /// </summary>
        public void SaveItem()
        {
            if (partEditBox != null && partEditBox.Text != string.Empty)
            {
                this.Caption = partEditBox.Text;
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Only the managed path exists; there is no finalizer that calls Dispose(false).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeat calls into no-ops.
            if (this.disposed)
                return;

            if (disposing)
            {
                // Handlers are removed before the properties are reset, and IsEventLock is raised
                // around the resets and lowered afterward.
                this.UnregisterEvent();
                this.IsEventLock = true;
                this.Caption = null;
                this.partCaption = null;
                this.partEditBox = null;
                // Going through the Image and SelectedImage setters disposes the images currently
                // held.
                this.Image = null;
                this.SelectedImage = null;
                this.EmptyText = null;
                this.IsChecked = null;
                this.Group = null;
                this.owner = null;
                this.IsEventLock = false;
                this.automationPeer = null;
            }
            this.disposed = true;
        }

        /// <summary>
        /// Removes the handlers attached in the constructor and OnApplyTemplate; template-part
        /// handlers are removed only when the part was found.
        /// </summary>
        private void UnregisterEvent()
        {
            this.KeyDown -= TreeViewItemImpl_KeyDown;
            this.RequestBringIntoView -= TreeViewItemImpl_RequestBringIntoView;
            this.Selected -= this.TreeViewItemImpl_Selected;

            if (partCaption != null)
            {
                partCaption.MouseDown -= partCaption_MouseDown;
                partCaption.MouseLeftButtonUp -= partCaption_MouseLeftButtonUp;
            }

            if (partEditBox != null)
            {
                partEditBox.LostFocus -= partEditBox_LostFocus;
                partEditBox.KeyDown -= partEditBox_KeyDown;
            }

            this.Commanding.Dispose();
        }
        #endregion

        /// <summary>
        /// コレクションのユーザー インターフェイス (UI) オートメーションピアをクラスにより作成します。
        /// </summary>
        /// <returns>オブジェクトの<see cref="System.Windows.Automation.Peers.TreeViewItemAutomationPeer"/>。</returns>

        private AutomationPeer automationPeer;

        /// <summary>
        /// Caches the peer so repeated calls return the same instance until Dispose clears it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new TreeViewItemImplAutomationPeer(this);
            }
            return this.automationPeer;
        }

        /// <summary>
        /// Part of IEventLocker; this class sets it only inside Dispose.
        /// </summary>
        public bool IsEventLock { get; set; }
        private bool disposed;

    }
}
