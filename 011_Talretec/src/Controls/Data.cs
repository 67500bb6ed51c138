using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Presenter;
using System.Windows;

namespace Talretec.Controls
{
    /// <summary>
    /// Data-Caption Comparer
    /// </summary>
    internal class DataCaptionComparer : IComparer<ITalretecData>
    {
        /// <summary>
        /// 새로운 캡션 데이터 비교자를 만듭니다.
        /// </summary>
        public DataCaptionComparer()
        {
        }

        /// <summary>
        /// Data Compare.
        /// </summary>
        /// <param name="x">1st ITalretecData.</param>
        /// <param name="y">2nd ITalretecData.</param>
        /// <returns>1,0,-1</returns>
        public int Compare(ITalretecData x, ITalretecData y)
        {
            // Null items sort after every non-null item, and two nulls compare equal. Non-null
            // items are ordered by StringLogicalComparer on their captions.
            if (x == null && y != null)
            {
                return 1;
            }
            else if (x != null && y == null)
            {
                return -1;
            }
            else if (x == null && y == null)
            {
                return 0;
            }
            else
            {
                return StringLogicalComparer.Compare(x.Caption, y.Caption);
            }
        }
    }

    /// <summary>
    /// 데이터.
    /// </summary>
    public class Data : ITalretecData, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// 캡션.
        /// </summary>
        private string caption;

        /// <summary>
        /// 캡션 색상.
        /// </summary>
        private SolidColorBrush captionColor;

        /// <summary>
        /// 배경.
        /// </summary>
        private SolidColorBrush background;

        /// <summary>
        /// 캡션 글꼴.
        /// </summary>
        private FontFamily captionFontFamily;

        /// <summary>
        /// 캡션 숫자.
        /// </summary>
        private string captionCount;

        /// <summary>
        /// 캡션값.
        /// </summary>
        private int captionValueType;

        /// <summary>
        /// 조건 1번 이미지.
        /// </summary>
        private Image conditionOneImage;

        /// <summary>
        /// 조건 2번 이미지.
        /// </summary>
        private Image conditionTwoImage;

        /// <summary>
        /// 조건 3번 이미지.
        /// </summary>
        private Image conditionThreeImage;

        /// <summary>
        /// 이미지.
        /// </summary>
        private Image image;

        /// <summary>
        /// 라벨 이미지.
        /// </summary>
        private Image labelImage;

        /// <summary>
        /// 활성화 여부.
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        /// 사용 가능 여부.
        /// </summary>
        private bool isCompatibility = true;

        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 캡션을 붙입니다.
        /// </summary>
        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
                OnNotifyPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// 캡션 색상을 붙입니다.
        /// </summary>
        public SolidColorBrush CaptionColor
        {
            get
            {
                return captionColor;
            }
            set
            {
                captionColor = value;
                OnNotifyPropertyChanged("CaptionColor");
            }
        }

        /// <summary>
        /// 배경색.
        /// </summary>
        public SolidColorBrush Background
        {
            get
            {
                // An item with no background of its own uses its DataSource's background. Setting
                // null restores that fallback.
                if (background == null && DataSource != null)
                {
                    return DataSource.Background;
                }

                return background;
            }

            set
            {
                background = value;
                OnNotifyPropertyChanged("Background");
            }
        }

        /// <summary>
        /// 캡션 폰트 패밀리.
        /// </summary>
        public FontFamily CaptionFontFamily
        {
            get
            {
                return captionFontFamily;
            }
            set
            {
                captionFontFamily = value;
                OnNotifyPropertyChanged("CaptionFontFamily");
            }
        }

        /// <summary>
        /// 캡션 숫자 숫자를 붙입니다.
        /// </summary>
        public string CaptionCount
        {
            get
            {
                return captionCount;
            }
            set
            {
                captionCount = value;
                OnNotifyPropertyChanged("CaptionCount");
            }
        }

        /// <summary>
        /// 캡션값.
        /// </summary>
        public int CaptionValueType
        {
            get
            {
                return captionValueType;
            }
            set
            {
                captionValueType = value;
                OnNotifyPropertyChanged("CaptionValueType");
            }
        }

        /// <summary>
        /// 조건 1번 이미지.
        /// </summary>
        public Image ConditionOneImage
        {
            get
            {
                return conditionOneImage;
            }

            set
            {
                // Each image property holds one count on its image: the old image gets Dispose and
                // the new one gets RefCount++. The equality check stops a reassignment of the same
                // image from releasing it and then counting it again.
                if (conditionOneImage != value)
                {
                    if (conditionOneImage != null)
                    {
                        conditionOneImage.Dispose();
                    }

                    conditionOneImage = value;

                    if (conditionOneImage != null)
                    {
                        conditionOneImage.RefCount++;
                    }

                    OnNotifyPropertyChanged("ConditionOneImage");
                }
            }
        }

