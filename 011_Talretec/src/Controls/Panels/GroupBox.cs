/*
 * Shows a captioned group whose content is a Linear panel, vertical by default. GetImpl creates
 * the GroupBoxImpl element on first use and sets its Content to the panel's native element,
 * creating the panel as well. Widgets added here are kept both in a local list and in the panel:
 * Find, Update and HitTest walk the local list, while GetAt and Count ask the panel. Dispose
 * releases the child widgets, then the panel, then the element.
 */
using System.Collections.Generic;
using System.Linq;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using GroupBox = System.Windows.Controls.GroupBox;
using FrameworkElement = System.Windows.FrameworkElement;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using TalretecNativeImpl = Talretec.Controls.Native.GroupBoxImpl;
using Talretec.Controls.Widgets;
using System.Windows.Input;
using Talretec.Controls.Native;
using Panel = Talretec.Controls.Panels.Panel;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// 그룹박스. 타이틀이 있는 선형배치 등
    /// </summary>
    public sealed class GroupBox : Panel, IWidgetCollection
    {
        /// <summary>
        /// Created on first use by GetImpl, with the panel's native element as its content.
        /// </summary>
        private GroupBoxImpl impl;
        /// <summary>
        /// Inner layout; GetPanel creates it with arrow-key focus set to cycle.
        /// </summary>
        private Linear panel;
        /// <summary>
        /// Null until the first Add, so Children, Find, Update and HitTest see nothing before then.
        /// </summary>
        private List<Widget> children;

        /// <summary>
        /// 세로선형여부
        /// </summary>
        public bool Vert { get => GetPanel().Vert; set => GetPanel().Vert = value; }
        /// <summary>
        /// 구분선 유무
        /// </summary>
        public bool HasSeparator
        {
            get => GetImpl().SeparatorVisibility == System.Windows.Visibility.Visible;
            // Off maps to Collapsed, so a hidden separator takes no layout space.
            set => GetImpl().SeparatorVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// 타이틀
        /// </summary>
        public string Caption { get => GetImpl().Caption; set => GetImpl().Caption = value; }

        public bool Small { get => GetImpl().Small; set => GetImpl().Small = value; }

        /// <summary>
        /// 컴포넌트에 타이틀로 여러 종류의 표현방법을 설정하기 위한 프로퍼티 값
        /// </summary>
        public ContainerType ContainerType { get => GetImpl().ContainerType; set => GetImpl().ContainerType = value; }

        public bool IsRadioOwner
        {
            get
            {
                return GetImpl().IsRadioOwner;
            }
            set
            {
                GetImpl().IsRadioOwner = value;
            }
        }

        private bool disposed;

        private GroupBox(Engine engine) : base(engine) { }

        /// <summary>
        /// 객체화
        /// </summary>
        /// <param name="engine">엔진 핸들</param>
        /// <returns>객체</returns>
        public static GroupBox Create(Engine engine)
        {
            GroupBox value = new GroupBox(engine);
            // Init runs after construction and sets Vert and HasSeparator, which build the panel
            // and the element.
            value.Init();
            return value;
        }

        protected override void Init()
        {
            base.Init();
            // Setting Vert creates the panel; setting HasSeparator then creates the element and
            // wires the panel in as its content.
            Vert = true;
            HasSeparator = true;
        }

        /// <summary>
        /// Releases children, then the panel, then the element, then the base class; the list is
        /// disposed and set to null only when it held widgets.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                if (children != null && 0 < children.Count)
                {
                    foreach (Widget widget in children)
                        widget.Dispose();
                    children.Clear();
                    children = null;
                }
                if (panel != null)
                {
                    panel.Dispose();
                    panel = null;
                }
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }


        /// <summary>
        /// ID 로 노드 찾기
        /// </summary>
        /// <param name="id">노드의 ID</param>
        /// <param name="descendant">후손 검색 여부</param>
        /// <returns>찾은 노드</returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // Searches only widgets added through this object's Add, depth first in insertion
            // order.
            if (string.IsNullOrEmpty(id))
                return null;
            if (children == null)
                return null;
            foreach (Widget widget in children)
            {
                if (widget.Id == id)
                    return widget;
                if (descendant)
                {
                    ITalretecView child = widget.Find(id, descendant);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        /// <summary>
        /// 갱신
        /// </summary>
        /// <param name="flag">갱신 플래그</param>
        public override void Update(int flag)
        {
            base.Update(flag);
            // The base update always runs; children are updated only while this box is Visible.
            if (Visibility != AttrType.Visibility.Visible)
                return;
            if (children != null)
            {
                foreach (Widget widget in children)
                    widget.Update(flag);
            }
        }

        /// <summary>
        /// 프레임워크 구현체 반환
        /// </summary>
        /// <returns>프레임워그 구현체</returns>
        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Tests in order: the children, where the first hit wins, then the base class, then the
        /// caption part, which reports the group box itself. A hidden box, or one to which nothing
        /// has been added, returns null without testing the caption.
        /// </summary>
        public override ITalretecWidget HitTest(System.Windows.Point screen)
        {
            if (Children == null)
                return null;
            if (Visibility != AttrType.Visibility.Visible)
                return null;

            ITalretecWidget target = null;

            foreach (Widget widget in Children)
            {
                target = widget.HitTest(screen);
                if (target != null)
                    break;
            }

            if (target != null)
                return target;
            target = base.HitTest(screen);
            if (target != null)
                return target;

            if (Widget.HitTest(GetImpl().PartCaption, screen))
                return this;


            return null;
        }

        /// <summary>
        /// 특정 위치의 표준위젯을 반환
        /// </summary>
        /// <param name="index">위치</param>
        /// <returns>표준위젯</returns>
        public override ITalretecWidget GetAt(int index)
        {
            // Indexes the panel's widgets rather than the local list.
            return GetPanel().GetAt(index);
        }

        /// <summary>
        /// 위젯 추가
        /// </summary>
        /// <param name="widget">추가할 위젯</param>
        public override void Add(ITalretecWidget widget)
        {
            if (widget is null)
                return;

            if (children is null)
                children = new List<Widget>();

            // Recorded locally before the panel adds it; an argument that is not a Widget is
            // stored as null.
            children.Add(widget as Widget);

            GetPanel().Add(widget);
            // The panel's Add sets Parent to the panel, so this later assignment makes the group
            // box the parent.
            widget.Parent = this;
            // The group box's own item margin is applied after any margin the panel applied.
            ApplyItemMargin(widget as Widget);

        }

        /// <summary>
        /// Counts through the panel rather than the local list.
        /// </summary>
        public override int Count => GetPanel().Count;

        public override List<Widget> Children => children;

        IList<Widget> IWidgetCollection.Children => Children;

        private GroupBoxImpl GetImpl()
        {
            if (impl is null)
            {
                impl = new GroupBoxImpl();
                // Building the element also builds the panel, so the content is in place from the
                // start.
                impl.Content = GetPanel().GetNativeImpl();
            }
            return impl;
        }

        private Linear GetPanel()
        {
            if (panel is null)
            {
                panel = Linear.Create(Engine);
                // Cycle makes arrow-key focus wrap from the last focusable child back to the first
                // within the panel.
                KeyboardNavigation.SetDirectionalNavigation(panel.GetNativeImpl(), KeyboardNavigationMode.Cycle);
                panel.Width = -2;
                panel.Height = -2;
            }
            return panel;
        }

        public override string Id
        {
            get => base.Id;
            set
            {
                base.Id = value;
                // A non-null id also makes sure the inner panel exists.
                if (value != null)
                    GetPanel();
            }
        }
    }
}
