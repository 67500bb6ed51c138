/*
 * Specializes TreeView for object trees by supplying an ObjectTreeViewImpl through
 * OnCreateTreeViewImpl and casting the inherited impl to reach its extra members. Caption, check
 * state, lock state and selected items are exposed as properties, and their setters hold
 * IsEventLock so that changes made from code do not raise commands. The impl's Checked and Locked
 * events are always forwarded to subscribers, but they issue the Done_IsCheck and Done_IsLocked
 * commands only when the lock is not held. Dispose detaches the three impl handlers and then
 * disposes the impl.
 */
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 객체를 표시하기 위한 트리 뷰.
    /// </summary>
    public sealed class ObjectTreeView : TreeView
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectTreeView" /> class.
        /// </summary>
        private ObjectTreeView(Engine engine) : base(engine) { }

        /// <summary>
        /// Create a <see cref="ObjectTreeView"/>.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns></returns>
        public static ObjectTreeView Create(Engine engine)
        {
            ObjectTreeView instance = new ObjectTreeView(engine);
            instance.Init();
            return instance;
        }
        #endregion Constructors

        #region implements Disposable
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed while the impl still exists, before it is disposed and
                // cleared.
                this.UnregisterEvent();
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// The impl field is inherited, and it is cast back to ObjectTreeViewImpl to reach the
        /// events subscribed in OnCreateTreeViewImpl.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                (this.impl as ObjectTreeViewImpl).Clicked -= this.impl_Clicked;
                (this.impl as ObjectTreeViewImpl).Checked -= this.ObjectTreeView_Checked;
                (this.impl as ObjectTreeViewImpl).Locked -= this.ObjectTreeView_Locked;
            }
            this.Checked.Dispose();
            this.Locked.Dispose();
        }
        #endregion

        #region implements Widget Event

        public event System.Windows.DependencyPropertyChangedEventHandler Checked;
        public event System.Windows.DependencyPropertyChangedEventHandler Locked;
        #endregion

        /// <summary>
        /// Called when [create tree view impl].
        /// </summary>
        /// <returns></returns>
        protected override TreeViewImpl OnCreateTreeViewImpl()
        {
            // The base class calls this to obtain its impl. Storing the impl in the inherited
            // field and subscribing here ties each handler to exactly the instance that
            // UnregisterEvent later detaches.
            this.impl = new ObjectTreeViewImpl(this);
            (this.impl as ObjectTreeViewImpl).Clicked += this.impl_Clicked;
            (this.impl as ObjectTreeViewImpl).Checked += this.ObjectTreeView_Checked;
            (this.impl as ObjectTreeViewImpl).Locked += this.ObjectTreeView_Locked;
            return this.impl;
        }

        /// <summary>
        /// Subscribers are notified even while IsEventLock is held. Only the follow-up command is
        /// suppressed, so a check change made from code still reaches Checked without issuing
        /// Done_IsCheck.
        /// </summary>
        private void ObjectTreeView_Checked(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (this.Checked != null)
                this.Checked(this, e);

            if (!IsEventLock)
                OnCommanding(CommandType.Done_IsCheck);
        }

        private void ObjectTreeView_Locked(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (this.Locked != null)
                this.Locked(this, e);

            // Same split as Checked: the Locked subscribers always run, and Done_IsLocked is
            // issued only for changes made while unlocked.
            if (!IsEventLock)
                OnCommanding(CommandType.Done_IsLocked);
        }

        /// <summary>
        /// 트리 Item의 Caption을 가져옵니다.
        /// </summary>
        /// <value>
        /// Caption입니다.
        /// </value>
        public string Caption
        {
            get { return (this.GetImpl() as ObjectTreeViewImpl).Caption; }
            set
            {
                // The lock spans only the assignment, so the Checked and Locked handlers skip
                // OnCommanding for any change the impl reports synchronously during the set.
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewImpl).Caption = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 트리 Item의 Check UI를 가져옵니다.
        /// </summary>
        /// <value>
        /// 트리 Item의 Check UI입니다.
        /// </value>
        public bool? IsChecked
        {
            get { return (this.GetImpl() as ObjectTreeViewImpl).IsChecked; }
            set
            {
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewImpl).IsChecked = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 트리 Item의 Lock UI를 가져옵니다.
        /// </summary>
        /// <value>
        /// 트리 Item의 LocK UI입니다.
        /// </value>
        public bool? HasLock
        {
            get { return (this.GetImpl() as ObjectTreeViewImpl).HasLock; }
            set
            {
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewImpl).HasLock = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 트리 Item의 Lock 이미지를 표시할지 여부를 가져옵니다.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        public bool? IsLocked
        {
            get { return (this.GetImpl() as ObjectTreeViewImpl).IsLocked; }
            set
            {
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewImpl).IsLocked = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 트리의 선택된 아이템들을 가져온다.
        /// </summary>
        /// <value>트리의 선택된 아이템들.</value>
        public System.Collections.IList SelectedItems
        {
            get { return (this.GetImpl() as ObjectTreeViewImpl).SelectedItems; }
            set
            {
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewImpl).SelectedItems = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// SelectionMode를 가져옵니다.
        /// </summary>
        /// <value>SelectionMode입니다.</value>
        public ListSelectionMode SelectionMode
        {
            get
            {
                // Only Multiple on the impl maps to Multiple. Single and Extended both read back
                // as Single.
                if ((this.GetImpl() as ObjectTreeViewImpl).SelectionMode == System.Windows.Controls.SelectionMode.Multiple)
                    return ListSelectionMode.Multiple;

                // ObjectTreeView is not support SelectionMode.Extended
                return ListSelectionMode.Single;
            }
            set
            {
                // Values other than Single and Multiple leave the impl's mode unchanged.
                if (value == ListSelectionMode.Single)
                    (this.GetImpl() as ObjectTreeViewImpl).SelectionMode = System.Windows.Controls.SelectionMode.Single;
                else if (value == ListSelectionMode.Multiple)
                    (this.GetImpl() as ObjectTreeViewImpl).SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
            }
        }

        /// <summary>
        /// True when item is the last of the tree's top-level items.
        /// </summary>
        public bool IsLastItem(ObjectTreeViewItem item)
        {
            // Compares by reference against the last top-level child. For example, with three
            // children only Children[2] returns true, and with no children the result is false.
            return this.Children.Count > 0 && this.Children[this.Children.Count - 1] == item;
        }
    }
}