        /// <summary>
        /// 조건 2번 이미지.
        /// </summary>
        public Image ConditionTwoImage
        {
            get
            {
                return conditionTwoImage;
            }

            set
            {
                // Same counting rule as ConditionOneImage.
                if (conditionTwoImage != value)
                {
                    if (conditionTwoImage != null)
                    {
                        conditionTwoImage.Dispose();
                    }

                    conditionTwoImage = value;

                    if (conditionTwoImage != null)
                    {
                        conditionTwoImage.RefCount++;
                    }

                    OnNotifyPropertyChanged("ConditionTwoImage");
                }
            }
        }

        /// <summary>
        /// 조건 3번 이미지.
        /// </summary>
        public Image ConditionThreeImage
        {
            get
            {
                return conditionThreeImage;
            }

            set
            {
                if (conditionThreeImage != value)
                {
                    if (conditionThreeImage != null)
                    {
                        conditionThreeImage.Dispose();
                    }

                    conditionThreeImage = value;

                    if (conditionThreeImage != null)
                    {
                        conditionThreeImage.RefCount++;
                    }

                    OnNotifyPropertyChanged("ConditionThreeImage");
                }
            }
        }

        /// <summary>
        /// 이미지를 붙입니다.
        /// </summary>
        public Image Image
        {
            get
            {
                // The image is fetched lazily from the DataSource cell at DataSourceIndex and
                // counted once. DataSource.GetImage builds a new Image on every call, so the
                // result is kept instead of being fetched again.
                if (image == null && DataSource != null)
                {
                    image = DataSource.GetImage(DataSourceIndex);
                    if (image != null)
                    {
                        image.RefCount++;
                    }
                }

                return image;
            }

            set
            {
                if (image != value)
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }

                    image = value;

                    if (image != null)
                    {
                        image.RefCount++;
                    }

                    OnNotifyPropertyChanged("Image");
                }
            }
        }

        /// <summary>
        /// 이미지를 붙입니다.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                return Image != null ? Image.Source : null;
            }

            set
            {
            }
        }

        /// <summary>
        /// 데이터 소스 인덱스.
        /// </summary>
        public int DataSourceIndex { get; set; }

        /// <summary>
        /// 라벨 이미지.
        /// </summary>
        public Image LabelImage
        {
            get
            {
                return labelImage;
            }

            set
            {
                if (labelImage != value)
                {
                    if (labelImage != null)
                    {
                        labelImage.Dispose();
                    }

                    labelImage = value;

                    if (labelImage != null)
                    {
                        labelImage.RefCount++;
                    }

                    OnNotifyPropertyChanged("LabelImage");
                }
            }
        }




        /// <summary>
        /// 이벤트 강제 소멸 여부를 가져오거나 설정합니다.
        /// </summary>
        public bool IsEventLock { get; set; }

        /// <summary>
        /// 속성 변경 이벤트입니다.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangedEventHandler Commanding;

        /// <summary>
        /// 속성 변경 이벤트 전달자입니다.
        /// </summary>
        /// <param name="propertyName">속성 이름</param>
        protected void OnNotifyPropertyChanged(String propertyName)
        {
            // PropertyChanged handlers always run, before the lock is checked. Commanding is
            // skipped while IsEventLock is set, so bindings still update without Commanding
            // handlers firing.
            Base.Type.Debug.AssertThrow(propertyName != null, Base.Type.ErrorCode.NullArgument);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            if (IsEventLock)
            {
                return;
            }

            if (Commanding != null)
            {
                Commanding(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 텍스트 표시.
        /// </summary>
        /// <returns>캡션.</returns>
        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// 값 가는 부분.
        /// </summary>
        public DataSource DataSource { get; set; }

        /// <summary>
        /// 위젯.
        /// </summary>
        public Widget Desc { get; set; }

        /// <summary>
        /// 위젯 Native Implementation을 가져옵니다.
        /// </summary>
        public FrameworkElement DescWidget
        {
            get
            {
                if (Desc != null)
                {
                    return Desc.GetNativeImpl();
                }

                return null;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                isEnabled = value;
                OnNotifyPropertyChanged("IsEnabled");
            }
        }

        public bool IsCompatibility
        {
            get
            {
                return isCompatibility;
            }

            set
            {
                isCompatibility = value;
                OnNotifyPropertyChanged("IsCompatibility");
            }
        }

        /// <summary>
        /// Tag.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 레퍼런스 카운팅.
        /// </summary>
        public int RefCount { get; set; }

        #region 생성자, 소멸자

        /// <summary>
        /// Data를 생성합니다.
        /// </summary>
        public Data() : this(null, null, null)
        {
        }

        /// <summary>
        /// Data를 생성합니다.
        /// </summary>
        /// <param name="caption">데이터 캡션.</param>
        public Data(string caption) : this(caption, null, null)
        {
        }

        /// <summary>
        /// Data를 생성합니다.
        /// </summary>
        /// <param name="caption">데이터 캡션.</param>
        /// <param name="image">데이터 이미지.</param>
        public Data(string caption, ITalretecImage image) : this(caption, image, null)
        {
        }

        /// <summary>
        /// Data를 생성합니다.
        /// </summary>
        /// <param name="caption">데이터 캡션.</param>
        /// <param name="image">데이터 이미지.</param>
        /// <param name="tag">태그</param>
        public Data(string caption, ITalretecImage image, object tag)
        {
            Caption = caption;
            // An ITalretecImage that is not an Image becomes null through this cast.
            Image = image as Image;
            Tag = tag;
            IsEnabled = true;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">Disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Each holder calls Dispose once, and only the call that brings RefCount to 0 or
                // below releases anything. Example: an item added to two DataSources has RefCount
                // 2; the first Dispose leaves 1 and returns, and the second frees it. An item
                // never added starts at 0, so its first Dispose frees it.
                if (--RefCount > 0)
                {
                    return;
                }

                UnregisterEvent();

                // Cleared before Image is reset, so reading Image after disposal cannot lazily
                // fetch a new image from the source.
                DataSource = null;

                caption = null;
                captionColor = null;
                captionFontFamily = null;
                captionCount = null;

                // Going through the properties rather than the fields lets each setter release its
                // image's count.
                ConditionOneImage = null;
                ConditionTwoImage = null;
                ConditionThreeImage = null;
                Image = null;
                LabelImage = null;

                if (Desc != null)
                {
                    Desc.Dispose();
                    Desc = null;
                }

                // A disposable Tag is treated as owned by the item and is disposed with it.
                if (Tag != null && Tag is IDisposable)
                {
                    (Tag as IDisposable).Dispose();
                    Tag = null;
                }
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            PropertyChanged.Dispose();
        }
        #endregion 생성자, 소멸자

        /// <summary>
        /// Get Image.
        /// </summary>
        /// <returns>image</returns>
        public ITalretecImage GetImage()
        {
            return Image;
        }

        /// <summary>
        /// Set Image.
        /// </summary>
        /// <param name="image">ITalretecImage.</param>
        public void SetImage(ITalretecImage image)
        {
            Image = image as Image;
        }
    }

    /// <summary>
    /// 트리뷰 데이터.
    /// </summary>
    public class TreeViewData : Data, IDisposable
    {
        /// <summary>
        /// 리스트 소스 엘리먼트.
        /// </summary>
        private ObservableCollection<TreeViewData> items;

        /// <summary>
        /// 확장 여부.
        /// </summary>
        private bool isExpanded;

        /// <summary>
        /// 선택 여부를 가져오거나 설정합니다.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 부모.
        /// </summary>
        public object Parent { get; set; }

        /// <summary>
        /// 하위 아이템. 노드 데이터.
        /// </summary>
        public ObservableCollection<TreeViewData> Items
        {
            get
            {
                if (items == null)
                {
                    items = new ObservableCollection<TreeViewData>();
                }

                return items;
            }
        }

        /// <summary>
        /// 아이템 확장 여부.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }

            set
            {
                isExpanded = value;
                OnNotifyPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// 선택 여부를 가져오거나 설정합니다.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
                OnNotifyPropertyChanged("IsSelected");
            }
        }

        #region 생성자, 소멸자

        /// <summary>
        /// TreeViewData를 생성합니다.
        /// </summary>
        public TreeViewData() : this(null, null, null)
        {
        }

        /// <summary>
        /// TreeViewData를 생성합니다.
        /// </summary>
        /// <param name="caption">데이터 캡션.</param>
        public TreeViewData(string caption) : this(caption, null, null)
        {
        }

        /// <summary>
        /// TreeViewData를 생성합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="image">이미지.</param>
        public TreeViewData(string caption, Image image) : this(caption, image, null)
        {
        }

        /// <summary>
        /// TreeViewData를 생성합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="image">이미지.</param>
        /// <param name="tag">태그.</param>
        /// <param name="captionCount">캡션카운트</param>
        /// <param name="captionValueType">캡션타입</param>
        public TreeViewData(string caption, Image image, object tag, string captionCount = null, int captionValueType = 0)
        {
            // While the lock is on, Caption, Image, Tag and IsEnabled raise only PropertyChanged.
            // CaptionCount and CaptionValueType are set after the lock is released, so they also
            // raise Commanding.
            IsEventLock = true;
            Caption = caption;
            Image = image;
            Tag = tag;
            IsEnabled = true;
            IsEventLock = false;
            CaptionCount = captionCount;
            CaptionValueType = captionValueType;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);
            // base.Dispose has already decremented RefCount. Children are disposed, and this level
            // is marked disposed, only on the last release; earlier calls leave the subtree
            // intact, and later calls still reach the base count.
            if (RefCount <= 0)
            {
                // Each child receives one Dispose, which frees it only if this node held its last
                // count.
                foreach (TreeViewData child in Items)
                {
                    child.Dispose();
                }

                Items.Clear();

                items = null;

                disposed = true;
            }
        }

        #endregion 생성자, 소멸자

        #region 로직

        /// <summary>
        /// 하나의 아이템을 추가합니다.
        /// </summary>
        /// <param name="data">추가할 아이템</param>
        public void AddItem(TreeViewData data)
        {
            // Parent is set before the item enters Items, so handlers of the collection change
            // already see it.
            data.Parent = this;
            Items.Add(data);
        }

        /// <summary>
        /// 하나의 아이템을 삽입합니다.
        /// </summary>
        /// <param name="index">삽입할 위치</param>
        /// <param name="data">삽입할 아이템</param>
        public void InsertItem(int index, TreeViewData data)
        {
            data.Parent = this;
            Items.Insert(index, data);
        }

        #endregion 로직
    }

    /// <summary>
    /// 체크버튼을 가진 데이터 클래스 입니다.
    /// </summary>
    public class CheckableData : Data, IDisposable
    {
        /// <summary>
        /// 체크 여부.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 체크 여부를 얻거나 설정합니다.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                isChecked = value;
                OnNotifyPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// CheckableDataClass의 생성자.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="image">이미지.</param>
        /// <param name="tag">태그.</param>
        public CheckableData(string caption = null, Image image = null, object tag = null) : base(caption, image, tag)
        {
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);
            // This level is marked disposed only once the base has released everything, so further
            // Dispose calls from other holders keep counting down.
            if (RefCount <= 0)
            {
                disposed = true;
            }
        }
    }

    /// <summary>
    /// 체크버튼을 가진 곳 데이터 클래스 입니다.
    /// </summary>
    public class CheckableTreeViewData : TreeViewData, IDisposable
    {
        /// <summary>
        /// 체크 여부.
        /// </summary>
        private bool? isChecked = false;

        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 체크 여부를 얻거나 설정합니다.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                isChecked = value;
                OnNotifyPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// CheckableTreeViewData 데이터 입니다.
        /// </summary>
        /// <param name="caption">표시될 캡션입니다.</param>
        /// <param name="image">표시될 이미지 입니다.</param>
        /// <param name="tag">연결될 태그입니다.</param>
        /// <param name="captionCount">캡션 숫자.</param>
        /// <param name="captionValueType">캡션 카운트구분.</param>
        public CheckableTreeViewData(string caption = null, Image image = null, object tag = null, string captionCount = null, int captionValueType = 0) : base(caption, image, tag, captionCount, captionValueType)
        {
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);
            // Same counting rule as CheckableData.
            if (RefCount <= 0)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Set Check (Excute Event Lock).
        /// </summary>
        /// <param name="isCheck">bool isCheck.</param>
        public void SetCheck(bool? isCheck)
        {
            // Changes the check state for bindings without raising Commanding.
            IsEventLock = true;
            IsChecked = isCheck;
            IsEventLock = false;
        }
    }

    /// <summary>
    /// 최근 문서 데이터입니다.
    /// </summary>
    public sealed class RecentData : Data, IDisposable
    {
        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 목록 출력 번호.
        /// </summary>
        public int GroupIndex { get; set; }

        /// <summary>
        /// 목록 출력 번호.
        /// </summary>
        public int ItemIndex { get; set; }

        /// <summary>
        /// RecentData 생성자
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="image">이미지.</param>
        /// <param name="groupIndex">그룹 출력 번호</param>
        /// <param name="itemIndex">그룹 출력 번호</param>
        public RecentData(string caption = null, Image image = null, int groupIndex = 0, int itemIndex = 0) : base(caption, image)
        {
            GroupIndex = groupIndex;
            ItemIndex = itemIndex;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);
            // Same counting rule as CheckableData.
            if (RefCount <= 0)
            {
                disposed = true;
            }
        }
    }

    /// <summary>
    /// 툴팁용 데이터.
    /// </summary>
    public sealed class ToolTipData : Data, IDisposable
    {
        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 툴 팁.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// 툴 팁 데이터
        /// </summary>
        /// <param name="toolTip">툴 팁.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="image">이미지.</param>
        /// <param name="tag">태그.</param>
        public ToolTipData(string toolTip = null, string caption = null, Image image = null, object tag = null) : base(caption, image, tag)
        {
            if (toolTip != null)
            {
                ToolTip = toolTip;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // This test runs before base.Dispose decrements the count, so RefCount 1 means
                // this call is the last release. Example: at 2 the tooltip stays and the count
                // drops to 1; at 1 it is cleared and the count drops to 0.
                if (RefCount <= 1)
                {
                    ToolTip = null;
                }
            }

            base.Dispose(disposing);
            if (RefCount <= 0)
            {
                disposed = true;
            }
        }
    }

    /// <summary>
    /// 커맨드 데이터.
    /// </summary>
    public sealed class CommandData : Data, IDisposable
    {
        /// <summary>
        /// 위젯 스타일 이미지.
        /// </summary>
        private Image widgetStyleImage;

        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 툴 팁.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// 위젯 스타일 이미지.
        /// </summary>
        public Image WidgetStyleImage
        {
            get
            {
                return widgetStyleImage;
            }

            set
            {
                if (widgetStyleImage != value)
                {
                    if (widgetStyleImage != null)
                    {
                        widgetStyleImage.Dispose();
                    }

                    widgetStyleImage = value;

                    if (widgetStyleImage != null)
                    {
                        widgetStyleImage.RefCount++;
                    }

                    OnNotifyPropertyChanged("WidgetStyleImage");
                }
            }
        }

        /// <summary>
        /// 클래스를 초기화합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="image">이미지.</param>
        /// <param name="widgetStyleImage">위젯 스타일 이미지</param>
        public CommandData(string caption, Image image = null, Image widgetStyleImage = null)
        {
            Caption = caption;
            Image = image;
            WidgetStyleImage = widgetStyleImage;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Same last-release test as ToolTipData, made before the base decrements RefCount.
                if (RefCount <= 1)
                {
                    WidgetStyleImage = null;
                    ToolTip = null;
                }
            }

            base.Dispose(disposing);
            if (RefCount <= 0)
            {
                disposed = true;
            }
        }
    }

    /// <summary>
    /// 값.
    /// </summary>
    public sealed class DataSource : ITalretecDataSource
    {
        #region Private Event.

        /// <summary>
        /// 콜렉션 변경 이벤트.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void datas_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Forwards with this DataSource as sender instead of the inner collection, so
            // listeners keep working after Datas is replaced.
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        #endregion Private Event.

        /// <summary>
        /// 시스템 리소스폴더 내 이미지 캐시 보관용 Image.
        /// 데이터마다 이미지파일을 로드하여 성능이 저하됨으로 재사용
        /// </summary>
        private Image cachedImage;

        /// <summary>
        /// 데이터 로딩 중 여부.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// 해제 여부.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// ITalretecDataSource 데이터.
        /// </summary>
        private ObservableCollection<ITalretecData> datas;

        /// <summary>
        /// DataCaption비교자.
        /// </summary>
        private static DataCaptionComparer captionComparer;

        /// <summary>
        /// DataCaption비교자를 가져옵니다.
        /// </summary>
        private static DataCaptionComparer CaptionComparer
        {
            get
            {
                if (captionComparer == null)
                {
                    captionComparer = new DataCaptionComparer();
                }

                return captionComparer;
            }
        }

        /// <summary>
        /// 엔진.
        /// </summary>
        private Engine Engine { get; set; }

        /// <summary>
        /// XML.
        /// </summary>
        public string XmlText { private get; set; }

        /// <summary>
        /// native imple 맴버가 아닌 wrapping 맴버를 추출하려면 해당 property를 이용합니다.
        /// </summary>
        private ObservableCollection<ITalretecData> Datas
        {
            get
            {
                // Every read of Datas first runs the pending XML load, so Count, enumeration and
                // lookups see the loaded items.
                LoadChildren();
                return datas;
            }

            set
            {
                LoadChildren();
                // The old collection is unhooked so it no longer forwards its changes.
                if (datas != null)
                {
                    datas.CollectionChanged -= datas_CollectionChanged;
                }

                datas = value;
                datas.CollectionChanged += datas_CollectionChanged;

                // Replacing the collection raises no item events of its own, so a single Reset
                // tells listeners to reread everything.
                if (CollectionChanged != null)
                {
                    System.Collections.Specialized.NotifyCollectionChangedEventArgs e = new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset);
                    CollectionChanged(this, e);
                }
            }
        }

        /// <summary>
        /// ITalretecDataSource의 이름을 가져오거나 설정합니다.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ITalretecDataSource의 이미지 소스를 가져오거나 설정합니다.
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// ImageSource에서 이미지 Cache를 가져오거나 설정합니다.
        /// </summary>
        private Image CachedImage
        {
            get
            {
                return cachedImage;
            }

            set
            {
                // Same one-count-per-holder rule as the image properties of Data.
                if (cachedImage != value)
                {
                    if (cachedImage != null)
                    {
                        cachedImage.Dispose();
                    }

                    cachedImage = value;

                    if (cachedImage != null)
                    {
                        cachedImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 아이템 너비.
        /// </summary>
        public int ItemWidth { get; set; }

        /// <summary>
        /// 아이템 높이.
        /// </summary>
        public int ItemHeight { get; set; }

        /// <summary>
        /// 배경색.
        /// </summary>
        public SolidColorBrush Background { get; set; }

        /// <summary>
        /// Copied onto each Image that GetImage builds.
        /// </summary>
        public bool IsTintColor { get; set; }

        /// <summary>
        /// 필터링 텍스트.
        /// </summary>
        public string FilteringText { get; set; }

        /// <summary>
        /// 카운트.
        /// </summary>
        public int Count
        {
            get
            {
                if (Datas == null)
                {
                    return 0;
                }

                return Datas.Count;
            }
        }

        /// <summary>
        /// 레퍼런스 카운팅.
        /// </summary>
        public int RefCount { get; set; }

        /// <summary>
        /// 변경 이벤트.
        /// </summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        #region 생성자, 소멸자

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="engine">IEngine.</param>
        public DataSource(Engine engine)
        {
            this.Engine = engine;
            // 외부에서 지정해주지 않아 null 인 경우 사용 문제가 발생하기 때문에 초기화 합니다.
            datas = new ObservableCollection<ITalretecData>();
            datas.CollectionChanged += datas_CollectionChanged;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <remarks>
        /// 한 번만 가능합니다.
        /// </remarks>
        /// <param name="disposing">disposing.</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Same release counting as Data: a DataSource shared by several holders is freed
                // only by the call that brings RefCount to 0 or below.
                if (--RefCount > 0)
                {
                    return;
                }

                // Events are unhooked before the items are cleared, so the clear below does not
                // reach CollectionChanged listeners.
                UnregisterEvent();

                Name = null;
                ImageSource = null;

                Engine = null;

                CachedImage = null;

                FilteringText = null;

                if (datas != null)
                {
                    // Each item gives up the count this source added, so an item still held by
                    // another source survives.
                    foreach (ITalretecData data in datas)
                    {
                        (data as Data).Dispose();
                    }

                    datas.Clear();
                    datas = null;
                }

                XmlText = null;
            }

            disposed = true;
        }

        /// <summary>
        /// 이벤트 해제 로직.
        /// </summary>
        private void UnregisterEvent()
        {
            if (datas != null)
            {
                datas.CollectionChanged -= datas_CollectionChanged;
            }

            CollectionChanged.Dispose();
        }
        #endregion 생성자, 소멸자

        #region IEnumerable 구현

        /// <summary>
        /// 인터페이스 구현부.
        /// </summary>
        /// <returns>열거자.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (Datas != null)
            {
                return Datas.GetEnumerator();
            }

            return null;
        }
        #endregion IEnumerable 구현

        #region ITalretecItems 구현

        /// <summary>
        /// 인덱스 연산자.
        /// </summary>
        /// <param name="index">조회 인덱스.</param>
        public ITalretecData this[int index]
        {
            get
            {
                // The indexer reads the field directly and does not trigger the pending load.
                return datas[index];
            }

            set
            {
                datas[index] = value;
            }
        }

        /// <summary>
        /// 값을 추가합니다.
        /// </summary>
        /// <param name="caption">추가할 항목 이름.</param>
        public void Add(string caption)
        {
            Add(new Data(caption));
        }

        /// <summary>
        /// 값을 추가합니다.
        /// </summary>
        /// <param name="data">추가할 항목.</param>
        public void Add(ITalretecData data)
        {
            if (data == null || Datas == null)
            {
                return;
            }

            // The item is appended and counted as held by this source. DataSourceIndex records its
            // position at that moment, Count - 1, and selects its cell in the image strip; an item
            // added to an empty source gets 0.
            Datas.Add(data);
            (data as Data).RefCount++;
            (data as Data).DataSource = this;
            (data as Data).DataSourceIndex = Datas.Count - 1;
        }

        /// <summary>
        /// 인자에 지정한 항목과 같은 항목이 있는 지 조사하고, 해당하는 항목이 있다면 인덱스를 반환합니다.
        /// </summary>
        /// <param name="value">조사할 값.</param>
        /// <returns>인자에 지정한 항목과 같은 항목이 있는 경우 해당 인덱스, 없는 경우 -1.</returns>
        public int IndexOf(ITalretecData value)
        {
            if (value == null || Datas == null)
            {
                return -1;
            }

            return Datas.IndexOf(value);
        }

        /// <summary>
        ///인덱스에 데이터를 추가함
        /// </summary>
        /// <param name="index">인덱스</param>
        /// <param name="data">데이터</param>
        public void Insert(int index, ITalretecData data)
        {
            if (data == null || index < 0 || datas == null)
            {
                return;
            }

            Datas.Insert(index, data);
            (data as Data).RefCount++;
            (data as Data).DataSource = this;
            (data as Data).DataSourceIndex = index;
        }

        /// <summary>
        /// 지정한 항목을 1개 제거.
        /// </summary>
        /// <param name="value">제거할 항목.</param>
        public void Remove(ITalretecData value)
        {
            Datas.Remove(value);
        }

        /// <summary>
        /// 인자에 지정한 위치에 있는 항목을 제거.
        /// </summary>
        /// <param name="index">항목을 제거할 위치.</param>
        public void RemoveAt(int index)
        {
            if (Datas == null || index > Datas.Count - 1)
            {
                return;
            }

            // The item is disposed before it leaves the collection. An entry that is null or not a
            // Data is removed without Dispose.
            Data data = Datas[index] as Data;
            if (data != null)
            {
                data.Dispose();
                data = null;
            }

            Datas.RemoveAt(index);
        }

        /// <summary>
        /// 특정 항목이 포함돼있는지 확인.
        /// </summary>
        /// <param name="data">데이터.</param>
        /// <returns>data가 포함돼있는지의 여부.</returns>
        public bool Contain(ITalretecData data)
        {
            if (Datas == null)
            {
                return false;
            }

            if (Datas.Contains(data) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 모든 항목을 제거.
        /// </summary>
        public void Clear()
        {
            if (Datas == null)
            {
                return;
            }

            // Every item is disposed once, then the collection is emptied with a single Reset
            // notification.
            foreach (Data data in Datas)
            {
                data.Dispose();
            }

            Datas.Clear();
        }

        /// <summary>
        /// 캡션의 오름차순으로 정렬합니다.
        /// </summary>
        public void SortByCaption()
        {
            SortByCaption(true);
        }

        /// <summary>
        /// 캡션 기준으로 정렬합니다.
        /// </summary>
        /// <param name="isAscending">오름차순 여부.</param>
        public void SortByCaption(bool isAscending)
        {
            // Sorting a copy and installing it through the Datas setter gives listeners one Reset
            // instead of one move per item. List.Sort is not stable, so items with equal captions
            // may change order.
            Sort(CaptionComparer);
        }

        /// <summary>
        /// 정렬합니다.
        /// </summary>
        /// <param name="comparer">비교자.</param>
        public void Sort(IComparer<ITalretecData> comparer)
        {
            List<ITalretecData> itemsSource = Datas.ToList();
            itemsSource.Sort(comparer);
            this.Datas = new ObservableCollection<ITalretecData>(itemsSource);
        }
        #endregion ITalretecItems 구현



        #region ITalretecDataSource 구현

        /// <summary>
        /// 데이터를 추가 하나 RemoveAt() 수행시 Dispose() 호출을 방지합니다.
        /// </summary>
        /// <param name="index">캐쉬인덱스.</param>
        public void RemoveRef(int index)
        {
            if (Datas == null)
            {
                return;
            }

            // Nulling the slot first means RemoveAt finds no Data there, so the item leaves the
            // list without being disposed and keeps its RefCount. The slot change is reported as a
            // Replace before the Remove.
            Datas[index] = null;
            RemoveAt(index);
        }

        /// <summary>
        /// 인덱스에 있는 데이터 2개를 교체.
        /// </summary>
        /// <param name="origin">기존 인덱스.</param>
        /// <param name="target">대상 인덱스.</param>
        public void Swap(int origin, int target)
        {
            if (Datas == null)
            {
                return;
            }

            if (target < 0 || Datas.Count <= target)
            {
                return;
            }

            ITalretecData temp = Datas[target];
            // Both assignments are reported as Replace changes; no item is disposed or recounted.
            Datas[target] = Datas[origin];
            Datas[origin] = temp;
        }

        /// <summary>
        /// 특정 인덱스에 해당하는 value 얻어옴.
        /// </summary>
        /// <param name="index">인덱스.</param>
        /// <returns>data</returns>
        public Data GetAt(int index)
        {
            if (Datas == null || index < 0 || Datas.Count - 1 < index)
            {
                return null;
            }

            return Datas[index] as Data;
        }

        /// <summary>
        /// 특정 태그에 해당하는 Data 가져오는 함수.
        /// </summary>
        /// <param name="tag">Data가 가진 Tag를 넣어주면 해당 Data를 찾아서 찾아서 리턴.</param>
        /// <returns>Data</returns>
        public Data GetData(object tag)
        {
            if (Datas == null || tag == null)
            {
                return null;
            }

            foreach (Data data in Datas)
            {
                if (data.Tag != null && data.Tag.Equals(tag) == true)
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// 인덱스에 해당하는 이미지 가져옴.
        /// </summary>
        /// <param name="index">인덱스.</param>
        /// <returns>image.</returns>
        public Image GetImage(int index)
        {
            if (string.IsNullOrEmpty(ImageSource))
            {
                return null;
            }

            // The strip image is loaded once per DataSource and shared by all cells, and it holds
            // one count until disposal.
            if (CachedImage == null)
            {
                CachedImage = Engine.ImageManager.GetImage(ImageSource);
            }

            if (CachedImage == null || CachedImage.Source == null)
            {
                return null;
            }

            // The cell index picks a horizontal slice of the strip. With ItemWidth 16 and
            // ItemHeight 16, index 3 is Int32Rect(48, 0, 16, 16).
            var pixels = PixelsUtil.BitmapSourceToPixels(CachedImage.Source as System.Windows.Media.Imaging.BitmapSource, new Int32Rect(index * ItemWidth, 0, ItemWidth, ItemHeight));
            var bitmapSource = PixelsUtil.PixelsToBitmapSource(pixels);

            // A new Image is built on every call and nothing here counts it; the Data.Image getter
            // takes the count.
            var image = new Image(Engine, bitmapSource, Engine.ImageManager.GetFullPath(ImageSource));
            if (image != null)
            {
                image.IsTintColor = IsTintColor;
            }

            return image;
        }

        /// <summary>
        /// 값들의 Caption 이름과 일치하는 Image를 반환한다.
        /// </summary>
        /// <param name="Caption">일치시킬 Caption이름.</param>
        /// <returns>일치하는 Image를 하나라도 찾았으면 인덱스를 반환.<br />하나도 일치하지 않으면 -1를 리턴.</returns>
        public int GetIndex(string Caption)
        {
            if (Datas != null)
            {
                for (int index = 0; index < Datas.Count; index++)
                {
                    // The first exact, case-sensitive match wins. The result is -1 when nothing
                    // matches or there is no data.
                    if (Datas[index].Caption == Caption)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }

        #region 로직

        /// <summary>
        /// 값들을 로드합니다.
        /// </summary>
        private void LoadChildren()
        {
            // The XML is loaded only once: XmlText is cleared afterwards, and isLoading turns away
            // any Datas access that happens during the load.
            if (XmlText == null)
            {
                return;
            }

            if (isLoading)
            {
                return;
            }
            isLoading = true;

            if (Engine != null)
            {
                Engine.FrameSite.LoadDataSourceChildren(XmlText, this);
            }

            // Cleared even when no Engine is set, so in that case the XML is dropped without being
            // loaded.
            XmlText = null;
            isLoading = false;
        }

        #endregion 로직

        #endregion ITalretecDataSource 구현
    }
}
