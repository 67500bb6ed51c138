using String = System.String;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 객체 트리 뷰 아이템.
    /// </summary>
    public sealed class ObjectTreeViewItem : TreeViewItem
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectTreeViewItem" /> class.
        /// </summary>
        /// <param name="engine">engine</param>
        private ObjectTreeViewItem(Engine engine) : base(engine) { }

        /// <summary>
        /// Create a <see cref="ObjectTreeViewItem"/>.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns></returns>
        public static ObjectTreeViewItem Create(Engine engine)
        {
            ObjectTreeViewItem instance = new ObjectTreeViewItem(engine);
            instance.Init();
            return instance;
        }
        #endregion Constructors

        /// <summary>  
        /// TreeViewItem의 선택상태  
        /// </summary>  
        public override bool IsSelected
        {
            // Setting selection from code holds the event lock so it is not treated as a user
            // selection.
            get { return (this.GetImpl() as ObjectTreeViewItemImpl).IsSelectedItem; }
            set
            {
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewItemImpl).IsSelectedItem = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 트리 Item의 Lock vector graphic을 표시할지 여부를 가져옵니다.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        public bool? IsLocked
        {
            get { return (this.GetImpl() as ObjectTreeViewItemImpl).IsLocked; }
            set
            {
                IsEventLock = true;
                (this.GetImpl() as ObjectTreeViewItemImpl).IsLocked = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 아이템의 편집 가능 여부를 가져오거나 설정합니다.
        /// </summary>
        /// <value>
        ///   <c>true</c> if editable; otherwise, <c>false</c>.
        /// </value>
        public bool Editable
        {
            get { return (this.GetImpl() as ObjectTreeViewItemImpl).IsEditable; }
            // Unlike the other setters this one does not take the event lock.
            set { (this.GetImpl() as ObjectTreeViewItemImpl).IsEditable = value; }
        }

        /// <summary>
        /// True when child is the last of this item's children (014 walks the children by index
        /// up to it).
        /// </summary>
        public bool IsLastItem(ObjectTreeViewItem child)
        {
            return this.Children.Count > 0 && this.Children[this.Children.Count - 1] == child;
        }

        protected override TreeViewItemImpl OnCreateTreeViewItemImpl()
        {
            // Called by the base class to create the impl; the casts to ObjectTreeViewItemImpl in
            // this class depend on it.
            return new ObjectTreeViewItemImpl(this);
        }
    }
}
