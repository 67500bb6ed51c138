using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 스크롤바 정보 클래스
    /// </summary>
    public sealed class ScrollBarInfo
    {
        /// <summary>
        /// 멤버변수 초기화
        /// </summary>
        public ScrollBarInfo()
        {
            // Everything starts at 0. No member checks that Minimum <= Value <= Maximum or that
            // ViewportSize is non-negative.
            Minimum = 0;
            Value = 0;
            Maximum = 0;
            ViewportSize = 0;
        }

        /// <summary>
        /// 최소값
        /// </summary>
        public double Minimum
        {
            get;
            set;
        }

        /// <summary>
        /// 포지션
        /// </summary>
        public double Value
        {
            get;
            set;
        }

        /// <summary>
        /// 최대값
        /// </summary>
        public double Maximum
        {
            get;
            set;
        }

        /// <summary>
        /// 범위
        /// </summary>
        public double ViewportSize
        {
            get;
            set;
        }
    }

	/// <summary>
	/// 스크롤 바
	/// </summary>
	public sealed class ScrollBar : Widget
	{
        #region private Members
        private ScrollBarImpl impl;
        #endregion Members

		#region Properties
        /// <summary>
        /// 수직형 여부
        /// </summary>
        public bool Vert
        {
            // true only for Vertical; setting false always selects Horizontal.
            get { return GetImpl().Orientation == System.Windows.Controls.Orientation.Vertical ? true : false; }
            set { GetImpl().Orientation = value == true ? System.Windows.Controls.Orientation.Vertical : System.Windows.Controls.Orientation.Horizontal; }
        }

        /// <summary>
        /// 최소값. 스크롤바의 시작 포인트이다.
        /// </summary>
        public double Minimum
        {
            get { return GetImpl().Minimum; }
            set { GetImpl().Minimum = value; }
        }

        /// <summary>
        /// 포지션
        /// </summary>
        public double Value
        {
            get { return GetImpl().Value; }
            // Passed straight to the native control; this wrapper does no clamping against Minimum
            // and Maximum.
            set { GetImpl().Value = value; }
        }

        /// <summary>
        /// 최대값. 스크롤바의 마지막 포인트이다.
        /// </summary>
        public double Maximum
        {
            get { return GetImpl().Maximum; }
            set { GetImpl().Maximum = value; }
        }

        /// <summary>
        /// 스몰 체인지. 키보드의 방향키로 이동시, 값을 변경하는 단위. 기본은 1
        /// </summary>
        public double SmallChange
        {
            get { return GetImpl().SmallChange; }
            set { GetImpl().SmallChange = value; }
        }
        #endregion Properties

		#region Events
        /// <summary>
        /// 값이 변경되면 발생, 이벤트에는 이전 값과 변경된 값
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        /// <summary>
        /// 마우스 휠 발생
        /// </summary>
        public event MouseWheelEventHandler MouseWheel;

        /// <summary>
        /// 스크롤 처리
        /// </summary>
        public EventHandler<ScrollEventArgs> Scroll;
		#endregion Events

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		private ScrollBar(Engine engine)
			: base(engine)
		{
		}

		/// <summary>
		/// Create a new instance of the Widget class
		/// </summary>
		/// <returns>A newly-created Widget instance</returns>
        /// <remarks>
        /// Call this method to create a new instance of this type. 
        /// If the native implementation uses a handle based architecture, this method will construct the native handle.
        /// </remarks>
		public static ScrollBar Create(Engine engine)
		{
			ScrollBar instance = new ScrollBar(engine);
			instance.Init();
			return instance;
        }

		#endregion Constructors

		#region Dispose pattern
		private bool disposed = false;

		/// <summary>
		/// Only one call to base.Dispose(bool) at the end of each overiding.
		/// It means that you don't write like this: {{ base.Dispose(disposing); return;}}
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Repeated calls do nothing. Handlers are detached before the native control is
			// disposed.
			if (disposed) return;

			if (disposing)
			{
				UnregisterEvent();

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
		/// 등록했던 이벤트들의 등록을 해제한다.
		/// </summary>
		private void UnregisterEvent()
		{
			if (impl != null)
			{
				// Each removal matches a subscription made in GetImpl.
				impl.Scroll -= impl_Scroll;
				impl.ValueChanged -= impl_ValueChanged;
				impl.MouseWheel -= impl_MouseWheel;
			}

			this.Scroll.Dispose();
			this.ValueChanged.Dispose();
			this.MouseWheel.Dispose();
		}
		#endregion Dispose pattern

		#region Implement
        /// <summary>
        /// System.Windows.xxx 위젯(FrameworkElement) 반환
        /// </summary>
        /// <returns>위젯(FrameworkElement)</returns>
        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion Implement

        #region ITalretecView Members

        /// <summary>
        /// ID를 사용해서 위젯 객체를 검색
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="descendant">하위 범위 검색하는지 여부</param>
        /// <returns>위젯</returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // Always null, so no child widgets are searched.
            return null;
        }

        #endregion

        #region Implement
		private void impl_Scroll(object sender, ScrollEventArgs e)
		{
			if (Scroll != null)
			{
				// sender is the native control, not this wrapper; the same holds for ValueChanged
				// and MouseWheel below.
				Scroll(sender, e);
			}
		}

		private void impl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(sender, e);
			}
		}

        private void impl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
			if (MouseWheel != null)
			{
				MouseWheel(sender, e);
			}
		}

        /// <summary>
        /// System.Windows.ScrollBar 생성 및 반환
        /// </summary>
        public ScrollBarImpl GetImpl()
        {
			if (impl == null)
			{
				// Created on first use. Every property, including Vert, builds the control and
				// subscribes the three handlers exactly once.
				impl = new ScrollBarImpl();

                impl.Scroll += new ScrollEventHandler(impl_Scroll);
				impl.ValueChanged += new RoutedPropertyChangedEventHandler<double>(impl_ValueChanged);
				impl.MouseWheel += new MouseWheelEventHandler(impl_MouseWheel);
			}

			return impl;
        }
		#endregion Implement
    }
}
