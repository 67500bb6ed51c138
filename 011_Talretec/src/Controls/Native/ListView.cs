namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// ListViewItem 오토메이션 피어
    /// </summary>
    public class ListViewItemImplAutomationPeer : SelectorItemAutomationPeer
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="item"></param>
        /// <param name="peer"></param>
        public ListViewItemImplAutomationPeer(object item, SelectorAutomationPeer peer)
            : base(item, peer)
        {
        }

        /// <summary>
        /// 오토메이션 클래스명 얻기
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            // Reports the WPF ListBoxItem class name instead of this peer's own type name.
            return "ListBoxItem";
        }

        /// <summary>
        /// 오토메이션 타입 반환
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        /// <summary>
        /// 오토메이션 이름 반환
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            // Only DataRowView items get a name. Any other item type is announced with an empty
            // name.
            System.Data.DataRowView dataRowView = this.Item as System.Data.DataRowView;

            if (dataRowView == null)
            {
                return string.Empty;
            }

            System.Data.DataRow dr = dataRowView.Row;

            if (dr == null)
            {
                return string.Empty;
            }

            // The name comes from the first column only: a string, the Caption of a Data, or the
            // text of a TextBlock. Any other value gives an empty name.
            if (dr.ItemArray[0] != null)
            {
                object drFirst = dr.ItemArray[0];
                if (drFirst is string)
                {
                    return drFirst as string;
                }
                else if (drFirst is Talretec.Controls.Data)
                {
                    return (drFirst as Talretec.Controls.Data).Caption;
                }
                else if (drFirst is TextBlock)
                {
                    return (drFirst as TextBlock).Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 차일드 엘리먼트 Peer 반환
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null keeps each list item a leaf, so the cell contents are not exposed as
            // separate children.
            return null;
        }
    }

    /// <summary>
    /// ListView 오토메이션 피어
    /// </summary>
    public class ListViewImplAutomationPeer : WrapperSelectorAutomationPeer
    {
        /// <summary>
        /// GUID for identification
        /// </summary>
        private string guid;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="owner">오토메이션에 등록할 오너</param>
        public ListViewImplAutomationPeer(ListViewImpl owner)
            : base(owner, typeof(ListViewItemImplAutomationPeer))
        {
            // A new GUID is created per peer instance, so the automation id stays stable only
            // while the same peer is in use.
            this.guid = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Automation Id 얻기
        /// </summary>
        /// <returns></returns>
        protected override string GetAutomationIdCore()
        {
            return this.guid;
        }

        /// <summary>
        /// 오토메이션 클래스 이름 얻기
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return "ListViewImpl";
        }

        /// <summary>
        /// 오토메이션 이름 얻기
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            ListViewImpl owner = this.Owner as ListViewImpl;

            if (owner == null)
            {
                return string.Empty;
            }

            // The name joins the caption and the mnemonic. For example, caption "Files" with
            // mnemonic "F" gives "Files : ALT+F", a caption alone gives "Files : ", and neither
            // gives an empty string.
            string caption = !string.IsNullOrEmpty(owner.Caption) ? owner.Caption : string.Empty;
            string accKey = !string.IsNullOrEmpty(owner.Mnemonic) ? owner.Mnemonic : string.Empty;

            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(caption))
            {
                sb.Append(string.Format("{0} : ", caption));
            }

            if (!string.IsNullOrEmpty(accKey))
            {
                sb.Append(string.Format("ALT+{0}", accKey));
            }

            return sb.ToString();
        }

        /// <summary>
        /// 오토메이션 타입 반환
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        /// <summary>
        /// 차일드 Peer 반환
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> children = base.GetChildrenCore();

            ListViewImpl owner = this.Owner as ListViewImpl;

            // Without header columns, only the item peers from the base class are exposed, or null
            // if there are none.
            if (owner == null || owner.Header == null || owner.Header.Count < 1)
            {
                if (children != null && children.Count >= 1)
                {
                    return children;
                }

                return null;
            }

            if (owner.ListViewHeaderSite != null)
            {
                AutomationPeer ap = UIElementAutomationPeer.CreatePeerForElement(owner.ListViewHeaderSite);

                if (ap != null)
                {
                    if (children == null)
                    {
                        children = new List<AutomationPeer>();
                    }

                    // The header peer is inserted at index 0 so that clients meet the column
                    // header before the rows.
                    children.Insert(0, ap);
                }
            }

            // Returns null instead of an empty list when neither a header peer nor any item peers
            // exist.
            if (children != null && children.Count >= 1)
            {
                return children;
            }

            return null;
        }
    }

    /// <summary>
    /// ListView Header Data
    /// </summary>
    public sealed class ListViewHeaderData : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Sort Type
        /// </summary>
        private ListSortDirection? sortDirection;

        /// <summary>
        /// Disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// UI에 표시할 라벨 캡션
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Data Context Binding Name
        /// </summary>
        public string BindingName { get; private set; }

        /// <summary>
        /// 리스트 아이템 스타일
        /// </summary>
        public ListViewItemStyle ListViewItemStyle { get; private set; }

        /// <summary>
        /// Default Width(for Layout)
        /// </summary>
        public double DefaultWidth { get; set; }

        /// <summary>
        /// Text Alignment
        /// </summary>
        public TextAlignment TextAlign { get; set; }

        /// <summary>
        /// Use Binding Name
        /// </summary>
        public bool UseBindingName { get; set; }

        /// <summary>
        /// Sort Direction
        /// </summary>
        public ListSortDirection? SortDirection
        {
            get
            {
                return this.sortDirection;
            }

            set
            {
                this.sortDirection = value;
                // A change is announced on every set, even when the value is the same as before.
                this.OnNotifyPropertyChanged("SortDirection");
            }
        }

        /// <summary>
        /// 생성자(기본 생성자 없음)
        /// </summary>
        /// <param name="caption">UI에 표시할 라벨 캡션</param>
        /// <param name="bindingName">Data Context Binding Name</param>
        /// <param name="listItemStyle">리스트 아이템 스타일</param>
        /// <param name="width">Default Width</param>
        /// <param name="textAlign">Text Align</param>
        /// <param name="useBindingName">Is Binding Name</param>
        /// <param name="sortDirection">Sort Direction</param>
        public ListViewHeaderData(
            string caption,
            string bindingName,
            ListViewItemStyle listItemStyle,
            double width = double.NaN,
            TextAlignment textAlign = TextAlignment.Left,
            bool useBindingName = false,
            ListSortDirection? sortDirection = null)
        {
            // The short constructor gives TextOnly, a NaN width, left alignment, no binding name
            // use and no sort direction.
            this.Caption = caption;
            this.BindingName = bindingName;
            this.ListViewItemStyle = listItemStyle;
            this.DefaultWidth = width;
            this.TextAlign = textAlign;
            this.UseBindingName = useBindingName;
            // The constructor assigns through the property, so this raises PropertyChanged before
            // any subscriber can be attached.
            this.SortDirection = sortDirection;
        }

        /// <summary>
        /// 생성자(기본 생성자 없음)
        /// </summary>
        /// <param name="caption">UI에 표시할 라벨 캡션</param>
        /// <param name="bindingName">Data Context Binding Name</param>
        public ListViewHeaderData(string caption, string bindingName)
            : this(caption, bindingName, ListViewItemStyle.TextOnly)
        {
        }

        /// <summary>
        /// 해제 패턴
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose Pattern
        /// </summary>
        /// <param name="disposing">disposing flag</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Only the strings are cleared. Style, width, alignment and sort direction keep
                // their values after Dispose.
                this.Caption = null;
                this.BindingName = null;
            }

            disposed = true;
        }

        /// <summary>
        /// 속성값 변경 이벤트
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 속성값 변경 알림
        /// </summary>
        /// <param name="propertyName">속성 이름</param>
        private void OnNotifyPropertyChanged(string propertyName)
        {
            // A null property name is rejected through the project's assert helper before any
            // handler is invoked.
            Base.Type.Debug.AssertThrow(propertyName != null, Base.Type.ErrorCode.NullArgument);
            // The handler is copied to a local first so that a subscriber removed between the
            // check and the call does not leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// ListView에 추가할 리스트 컴포넌트(ListItem...)의 타입
    /// </summary>
    public enum ListViewItemStyle
    {
        /// <summary>
        /// (유니코드)문자열 표시
        /// </summary>
        TextOnly = 0,

        /// <summary>
        /// 22x22 크기의(화살표 더함) 이미지 리소스와 캡션 표시
        /// </summary>
        ImageTextWithArrow = 1,

        BottomText,
        IconOnly,
        IconText,
        IconTextDesc,
        IconText_Depth,
        CheckableIconText,
        Content,
        View,
        FileData,
        FixedIcon,
        SharedIcon
    }

    /// <summary>
    /// Recent File Data Event Arguments
    /// </summary>
    public sealed class RecentFileDataEventArgs : EventArgs
    {
        /// <summary>
        /// Data
        /// </summary>
        public Manager.RecentFileData Data { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="data">Recent File Data</param>
        public RecentFileDataEventArgs(Manager.RecentFileData data)
        {
            this.Data = data;
        }
    }
}
