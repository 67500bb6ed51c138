/*
 * Presents a static label whose properties all forward to a LabelImpl created on first use. Create
 * builds the instance and runs Init, which applies the caption only when one is given. Text, Value
 * and IsDontCare are exposed only through the ITalretecTextable and ITalretecNumberable
 * interfaces. No events are hooked, so Dispose only releases the native label once.
 */
using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 라벨 컨트롤
    /// </summary>
    public sealed class Label : Widget, ITalretecLabel, ITalretecTextable, ITalretecNumberable
    {
        /// <summary>
        /// Created by GetImpl on first access and released in Dispose.
        /// </summary>
        private LabelImpl impl;

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public Image Image
        {
            get { return GetImpl().Image; }
            set { GetImpl().Image = value; }
        }

        public bool CaptionVisibility
        {
            get { return GetImpl().CaptionVisibility; }
            set { GetImpl().CaptionVisibility = value; }
        }
		
		public double? DefaultWidth
		{
			set { GetImpl().DefaultWidth = value; }
		}

		public TextAlignment TextAlign
		{
			get { return GetImpl().TextAlign; }
			set { GetImpl().TextAlign = value; }
		}

		public Color FontColor
        {
            get { return GetImpl().FontColor; }
            set { GetImpl().FontColor = value; }
        }

		public FontWeight FontWeight
		{
			get { return GetImpl().FontWeight; }
			set { GetImpl().FontWeight = value; }
		}

		/// <summary>
		/// 멀티행 지원 여부
		/// </summary>
		public bool Multiline
		{
			get
			{
				return GetImpl().Multiline;
			}
			set
			{
				GetImpl().Multiline = value;
			}
		}

		public ContainerType ContainerType
		{
			get { return GetImpl().ContainerType; }
			set { GetImpl().ContainerType = value; }
		}


		/// <summary>
		/// Private so that instances come from Create.
		/// </summary>
		private Label(Engine engine) : base(engine)
		{
		}

		public static Label Create(Engine engine)
		{
			// Passes a null caption, so Init keeps the native default.
			return Create(engine, null);
		}

		public static Label Create(Engine engine, string caption)
		{
			Label view = new Label(engine);
			view.Init(caption);

			return view;
		}

		/// <summary>
		/// A null caption is skipped, so the native default caption stays in place.
		/// </summary>
		private void Init(string caption = null)
		{
			base.Init();
			if (caption != null) this.Caption = caption;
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
				if (this.impl != null)
				{
					this.impl.Dispose();
					this.impl = null;
				}
			}

			base.Dispose(disposing);
			this.disposed = true;
		}
		#endregion

		#region " Method Override "

		/// <summary>
		/// Mnemonic handling is turned off for labels.
		/// </summary>
		public override bool IsSupportMnemonic
		{
			get { return false; }
		}

		/// <summary>
		/// 특정 컨트롤 찾기
		/// </summary>

		/// <remarks> 정적 라벨이므로 항상 null</remarks>
		public override ITalretecView Find(string id, bool descendant)
		{
			return null;
		}

		/// <summary>
		/// 네이티브 컨트롤 가져오기
		/// </summary>
		/// <returns>현재 뷰에 해당하는 네이티브 컨트롤</returns>
		public override FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		#endregion

		#region " 레이아웃 구현 메소드 "

		string ITalretecTextable.Text
		{
			// Reads the native Text, a separate native property from the one behind Caption.
			get { return GetImpl().Text; }
			set { GetImpl().Text = value; }
		}

		double ITalretecNumberable.Value
        {
            get { return GetImpl().Value; }
            set { GetImpl().Value = value; }
        }

		bool ITalretecNumberable.IsDontCare
		{
			get { return GetImpl().IsDontCare; }
			set { GetImpl().IsDontCare = value; }
		}


		#endregion

		#region " 외부 구현 메소드 "

		private LabelImpl GetImpl()
		{
			// No events are hooked here, unlike the Edit and Progress widgets.
			if (this.impl == null)
				this.impl = new LabelImpl();

			return this.impl;
		}

        #endregion
    }
}
