/*
 * Menu widget that lists open windows or documents as WindowListItems on a lazily created
 * WindowListImpl. It is filled in one of two ways: SetWindowList with a dictionary replaces every
 * item at once, while the id and caption overload appends one item through AddDocItem. Each item's
 * Commanding event goes to item_Commanding, which stores the chosen id in SelectedId and then runs
 * the engine's ActorManager with this widget, so actors read SelectedId afterwards. Clear,
 * UnregisterEvent and Dispose detach those handlers so that items no longer call back into this
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Util;

namespace Talretec.Controls.Widgets
{
    public sealed class WindowList : Widget
    {
        private WindowListImpl impl = null;
        private string selectedId = null;
        private bool searchedForSeparator = false;
        /// <summary>
        /// Prefix put in front of sub-tab captions; item_Commanding strips it off again, so it must
        /// stay identical in both places.
        /// </summary>
        private const string subItemString = "  ┗";
        /// <summary>
        /// Width limit handed to PathUtil.AbbreviatePathName when captions are shortened.
        /// </summary>
        private const double maxWidth      = 300;

        #region property
        public List<WindowListItem> Children { get { return this.GetImpl().Children; } }
        public string SelectedId { get { return this.selectedId; } }

        /// <summary>
        /// Set lazily by SetSeparator; stays null when no separator precedes this list in its menu.
        /// </summary>
        private Widget separator { get; set; }
        #endregion

        #region constructor
        private WindowList(Engine engine)
            : base(engine)
        { }

        public static WindowList Create(Engine engine)
        {
            WindowList instance = new WindowList(engine);
            instance.Init();
            return instance;
        }

        protected override void Init()
        {
            base.Init();

            this.Width = SizeType.AutoWithParentSize;
            this.Height = SizeType.Autosize;
        }
        #endregion

        #region IDisposable
        private bool disposed = false;

        /// <summary>
        /// Handlers are detached before the impl is disposed, because UnregisterEvent walks the
        /// impl's children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                this.UnregisterEvent();
                this.selectedId = null;
                this.separator = null;

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            foreach (WindowListItem item in this.GetImpl().Children)
            {
                item.Commanding -= this.item_Commanding;
            }
        }
        #endregion

        /// <summary>
        /// True as soon as any single item shows a mnemonic; an empty or missing list gives false.
        /// </summary>
        public override bool IsShowMnemonic
        {
            get
            {
                if (this.Children != null)
                {
                    foreach (WindowListItem item in this.Children)
                    {
                        if (item.IsShowMnemonic)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        #region override methods
        /// <summary>
        /// Only this widget's own id matches; items are never searched, even when descendant is
        /// true.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.Id == id)
            {return this;}
            return null;
        }

        /// <summary>
        /// Focus goes to the first item that is both enabled and visible, and nothing happens when
        /// no item qualifies.
        /// </summary>
        public override void Focus()
        {
            if (this.Children != null)
            {
                foreach (WindowListItem item in this.Children)
                {
                    if (item.IsEnabled && item.Visibility == AttrType.Visibility.Visible)
                    {
                        item.Focus();
                        return;
                    }
                }
            }
        }

        public override void Update(int flag)
        {
            base.Update(flag);

            foreach (WindowListItem item in this.Children)
            {
                item.Update(flag);
            }
        }

        /// <summary>
        /// The separator is looked up only once, and searchedForSeparator keeps a failed lookup
        /// from repeating. Afterwards the separator is shown while the list has items and collapsed
        /// when it is empty.
        /// </summary>
        private void ShowHideSeparator()
        {
            if (this.searchedForSeparator == false)
            {
                this.SetSeparator();
                this.searchedForSeparator = true;
            }

            if (this.separator != null)
            {
                if (0 < this.Children.Count)
                {
                    this.separator.Visibility = AttrType.Visibility.Visible;
                }
                else
                {
                    this.separator.Visibility = AttrType.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Climbs the parent chain to the first MainMenuItem, then scans the items before this one
        /// from nearest to farthest. A WidgetMenuItem holding a Separator is stored and ends the
        /// scan, and so does any other visible item. If FindIndex returns -1, the loop starts at -2
        /// and never runs.
        /// </summary>
        private void SetSeparator()
        {
            ITalretecView parent = this.Parent;
            MainMenuItem parentMenu = null;
            MenuItemBase foundItem = null;

            while (parent != null)
            {
                parentMenu = parent as MainMenuItem;
                if (parentMenu == null)
                {
                    parent = parent.Parent;
                }
                else
                {
                    for (int i = parentMenu.FindIndex(this) - 1; -1 < i; i--)
                    {
                        foundItem = parentMenu.GetAt(i);
                        if (foundItem is WidgetMenuItem)
                        {
                            WidgetMenuItem wItem = foundItem as WidgetMenuItem;
                            if (wItem == null || wItem.Widget == null)
                            {
                                continue;
                            }

                            if (wItem.Widget is Separator)
                            {
                                this.separator = wItem.Widget as Widget;
                                break;
                            }
                        }
                        else if (foundItem != null && foundItem.Visibility == AttrType.Visibility.Visible)
                        {
                            break;
                        }
                    }

                    // This break ends the parent walk once the nearest menu has been scanned,
                    // whether a separator was found or not.
                    break;
                }
            }

            parent = null;
            parentMenu = null;
            foundItem = null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }
        #endregion
        private WindowListImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new WindowListImpl(this.Engine);
            }

            return this.impl;
        }

        /// <summary>
        /// The stored id is set before ActorManager.Run, so the actor sees the new selection.
        /// </summary>
        private void item_Commanding(object sender, EventArgs e)
        {
            WindowListItem item = sender as WindowListItem;

            // An item with neither an id nor a tooltip falls back to its displayed caption, which
            // may carry the sub-tab prefix.
            string id = !string.IsNullOrEmpty(item.Id) ? item.Id : item.Caption;

            // For example, a caption of "  ┗report" gives index 0, and removing the three prefix
            // characters leaves "report".
            int index = id.IndexOf(subItemString);

            if (-1 < index)
            {
                id = id.Remove(index, subItemString.Length);
            }

            this.selectedId = id;

            this.Engine.ActorManager.Run(this, null);
        }
        /// <summary>
        /// Handlers are removed before ClearItem so that discarded items keep no reference to this
        /// list.
        /// </summary>
        public void Clear()
        {
            if (this.Children != null && 0 < this.Children.Count)
            {
                foreach (WindowListItem item in this.GetImpl().Children)
                {
                    item.Commanding -= this.item_Commanding;
                }

                this.GetImpl().ClearItem();
            }
        }
        /// <summary>
        /// Replaces the whole list. Each entry is inserted at position 0, so the last dictionary
        /// entry ends up on top, and mnemonics count down from frames.Count modulo 10. With three
        /// frames, the first entry gets "3" and the last gets "1", which makes the list read 1, 2,
        /// 3 from the top. With twelve frames, the first entry gets "2".
        /// </summary>
        public void SetWindowList(Dictionary<string, FrameWindow> frames, bool isEllipsis = true)
        {
            this.Clear();

            int index = frames.Count;

            foreach (KeyValuePair<string, FrameWindow> pair in frames)
            {
                WindowListItem item = WindowListItem.Create(this.Engine, null, null, null, ((index) % 10).ToString());
                item.Id = pair.Key;
                if (isEllipsis == true)
                {
                    // The full key stays available as Id and ToolTip; only the caption is
                    // shortened.
                    String tailString = PathUtil.AbbreviatePathName(pair.Key, maxWidth);
                    item.Caption = tailString;
                }
                else
                {
                    item.Caption = pair.Key;
                }
                item.IsChecked = false;
                item.Width = SizeType.AutoWithParentSize;
                item.Height = SizeType.AutoWithParentSize;
                item.Visibility = AttrType.Visibility.Visible;

                item.Commanding += this.item_Commanding;
                item.IsChecked = false;
                item.ToolTip = pair.Key;
                
                this.GetImpl().InsertItem(0, item);

                index -= 1;
            }

            // The topmost item, which is the last dictionary entry, is marked as checked.
            if (0 < this.Children.Count)
            {
                this.Children[0].IsChecked = true;
            }
        }

        /// <summary>
        /// An empty id falls back to the caption for the key. The tooltip keeps the converted key
        /// at full length, and the sub-tab prefix is added after abbreviation so that shortening
        /// can never cut it off.
        /// </summary>
        public void SetWindowList(string id, string caption, bool isSelected, bool isSubTab = false, bool isEllipsis = true)
        {
            string key = !string.IsNullOrEmpty(id) ? id : caption;
            key = VfsUtils.ConvertToTitlePath(key);
            string tooltip = key;
            if (isEllipsis == true)
            {
                key = PathUtil.AbbreviatePathName(key, maxWidth);
            }
            if (isSubTab == true)
            {
                key = key.Insert(0, subItemString);
            }
            this.AddDocItem(id, key, isSelected, tooltip);
         }

        /// <summary>
        /// The mnemonic is one more than the impl's current Items count modulo 10, so the first
        /// item gets "1", the tenth "0" and the eleventh "1" again. An empty id falls back to the
        /// tooltip, which is the value item_Commanding then reports.
        /// </summary>
        private void AddDocItem(string id, string caption, bool isSelected, string tooltip="")
        {
            WindowListItem item = WindowListItem.Create(this.Engine, null, null, null, ((this.GetImpl().Items.Count + 1) % 10).ToString());
            item.Id = !string.IsNullOrEmpty(id) ? id : tooltip;
            item.Caption = caption;
            item.IsChecked = isSelected;
            if (!string.IsNullOrEmpty(tooltip))
                item.ToolTip = tooltip;
            item.Width = SizeType.AutoWithParentSize;
            item.Height = SizeType.AutoWithParentSize;
            item.Visibility = AttrType.Visibility.Visible;
            item.Commanding += this.item_Commanding;

            this.GetImpl().AddItem(item);
        }

    }
}
