/*
 * Provides a gradient colour bar widget over a lazily created GradationSliderImpl, together with
 * GradientStopData, which pairs a ColorInfo with a WPF GradientStop. On first use, GetImpl builds
 * the native slider and a context menu that holds a ColorPicker. Opening the menu copies the
 * selected stop's colour into the picker, and picking a colour writes it back to the selected
 * stop. Stop changes run the widget's command through the engine's ActorManager, and selection
 * changes are re-raised as SelectionChanged; both are skipped while IsEventLock is raised. The
 * remaining public stop methods pass straight to the native slider.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Base.Type;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 색스케일 정보
    /// </summary>
    public sealed class GradientStopData : IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Kept next to gradientStop. The ColorInfo setter pushes its Argb into gradientStop.Color,
        /// so the two stay in step as long as colours are set through the property.
        /// </summary>
        private ColorInfo colorInfo;
        /// <summary>
        /// A plain stored value. Nothing in this class copies it into gradientStop or raises a
        /// notification for it.
        /// </summary>
        private float alpha;
        private int zIndex;
        private GradientStop gradientStop;
        private bool disposed;

        /// <summary>
        /// 칼라정보
        /// </summary>
        public ColorInfo ColorInfo
        {
            get { return colorInfo; }
            set
            {
                colorInfo = value;
                // The value must not be null, because its Argb is read at once. Changing the
                // GradientStop's Color raises its Changed event, which becomes a "GradientStop"
                // notification.
                gradientStop.Color = colorInfo.Argb;
            }
        }

        /// <summary>
        /// 칼라가 변할 정도위치
        /// </summary>
        public double Offset
        {
            get { return gradientStop.Offset; }
            // Reads and writes the GradientStop directly, so offset changes are reported as
            // "GradientStop" rather than "Offset".
            set { gradientStop.Offset = value; }
        }

        /// <summary>
        /// 투명도
        /// </summary>
        public float Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }

        /// <summary>
        /// Z 순서
        /// </summary>
        public int ZIndex
        {
            get { return zIndex; }
            set
            {
                zIndex = value;
                // ZIndex is the only property that raises PropertyChanged under its own name.
                // Colour and offset changes appear as "GradientStop" through gradientStop_Changed.
                OnNotifyPropertyChanged("ZIndex");
            }
        }

        /// <summary>
        /// 미디어라이브러리의 퍼짐정보
        /// </summary>
        public GradientStop GradientStop
        {
            get { return gradientStop; }
        }


        public GradientStopData(ColorInfo colorInfo, double offset)
        {
            // The GradientStop is created and hooked before ColorInfo and Offset are assigned,
            // because both setters write into it.
            gradientStop = new GradientStop(colorInfo.Argb, offset);
            gradientStop.Changed += new System.EventHandler(gradientStop_Changed);
            this.ColorInfo = colorInfo;
            this.Offset = offset;
        }

        public GradientStopData(GradientStopData data)
        {
            // Builds a separate GradientStop from the source's colour and offset, and a ColorInfo
            // constructed from the source's. PropertyChanged subscribers of the source are not
            // carried over.
            gradientStop = new GradientStop(data.GradientStop.Color, data.GradientStop.Offset);
            gradientStop.Changed += new System.EventHandler(gradientStop_Changed);
            this.ColorInfo = new ColorInfo(data.ColorInfo);
            this.Offset = data.Offset;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls return here. This class has no finalizer, so only Dispose() reaches
            // this method.
            if (this.disposed)
                return;

            if (disposing)
            {
                // Runs while gradientStop is still set, because UnregisterEvent only detaches from
                // a non-null stop.
                UnregisterEvent();

                if (colorInfo != null)
                {
                    colorInfo.Dispose();
                    colorInfo = null;
                }

                if (ColorInfo != null)
                    ColorInfo = null;

                gradientStop = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            PropertyChanged.Dispose();
            if (gradientStop != null)
                gradientStop.Changed -= new System.EventHandler(gradientStop_Changed);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 속성이 변경되었음을 알린다.
        /// </summary>
        /// <param name="propertyName">변경된 속성의 이름</param>
        private void OnNotifyPropertyChanged(string propertyName)
        {
            // A null property name is rejected through Debug.AssertThrow with
            // ErrorCode.NullArgument before any handler is called.
            Debug.AssertThrow(propertyName != null, ErrorCode.NullArgument);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void gradientStop_Changed(object sender, EventArgs e)
        {
            // Any change to the wrapped stop, such as a new colour or offset, is reported under
            // the single name "GradientStop".
            OnNotifyPropertyChanged("GradientStop");
        }
    }

    /// <summary>
    /// 그라데이션 색스케일객체이다.
    /// </summary>
    public sealed class GradationSlider : Widget
    {
        /// <summary>
        /// 실제 그라데이션슬라이더객체이다.
        /// </summary>
        private GradationSliderImpl impl;
        /// <summary>
        /// 칼라색미리보기 객체이다.
        /// </summary>
        private ColorPicker colorPicker;
        /// <summary>
        /// 실제 메뉴객체이다.
        /// </summary>
        private Views.ContextMenu contextMenu;
        /// <summary>
        /// 해제유무이다.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 색스케일의 최대갯수를 가져오거나 설정한다.
        /// </summary>
        public int MaxGradientStops
        {
            get
            {
                // Goes through GetImpl, so even reading the limit builds the native slider, its
                // context menu and the colour picker.
                return GetImpl().MaxGradientStops;
            }
            set
            {
                GetImpl().MaxGradientStops = value;
            }
        }

        /// <summary>
        /// 색스케일의 최소갯수를 돌려준다.
        /// </summary>
        public int MinGradientStops
        {
            get
            {
                return GetImpl().MinGradientStops;
            }
        }

        /// <summary>
        /// 색스케일이 선택된후 포착하는 이벤트이다.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        private GradationSlider(Engine engine)
            : base(engine)
        {

        }

        /// <summary>
        /// GradationSlider를 초기화하는 메쏘드이다.
        /// 이 함수를 호출해줘야 완성된다.
        /// </summary>
        /// <param name="engine">엔진클라스객체</param>
        public static GradationSlider Create(Engine engine)
        {
            // The constructor is private, so Create is the only way to build a GradationSlider,
            // and every instance has gone through Init.
            GradationSlider gradationSlider = new GradationSlider(engine);
            gradationSlider.Init();
            return gradationSlider;
        }

        protected override void Init()
        {
            base.Init();
            Width = -2; //자동크기 지정함
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // Runs before the fields are nulled, because UnregisterEvent checks impl,
                // contextMenu and colorPicker for null before detaching.
                UnregisterEvent();

                // The picker is only dropped here and not disposed itself. It was added to
                // contextMenu, which is disposed next.
                colorPicker = null;

                if (contextMenu != null)
                {
                    contextMenu.Dispose();
                    contextMenu = null;
                }

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.GradientStopsChanged -= new EventHandler(impl_GradientStopsChanged);
                impl.SelectionChanged -= new SelectionChangedEventHandler(impl_SelectionChanged);
            }
            if (contextMenu != null)
            {
                if (contextMenu.GetImpl() != null)
                    contextMenu.GetImpl().Opened -= new System.Windows.RoutedEventHandler(PopupImpl_Opened);
            }
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged -= new System.EventHandler(colorPicker_CurrentColorChanged);
            }

            SelectionChanged.Dispose();
        }

        public override bool IsSupportMnemonic
        {
            // Mnemonics are turned off, and Find always returns null because the slider exposes no
            // child views to search.
            get { return false; }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        #region 변경된 GradientStops 값이 전달되는 이벤트 처리기
        /// <summary>
        /// 색스케일이 변경되었을 때 명령을 실행하는 이벤트 처리기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void impl_GradientStopsChanged(object sender, EventArgs e)
        {
            // Stop changes made while IsEventLock is raised run no command. Otherwise the command
            // runs only when CommandRef is set.
            if (IsEventLock == true)
                return;

            if (CommandRef != null)
            {
                Engine.ActorManager.Run(this);
            }
        }

        /// <summary>
        /// 컨트롤 선택한 경우 체크
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SetSelectedGradientStopIndex raises this lock, so selecting from code does not raise
            // SelectionChanged.
            if (IsEventLock == true)
                return;

            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        private void PopupImpl_Opened(object sender, RoutedEventArgs e)
        {
            // Each time the menu opens, the picker is given the selected stop's ColorInfo, so
            // editing starts from that stop's current colour.
            GradientStopData gradientStopData = GetSelectedGradientStop();
            colorPicker.CurrentColor = gradientStopData.ColorInfo;
        }

        private void colorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            // The flag is raised only around the write and reset right after. The picked colour
            // goes to whichever stop is selected at that moment, with -1 passed through as the
            // offset.
            GetImpl().IsNeedPropertyChangedAction = true;
            SetSelectedGradientStop(colorPicker.CurrentColor, -1);
            GetImpl().IsNeedPropertyChangedAction = false;
        }
        #endregion

        private GradationSliderImpl GetImpl()
        {
            if (impl == null)
            {
                // The context menu and colour picker are built in the same step as the slider, so
                // they exist exactly when impl does.
                impl = new GradationSliderImpl(Engine);
                impl.GradientStopsChanged += new EventHandler(impl_GradientStopsChanged);
                impl.SelectionChanged += new SelectionChangedEventHandler(impl_SelectionChanged);
                contextMenu = new Views.ContextMenu(Engine);
                contextMenu.Parent = this;
                contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                contextMenu.GetImpl().Opened += new RoutedEventHandler(PopupImpl_Opened);
                // The inner GetImpl call returns the impl already assigned above instead of
                // creating another. If the menu's native element is not a ContextMenuImpl, null is
                // assigned.
                GetImpl().ContextMenuImpl = contextMenu.GetNativeImpl() as ContextMenuImpl;
                colorPicker = ColorPicker.Create(Engine);
                colorPicker.CurrentColorChanged += new System.EventHandler(colorPicker_CurrentColorChanged);
                // The picker is the menu's content, so PopupImpl_Opened and
                // colorPicker_CurrentColorChanged link the menu to the selected stop.
                contextMenu.Add(colorPicker);
            }

            return impl;
        }

        public void SetGradientStopsData(GradientStopData[] data)
        {
            // Passes the array straight to the native slider, which decides how the stops are
            // stored.
            GetImpl().SetGradientStops(data);
        }

        public GradientStopData[] GetGradientStops()
        {
            return GetImpl().GetGradientStops();
        }

        /// <summary>
        /// 색스케일의 개숫을 가져온다.
        /// </summary>
        /// <returns>색스케일의 개수</returns>
        public int GetGradientStopsCount()
        {
            return GetImpl().GetGradientStopsCount();
        }

        /// <summary>
        /// 색스케일을 추가한다.
        /// </summary>
        /// <returns>추가했으면 true, 실패했으면 false</returns>
        public bool AddGradientStop()
        {
            // Returns the native slider's AddSelectedGradientStop result unchanged.
            // RemoveGradientStop below does the same with RemoveSelectedGradientStop.
            return GetImpl().AddSelectedGradientStop();
        }

        /// <summary>
        /// 색스케일을 삭제한다.
        /// </summary>
        /// <returns>삭제했으면 true, 실패했으면 false</returns>
        public bool RemoveGradientStop()
        {
            return GetImpl().RemoveSelectedGradientStop();
        }

        /// <summary>
        /// 선택된 색스케일의 속성값을 설정한다.
        /// </summary>
        public void SetSelectedGradientStop(ColorInfo colorInfo, double offset)
        {
            // Targets the native slider's SelectedIndex and passes float.NaN as the last argument.
            GetImpl().SetGradientStop(GetImpl().SelectedIndex, colorInfo, offset, float.NaN);
        }

        /// <summary>
        /// 선택된 색스케일의 속성값을 돌려준다.
        /// </summary>
        /// <returns>색스케일객체</returns>
        public GradientStopData GetSelectedGradientStop()
        {
            return GetImpl().GetSelectedGradientStop();
        }

        /// <summary>
        /// 선택된 색스케일의 인덱스를 돌려준다.
        /// </summary>
        /// <returns>선택된 색스케일의 인덱스</returns>
        public int GetSelectedGradientStopIndex()
        {
            return GetImpl().GetSelectedGradientStopIndex();
        }

        /// <summary>
        /// 색스케일을 선택한다.
        /// </summary>
        public void SetSelectedGradientStopIndex(int index)
        {
            // The lock covers the native selection change, so impl_SelectionChanged and
            // impl_GradientStopsChanged return early. Neither SelectionChanged nor the command
            // fires.
            IsEventLock = true;
            GetImpl().SetSelectedGradientStopIndex(index);
            IsEventLock = false;
        }
    }
}
