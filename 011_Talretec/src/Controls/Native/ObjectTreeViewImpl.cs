/*
 * Extends the tree view with multi-selection, which is recorded in an attached IsItemSelected flag
 * on each item container, and adds caption, check and lock state. A left-button press on an item
 * updates those flags: Ctrl adds to the selection, and Shift selects the visible range from the
 * last clicked item. Clicked is raised afterwards unless IsEventLock is set. SelectedItems reads
 * and writes the same flags across all realized containers, including collapsed ones. Changes to
 * IsChecked or IsLocked are routed to the Checked or Locked events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Util;
using Size = System.Double;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using TreeViewItem = System.Windows.Controls.TreeViewItem;

namespace Talretec.Controls.Native
{
    public class ObjectTreeViewImpl : TreeViewImpl, IDisposable
    {
        /// <summary>
        /// 선택된 Item
        /// </summary>
        private TreeViewItem _lastItemSelected;

        /// <summary>
        /// Header 영역의 TextBlock
        /// 
        /// TextBlock 사용시 Command사용이 제한적으로 이를 대신해 MouseBinding을 사용해 Command처리를 UI에서 처리해주기 위해 TextBlock을 사용
        /// </summary>
        private TextBlock part_HeaderTextBlock;

        /// <summary>
        /// 잠금
        /// </summary>
        private CheckImageImpl part_Lock;

        /// <summary>
        /// 선택
        /// </summary>
        private CheckBoxImpl part_Check;
        /// <summary>
        /// Read-only access to the header part, which the automation peer exposes as the first
        /// child. It is null until the template is applied.
        /// </summary>
        public TextBlock part_HeaderTextBlockSite { get { return this.part_HeaderTextBlock; } }

        #region Public Properties

        /// <summary>
        /// True, if the item is selected.
        /// </summary>
        public static readonly DependencyProperty IsItemSelectedProperty
            = DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(ObjectTreeViewImpl));
        /// <summary>
        /// Multi-selection is stored per container in this attached flag, not in the base tree
        /// view's selected item.
        /// </summary>
        public static void SetIsItemSelected(UIElement element, Boolean value)
        {
            element.SetValue(IsItemSelectedProperty, value);
        }

        public static Boolean GetIsItemSelected(UIElement element)
        {
            return (Boolean)element.GetValue(IsItemSelectedProperty);
        }

        public System.Collections.IList SelectedItems
        {
            get
            {
                // Walks every realized container, collapsed branches included, and returns the
                // Owner of each flagged one. The cast requires every flagged container to be an
                // ObjectTreeViewItemImpl.
                return (from treeViewItemImpl in GetTreeViewItems(this, true)
                        let isSelected = GetIsItemSelected(treeViewItemImpl)
                        where isSelected
                        select ((ObjectTreeViewItemImpl)treeViewItemImpl).Owner).ToList();
            }

            // Clears the flag on every realized container, then sets it on the native container of
            // each given item; the list must hold ObjectTreeViewItem objects. This does not move
            // the Shift-range anchor.
            set
            {
                // 일단 선택된거 죄다 클리어해준다.

                foreach (var treeViewItemImpl in GetTreeViewItems(this, true))
                {
                    SetIsItemSelected(treeViewItemImpl, false);
                }

                foreach (ObjectTreeViewItem tviItem in value)
                {
                    SetIsItemSelected(tviItem.GetNativeImpl(), true);
                }
            }
        }

        /// <summary>
        /// With the default Single, presses do not touch the selection flags; any other value turns
        /// on the flag-based multi-selection in OnPreviewMouseLeftButtonDown.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty
           = DependencyProperty.Register("SelectionMode", typeof(System.Windows.Controls.SelectionMode), typeof(ObjectTreeViewImpl),
                                         new PropertyMetadata(System.Windows.Controls.SelectionMode.Single));

        public System.Windows.Controls.SelectionMode SelectionMode
        {
            get { return (System.Windows.Controls.SelectionMode)this.GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty
           = DependencyProperty.Register("Caption", typeof(string), typeof(ObjectTreeViewImpl),
                                         new PropertyMetadata(string.Empty));

        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// IsChecked and IsLocked share the OnIsCheckedChanged callback, which tells them apart by
        /// property name.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty
           = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ObjectTreeViewImpl),
                                         new PropertyMetadata(false, OnIsCheckedChanged));

        public bool? IsChecked
        {
            get { return (bool?)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        public static readonly DependencyProperty HasLockProperty
           = DependencyProperty.Register("HasLock", typeof(bool), typeof(ObjectTreeViewImpl),
                                         new PropertyMetadata(false));

        /// <summary>
        /// Decides whether the lock part receives its images in OnApplyTemplate and whether
        /// IsLocked changes raise Locked. It must be true before the template is applied for the
        /// images to load.
        /// </summary>
        public bool? HasLock
        {
            get { return (bool?)this.GetValue(HasLockProperty); }
            set { this.SetValue(HasLockProperty, value); }
        }

        public static readonly DependencyProperty IsLockedProperty
           = DependencyProperty.Register("IsLocked", typeof(bool?), typeof(ObjectTreeViewImpl),
                                         new PropertyMetadata(false, OnIsCheckedChanged));

        public bool? IsLocked
        {
            get { return (bool?)this.GetValue(IsLockedProperty); }
            set { this.SetValue(IsLockedProperty, value); }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Raised with the clicked item's Owner as the sender, not with this control.
        /// </summary>
        public event MouseButtonEventHandler Clicked;
        public event DependencyPropertyChangedEventHandler Checked;
        public event DependencyPropertyChangedEventHandler Locked;
        #endregion

        #region Ctor & Dtor
        static ObjectTreeViewImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectTreeViewImpl), new FrameworkPropertyMetadata(typeof(ObjectTreeViewImpl)));
        }

        /// <summary>
        /// The owner is handed to the base class; it later supplies the engine whose image manager
        /// loads the lock images.
        /// </summary>
        public ObjectTreeViewImpl(Talretec.Controls.Widgets.TreeView owner) : base(owner)
        {
            
        }

        private bool disposed = false;
        /// <summary>
        /// Runs only once. It detaches subscribers, drops the selection anchor and header, and
        /// disposes the lock and check parts before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                _lastItemSelected = null;
                part_HeaderTextBlock = null;
                this.Caption = null;
                if (this.part_Lock != null)
                {
                    this.part_Lock.Dispose();
                }
                if (this.part_Check != null)
                {
                    this.part_Check.Dispose();
                }
                this.automationPeer = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            Clicked.Dispose();
            Checked.Dispose();
            Locked.Dispose();
        }
        #endregion

        #region Override
        ///<summary/>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template part lookups use as-casts, so a part missing from the template stays null.
            // The code that uses these parts checks for null.
            part_HeaderTextBlock = this.Template.FindName("PART_HeaderTextBox", this) as TextBlock;
            this.part_Lock = this.Template.FindName("PART_Lock", this) as CheckImageImpl;
            // Lock images are loaded from the owner's image manager only when HasLock is true at
            // template time.
            if (this.HasLock == true && this.part_Lock != null)
            {
                this.part_Lock.CheckedImage = this.owner.Engine.ImageManager.GetImage("sm_lock.png");
                this.part_Lock.UnCheckedImage = this.owner.Engine.ImageManager.GetImage("sm_unlock.png");
            }

            this.part_Check = this.Template.FindName("PART_Check", this) as CheckBoxImpl;
        }
        #endregion

        #region Implementation of IAutomationPeerOverride

        private AutomationPeer automationPeer;

        /// <summary>
        /// Creates the peer on the first request and returns that same instance on every later
        /// call.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ObjectTreeViewImplAutomationPeer(this);
            }
            return automationPeer;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Without Ctrl, every realized container is cleared first, so a plain click selects just
        /// the clicked item; with Ctrl, earlier flags stay. With Shift and an existing anchor, the
        /// range between the anchor and the clicked item is flagged. Otherwise the clicked item is
        /// flagged and becomes the new anchor.
        /// </summary>
        private void SelectedItemChangedInternal(TreeViewItem tvItem)
        {
            // Deselect all the items if Control key is not pressed
            if (!KeyUtil.IsCtrlPressed)
            {
                foreach (var treeViewItemImpl in GetTreeViewItems(this, true))
                {
                    SetIsItemSelected(treeViewItemImpl, false);
                }
            }

            if (KeyUtil.IsShiftPressed && _lastItemSelected != null)
            {
                //// If Shift is pressed,range selection is done
                var items = GetTreeViewItemRange(_lastItemSelected, tvItem);

                if (items.Count > 0)
                {
                    foreach (var treeViewItem in items)
                    {
                        SetIsItemSelected(treeViewItem, true);
                    }

                    // The range follows display order, so the anchor moves to the lower item of
                    // the range, whichever end was clicked.
                    _lastItemSelected = items.Last();
                }
            }
            else
            {
                SetIsItemSelected(tvItem, true);
                _lastItemSelected = tvItem;
            }
        }

        /// http://www.codeproject.com/KB/WPF/tvmultiselection.aspx
        /// <summary>
        /// Gets the list of TreeViewItem's contained in the given ItemsControl, including nested ones.
        /// </summary>
        private static List<TreeViewItem> GetTreeViewItems(ItemsControl parentItem,
                                                           bool includeCollapsedItems,
                                                           List<TreeViewItem> itemList = null)
        {
            // Depth-first, pre-order walk: each container is added before its children, so the
            // list follows top-to-bottom display order. Children are visited only when
            // includeCollapsedItems is true or the item is expanded. Unrealized containers, for
            // which ContainerFromIndex gives null, are skipped with their subtrees. One list is
            // shared through the recursion.
            if (itemList == null)
            {
                itemList = new List<TreeViewItem>();
            }

            for (var i = 0; i < parentItem.Items.Count; i++)
            {
                var treeViewItem = parentItem.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem;
                if (treeViewItem != null)
                {
                    itemList.Add(treeViewItem);

                    if (includeCollapsedItems || treeViewItem.IsExpanded)
                    {
                        GetTreeViewItems(treeViewItem, includeCollapsedItems, itemList);
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// Gets the list of TreeViewItem's that exists between the given two elements in a TreeView.
        /// </summary>
        /// <param name="start">The starting TreeViewItem object in the range.</param>
        /// <param name="end">The ending TreeViewItem object in the range.</param>
        /// <returns>Returns the list of TreeViewItem between the given two elements.</returns>
        private List<TreeViewItem> GetTreeViewItemRange(TreeViewItem start, TreeViewItem end)
        {
            // Get the list of TreeViewItems existing in the TreeView
            var items = GetTreeViewItems(this, false);
            // Only visible items are listed, with collapsed subtrees left out, so the range
            // matches what is shown. Example: an anchor at index 6 and a click at index 2 give
            // indMin 2 and a count of 6 - 2 + 1 = 5, which is items 2 through 6.
            var indStart = items.IndexOf(start);
            var indEnd = items.IndexOf(end);

            var indMin = indStart > indEnd || indStart == -1 ? indEnd : indStart;
            var itemCount = indStart > indEnd ? indStart - indEnd + 1 : indEnd - indStart + 1;
            // When neither item is in the visible list the range is empty. When only the anchor is
            // missing (indStart -1), indMin is indEnd and the count is 1, so the range is the
            // clicked item alone.
            if (indStart == -1 && indEnd == -1)
            {
                itemCount = 0;
            }
            else if (indStart == -1 || indEnd == -1)
            {
                itemCount = 1;
            }

            if (itemCount <= 0) return new List<TreeViewItem>();

            // Get the range between the given two elements in the TreeView.
            return items.GetRange(indMin, itemCount);
        }
        
        #endregion

        /// <summary>
        /// Shared callback for IsChecked and IsLocked, with this tree view as the sender. Locked is
        /// raised only while HasLock is true.
        /// </summary>
        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ObjectTreeViewImpl tvi = (ObjectTreeViewImpl)d;
            if (tvi.Checked != null && e.Property.Name.Equals("IsChecked"))
            {
                tvi.Checked(d, e);
            }
            else if (tvi.HasLock == true && tvi.Locked != null && e.Property.Name.Equals("IsLocked"))
            {
                tvi.Locked(d, e);
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // Presses that originate on a Shape or a Grid are ignored entirely: there is no
            // selection change and no Clicked event.
            if (e.OriginalSource is Shape || e.OriginalSource is Grid)
                return;

            // A press inside a check box leaves the selection alone, and in Single mode selection
            // is left to the base tree view.
            var checkBox = Util.FindParent<System.Windows.Controls.CheckBox>((FrameworkElement)e.OriginalSource);
            var tvi = Util.FindParent<TreeViewItem>((FrameworkElement)e.OriginalSource);
            if (checkBox == null && tvi != null && SelectionMode != System.Windows.Controls.SelectionMode.Single)
            {
                SelectedItemChangedInternal(tvi);
            }


            // Clicked also fires in Single mode and for check-box presses, but only when the item
            // is a TreeViewItemImpl and IsEventLock is off.
            if (!IsEventLock && tvi is TreeViewItemImpl && Clicked != null)
            {
                Clicked(((TreeViewItemImpl)tvi).Owner, e);
            }
        }
    }
}
