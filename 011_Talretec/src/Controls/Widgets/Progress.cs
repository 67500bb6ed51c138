/*
 * Wraps a ProgressImpl bar: Min, Max and Cur map to Minimum, Maximum and Value, and Text maps to
 * Caption. GetImpl creates the native bar on first use and hooks its ValueChanged once, and
 * impl_ValueChanged re-raises it with this widget as sender. Create runs Init, which sets a 0 to
 * 100 range starting at 0 and the skin minimum width. Dispose unhooks the handler, clears the
 * caption and then releases the native bar.
 */
using System;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 프로그레스 컨트롤
    /// </summary>
    public sealed class Progress : Widget
	{
        /// <summary>
        /// Created by GetImpl on first access and released in Dispose.
        /// </summary>
        private ProgressImpl impl;

        public double Min
        {
            get { return GetImpl().Minimum; }
            set { GetImpl().Minimum = value; }
        }

        public double Max
        {
            get { return GetImpl().Maximum; }
            set { GetImpl().Maximum = value; }
        }

        public double Cur
        {
            get { return GetImpl().Value; }
            set { GetImpl().Value = value; }
        }

        public String Text
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }
            set { GetImpl().ContainerType = value; }
        }

        public bool IsIndeterminate
		{
			get { return GetImpl().IsIndeterminate; }
			set { GetImpl().IsIndeterminate = value; }
		}

        public bool IsStop
        {
            get { return GetImpl().IsStop; }
            set { GetImpl().IsStop = value; }
        }
      
		/// <summary>
		/// Private so that instances come from Create.
		/// </summary>
		private Progress(Engine engine) : base(engine)
		{
		}

		public static Progress Create(Engine engine)
		{
			Progress view = new Progress(engine);
			view.Init();

			return view;
		}

		protected override void Init()
		{
			base.Init();

            // Min and Max are set before Cur, so the value is assigned within the 0 to 100 range.
            this.Min = 0d;
            this.Max = 100d;
            this.Cur = 0d;
			this.MinWidth = (double)Engine.SkinManager.Dic["Control.MinWidth"];
        }

        #region " IDispose 멤버 "

        private bool disposed;

		/// <summary>
		/// 자원해제
		/// </summary>
		/// <param name="disposing">명시적 호출에 의한 해제인지 여부</param>
		protected override void Dispose(bool disposing)
		{
			// A second Dispose call does nothing once the flag is set.
			if (this.disposed)
				return;

			if (disposing)
			{
				// Runs while impl still exists, because UnregisterEvent reads it to remove the
				// handler.
				UnregisterEvent();

                if (this.impl != null)
				{
                    // The caption is cleared before the native bar is disposed.
                    this.Text = null;
                    this.impl.Dispose();
                    this.impl = null;
				}
			}

			base.Dispose(disposing);
			this.disposed = true;
		}
		#endregion

		public event RoutedEventHandler ValueChanged;

		private void UnregisterEvent()
        {
            if (this.impl != null)
                this.impl.ValueChanged -= impl_ValueChanged;

            ValueChanged.Dispose();
        }

        #region " Method Override "

        public override bool IsSupportMnemonic
		{
			get { return false; }
		}

        /// <summary>
        /// 특정 컨트롤 찾기
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
		{
			return null;
		}

		/// <summary>
		/// 네이티브 컨트롤 가져오기 (ITalretecView를 구현하지 않은 경우 매칭되는 네이티브 Impl)
		/// </summary>
		public override FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		#endregion

		#region " 이벤트 핸들러 "

		/// <summary>
		/// The sender is replaced with this widget, so subscribers never see the native bar.
		/// </summary>
		private void impl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
        }
        #endregion

        #region " 외부 구현 메소드 "

        private ProgressImpl GetImpl()
		{
    		// The handler is attached only when a new ProgressImpl is created, so it is hooked
    		// once per instance.
    		if (this.impl == null)
			{
				this.impl = new ProgressImpl();
                this.impl.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.impl_ValueChanged);
            }
            return this.impl;
		}
		#endregion
	}
}
