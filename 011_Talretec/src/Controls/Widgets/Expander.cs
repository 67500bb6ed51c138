/*
 * Wraps a lazily created ExpanderImpl in a widget with one child view, which can be built on
 * demand from XmlText through LazyViewCreater. GetImpl creates the native expander on first use
 * and hooks its Expanded, Collapsed and Commanding events. Those handlers call LoadChild, so the
 * child exists once the user opens or checks the expander, and then go through OnCommanding to the
 * engine's ActorManager and the Commanding and BindCommanding events. Setters that change native
 * state in code raise IsEventLock around the change, so the native events that follow run no
 * command and skip Commanding, while BindCommanding still fires. Dispose detaches the events and
 * releases the child views and the native element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    public sealed class Expander : Widget, ILazyView
    {
        /// <summary>
        /// Created only by GetImpl. Every property that reads or writes native state goes through
        /// GetImpl, so touching any of them builds the native element and hooks its events.
        /// </summary>
        private ExpanderImpl impl;
        private View child;
        private bool disposed = false;

        /// <summary>
        /// Used only as a switch: LoadChild does nothing while this is null or empty, and calls
        /// LazyViewCreater once it holds text.
        /// </summary>
        public string XmlText { get; set; }
        /// <summary>
        /// Must be set whenever XmlText is non-empty, because LoadChild calls it without checking
        /// for null.
        /// </summary>
        public ILazyViewCreater LazyViewCreater { get; set; }

        /// <summary>
        /// Filled by LazyViewCreater.CreateChildViews, which is given this expander. The getter
        /// creates the list on first read, so callers always get a list.
        /// </summary>
        private List<View> children = null;
        public List<View> Children
        {
            get
            {
                if (children == null)
                    children = new List<View>();

                return children;
            }
        }

        /// <summary>
        /// 자식 View를 설정한다.
        /// <seealso cref="View"/>
        /// </summary>
        public View Child
        {
            get { return child; }
            set
            {
                // A null value is ignored, so this setter cannot clear the current child.
                if (value == null)
                    return;

                value.Parent = this;
                child = value;
                // Goes through GetImpl, so assigning a child also builds the native expander if it
                // does not exist yet.
                GetImpl().Content = child.GetNativeImpl();
            }
        }

        /// <summary>
        /// 확장기의 머리글 명칭이다.
        /// </summary>
        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        /// <summary>
        /// 설정된 항목에 대한 펼치기 여부를 확인하는 변경자이다.
        /// </summary>
        public bool IsExpand
        {
            get { return GetImpl().IsExpanded; }
            set
            {
                // The lock stays raised through OnExpanding, the state change and the update. The
                // Expanded or Collapsed handler this triggers therefore skips ActorManager.Run and
                // Commanding, but it still calls LoadChild and raises BindCommanding.
                IsEventLock = true;
                if (value == true)
                    GetImpl().OnExpanding();

                GetImpl().IsExpanded = value;

                // Only expanding refreshes the content. Update(-1) reaches Child here because
                // IsExpand is already true.
                if (value == true)
                    Update(-1);
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 체크 페턴 객체이다.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return GetImpl().IsChecked;
            }
            set
            {
                // Checking from code uses the same lock, so impl_Commanding still loads the child
                // but runs no command.
                IsEventLock = true;
                GetImpl().IsChecked = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 이벤트가 실행할 위젯의 종류이다.
        /// <seealso cref="ContainerType"/>
        /// </summary>
        public ContainerType ContainerType
        {
            // Read by OnCommanding as the running source type, by DoMnemonic to choose its
            // behaviour, and by LoadChild when it asks LazyViewCreater for the child views.
            get { return GetImpl().ContainerType; }
            set { GetImpl().ContainerType = value; }
        }

        /// <summary>
        /// 명령이 실행될 경우에 발생하는 이벤트이다.
        /// </summary>
        public event EventHandler Commanding;
        /// <summary>
        /// 속성이 연결된 이벤트이다.
        /// </summary>
        public event EventHandler BindCommanding;

        public bool IsSupportAni
        {
            get { return GetImpl().IsSupportAni; }
            set { GetImpl().IsSupportAni = value; }
        }
        /// <summary>
        /// While false, Update returns early for any Visibility other than Show. Init resets it to
        /// false.
        /// </summary>
        public bool IsForcedUpdate { get; set; }

        private Expander(Engine engine)
                    : base(engine)
        {

        }

        /// <summary>
        /// 초기화 함수이다.
        /// </summary>
        /// <param name="engine"><see cref="Native.DirectUIEngine"/> 인수이다.</param>
        /// <returns><see cref="Expander"/>을 돌려준다.</returns>
        public static Expander Create(Engine engine)
        {
            // The constructor is private, so Create is the only way to build an Expander, and
            // every instance has gone through Init.
            Expander expander = new Expander(engine);
            expander.Init();
            return expander;
        }

        protected override void Init()
        {
            base.Init();
            Width = -2; //자동크기 지정함
            // IsSupportAni writes into the native element, so Init already creates the
            // ExpanderImpl and hooks its events through GetImpl.
            IsSupportAni = true;
            IsForcedUpdate = false;
        }

        protected override void Dispose(bool disposing)
        {
            // A second call returns here, after the first call has already nulled impl, child and
            // children.
            if (this.disposed)
                return;

            if (disposing)
            {
                // Runs first, while impl is still set, because UnregisterEvent only detaches the
                // native handlers from a non-null impl.
                UnregisterEvent();

                if (child != null)
                {
                    child.Dispose();
                    child = null;
                }

                if (Child != null)
                {
                    Child.Dispose();
                    Child = null;
                }

                XmlText = null;
                LazyViewCreater = null;

                // Disposes every view created by LazyViewCreater, skipping null entries. The list
                // is then set back to null.
                if (children != null)
                {
                    foreach (var child in children)
                    {
                        if (child != null)
                        {
                            child.Dispose();
                        }

                    }
                    children.Clear();
                    children = null;
                }

                if (impl != null)
                {
                    // Caption is cleared while impl is still set. The Caption setter goes through
                    // GetImpl, so after impl is nulled it would build a new ExpanderImpl.
                    Caption = null;
                    impl.Dispose();
                    impl = null;
                }
            }

            // The base class is disposed only after this widget's own parts are released.
            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.Expanded -= new RoutedEventHandler(impl_Expanded);
                impl.Collapsed -= new RoutedEventHandler(impl_Collapsed);
                impl.Commanding -= new System.Windows.DependencyPropertyChangedEventHandler(impl_Commanding);
            }

            Commanding.Dispose();
            BindCommanding.Dispose();
        }

        public override void Focus()
        {
            if (Child != null)
                Child.Focus();
        }

        public override void ShowMnemonic()
        {
            // Mnemonics are suppressed only when the expander is inside a ScrollImpl whose
            // ContainerType is Submenu and is currently expanded. In every other case, including
            // when there is no ScrollImpl parent, the base behaviour runs.
            ScrollImpl sc = Util.FindParent<ScrollImpl>(GetImpl());
            if (sc != null)
            {
                if (sc.ContainerType == ContainerType.Submenu && IsExpand == true)
                {
                    return;
                }
            }

            base.ShowMnemonic();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // Builds the lazy child first, so the search reaches views that have not been shown
            // yet. Only the single Child and its descendants are searched, not the other entries
            // of Children.
            LoadChild();

            if (child == null)
                return null;

            if (child.Id == id)
                return child;

            if (descendant)
                return child.Find(id, descendant);

            return null;
        }

        public override void Update( int flag )
        {
            // IsForcedUpdate lets a hidden expander still update.
            if ( IsForcedUpdate == false && Visibility != AttrType.Visibility.Show )
            {
                return;
            }

            base.Update( flag );

            // A collapsed expander does not update its content. The content is refreshed when
            // IsExpand is set to true or when LoadChild runs.
            if ( IsExpand && (Child != null) )
                Child.Update( flag );
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public override IMnemonicContainer DoMnemonic()
        {
            // In a Dialog container, the header press is simulated whatever the current state.
            // Otherwise it is simulated only while collapsed, so a mnemonic opens the expander but
            // never closes it, and focus then moves into Child. The method always returns null.
            if (ContainerType == ContainerType.Dialog)
            {
                //펼쳐지는 메뉴라면 펼쳐졌는지 확인하기 위해서 click를 device simulation 해준다
                GetImpl().OnPartHeaderMouseDown();
            }
            else
            {
                if (IsExpand == false)
                {
                    GetImpl().OnPartHeaderMouseDown();
                }

                Focus();
            }

            return null;
        }

        public override bool IsCommandEnabled
        {
            get
            {
                //자식 Command가 실행 가능한지 확인한다.
                if (child != null && (child as Widget).IsCommandEnabled == true)
                {
                    return true;
                }

                return false;
            }
        }
        #region 이벤트 처리기
        /// <summary>
        /// 펼치기 이벤트 처리기
        /// </summary>
        private void impl_Expanded(object sender, RoutedEventArgs e)
        {
            // LoadChild runs here even while IsEventLock is raised, so expanding from code still
            // builds the child.
            LoadChild();

            OnCommanding(CommandType.Done_Click);
        }

        /// <summary>
        /// 접기 이벤트 처리기
        /// </summary>
        private void impl_Collapsed(object sender, RoutedEventArgs e)
        {
            // Collapsing raises the same Done_Click command type as expanding.
            OnCommanding(CommandType.Done_Click);
        }

        /// <summary>
        /// 콘텍스트 이벤트 처리기이다.
        /// </summary>
        private void impl_Commanding(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Only IsChecked notifications are handled. Other property changes reported by the
            // native element are ignored.
            if (e.Property.Name.Equals("IsChecked"))
            {
                LoadChild();
                OnCommanding(CommandType.Done_IsCheck);
            }
        }
        #endregion

        private void OnCommanding(CommandType commandType)
        {
            // No command runs while IsEventLock is raised or when CommandRef is null.
            // SetRunningSourceType is called before Run, so the run is tagged with this expander's
            // ContainerType.
            if (IsEventLock == false)
            {
                if (CommandRef != null)
                {
                    Engine.ActorManager.SetRunningSourceType(ContainerType);

                    if (commandType == CommandType.Done_Click)
                    {
                        Engine.ActorManager.Run(this);
                    }
                    else
                    {
                        // Other command types are wrapped in RunEventArgs. It is built with
                        // Done_Click and then overwritten with the actual type, e.g. Done_IsCheck
                        // from impl_Commanding.
                        var e = new RunEventArgs(Engine, this, CommandType.Done_Click);
                        e.CommandType = commandType;
                        Engine.ActorManager.Run(e);
                    }
                }
            }

            //각 맴버에 있는 BindEvent를 처리해준다.
            BindCommanding?.Invoke(this, null);

            //스페셜하게 실행을 정지 시킬 때에는, Command 가 null일 경우만 체크해서는 안된다.
            if (IsEventLock == false)
            {
                Commanding?.Invoke(this, null);
            }
        }

        private ExpanderImpl GetImpl()
        {
            // The three handlers are attached exactly once, when the native element is created.
            // UnregisterEvent detaches the same three.
            if (impl == null)
            {
                impl = new ExpanderImpl(Engine);
                impl.Expanded += new RoutedEventHandler(impl_Expanded);
                impl.Collapsed += new RoutedEventHandler(impl_Collapsed);
                impl.Commanding += new System.Windows.DependencyPropertyChangedEventHandler(impl_Commanding);
            }

            return impl;
        }

        private void LoadChild()
        {
            // When XmlText is null or empty this does nothing, so a Child assigned directly is
            // left alone. XmlText is not cleared, so every later call calls CreateChildViews
            // again.
            if (string.IsNullOrEmpty(XmlText) == false)
            {
                LazyViewCreater.CreateChildViews(this, this.ContainerType);
                // Child is taken from Children only when exactly one view exists. With zero or
                // several views, Child keeps its previous value.
                if (Children != null && Children.Count == 1)
                {
                    Child = Children[0];
                }
                if (Child != null)
                {
                    // The new content is updated with -1 whether or not the expander is expanded.
                    Child.Update(-1);
                }
            }
        }
    }
}
