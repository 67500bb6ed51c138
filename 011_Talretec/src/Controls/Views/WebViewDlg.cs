/*
 * Shows a web page in a dialog by hosting a browser, created through a proxy, in the dialog's
 * window. The browser fills the area inside the border and below the title bar. The constructor
 * reads border and title bar sizes from skin resources. OnInitDialog applies transparency and
 * creates the proxy, OnDefaultMeasured hooks the window's messages and creates the browser, and
 * OnSizeChanged resizes it once dlgLoaded is set. OnClosing removes the hook and tears the browser
 * down. With isAutoClosed set, the browser's load-done message also triggers teardown. The dialog
 * disposes itself after the window closes.
 */
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Util;
using System;
using System.Windows.Interop;

namespace Talretec.Controls.Views
{
	public class WebViewDlg : Dialog
	{
		private TalretecWebBrowserProxy browserProxy;
		private HwndSourceHook sourceHook;

		private bool dlgLoaded = false;
		private System.Windows.Thickness dlgBorder; // 대화상자 XML경계 넓이 
		private double dlgBorderWidth; // 대화상자 XML경계 넓이 
		private double dlgBorderHeight; // 대화상자 XML경계 높이 
		private double borderHeightOfTitleBar; // 제목 표시줄 XML경계 높이 
		private double heightOfTitleBar; // 제목 표시줄 XML높이 
		public string Source { get; set; }
		public bool isAutoClosed { set; get; }
		/// <summary>
		/// OnInitDialog is the only place this is read, so it must be set before that runs.
		/// </summary>
		public bool isTransparency { set; get; }

		#region ===============================================================	
		//
		// 7		생성자											
		//
		#endregion ============================================================

		IntPtr handle = IntPtr.Zero; // 생성된 창 핸들 생성 및 저
		public WebViewDlg(Engine engine, string source)
			: base(engine, "common_web_dlg.xml")
		{
			// The resource values are unboxed directly, so a resource stored as another type
			// throws here while the dialog is built.
			this.dlgBorder = (System.Windows.Thickness)this.Engine.SkinManager.Dic["_Dialog.Thickness"];
			// Example: a skin thickness of 1,2,1,2 gives a border width of 1+1=2 and a border
			// height of 2+2=4.
			this.dlgBorderWidth = this.dlgBorder.Left + this.dlgBorder.Right; // (대화상자 xml에서) 대화상자 경계 넓이
			this.dlgBorderHeight = this.dlgBorder.Top + this.dlgBorder.Bottom; // (대화상자 xml에서) 대화상자 경계 높이

			var xmlBorder = (System.Windows.Thickness)this.Engine.SkinManager.Dic["_Dialog.TitleBar.Thickness"];
			this.borderHeightOfTitleBar = xmlBorder.Top + xmlBorder.Bottom; // (대화상자 xml에서) 제목 표시줄 경계 높이
			this.heightOfTitleBar = (double)this.Engine.SkinManager.Dic["_Dialog.TitleBar.Height"]; // (대화상자 xml에서) 제목 표시줄 높이

			this.Source = source; // URL 저장
		}

		#region ===============================================================	
		//
		// 2		disposed												
		//
		#endregion ============================================================
		bool disposed;
		/// <summary>
		/// A second call does nothing. The browser is destroyed before the proxy's Delete and
		/// Dispose, and only while the proxy reports loaded. OnClosing or OnBrowserClosed may
		/// already have done this and set the proxy to null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.UnregisterEvent();
				if (null != browserProxy && browserProxy.IsLoaded())
				{
					browserProxy.destroyBrowser(browserProxy.browserObj);
					browserProxy.Delete();
					browserProxy.Dispose();
					browserProxy = null;
				}

				this.handle = IntPtr.Zero;
				this.sourceHook = null;
			}
			base.Dispose(disposing);
			this.disposed = true;
		}

		#region ===============================================================	
		//
		// 3		Ui 요소의 이벤트 및 윈도우 이벤트 관련							
		//
		#endregion ============================================================
		private void UnregisterEvent()
		{
		}
		//========================================
		// 7.3.1		대화 상자가 생성될 때						
		//========================================
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			// WPF accepts AllowsTransparency only before the window is shown, so this is decided
			// here. With transparency on, the window starts borderless at opacity 0.
			if (isTransparency)
			{
				((System.Windows.Window)GetNativeImpl()).WindowStyle = System.Windows.WindowStyle.None;
				((System.Windows.Window)GetNativeImpl()).AllowsTransparency = true;
				GetNativeImpl().Opacity = 0;
			}
			else
				((System.Windows.Window)GetNativeImpl()).AllowsTransparency = false;
			// The browser utility is initialized before the first proxy is made.
			if (browserProxy == null)
			{
				TalretecWebBrowserUtil.Init();
				browserProxy = new TalretecWebBrowserProxy();
			}
		}

		//======================================================
		// 7.3.2	측정값 측정(웹 띄우는 부분..)(너비 or 높이 설정)				
		//======================================================
		protected override void OnDefaultMeasured()
		{
			// The browser rectangle comes from the window's measured size, so it is computed only
			// now. The hook is added once, and only if the window already has a handle.
			System.Windows.Rect rt = GetBrowserViewRect();
			// 창 핸들에 후크 후크 추가
			if (null == this.sourceHook && GetHandle() != IntPtr.Zero)
			{
				this.sourceHook = new HwndSourceHook(WindowProc);
				HwndSource.FromHwnd(GetHandle()).AddHook(sourceHook);
			}
			// 브라우저 준비가 완료되면서 메세지 전달해라.
			if (browserProxy == null)
			{
				browserProxy = new TalretecWebBrowserProxy();
			}
			// Browser creation is skipped if the proxy is not loaded, but dlgLoaded is still set,
			// so OnSizeChanged checks IsLoaded itself.
			if (null != browserProxy && browserProxy.IsLoaded())
			{
				browserProxy.createBrowser(browserProxy.browserObj, GetHandle(), TalretecWebBrowserProxy.ToRECT(rt), this.Source);
				browserProxy.setHandleEscapeKey(browserProxy.browserObj, true); // ESC 키 동작 방식 설정 true : browser, false : search window
				browserProxy.setHandleHelpKey(browserProxy.browserObj, true); // F1 키 동작 방식 설정 true : browser, false : search window
			}
			this.dlgLoaded = true;
		}

		//========================================
		// 7.3.3		Ok 버튼 이벤트							
		//========================================
		protected override void OnOK()
		{
		}
		//========================================
		// 7.3.4		창 크기 재조정						
		//========================================
		protected override void OnSizeChanged()
		{
			// Before OnDefaultMeasured has run, dlgLoaded is false and size changes are ignored.
			if (dlgLoaded && null != browserProxy && browserProxy.IsLoaded())
			{
				browserProxy.resizeBrowser(browserProxy.browserObj, TalretecWebBrowserProxy.ToRECT(GetBrowserViewRect()));
			}
		}
		//========================================
		// 7.3.5		창이 닫기기 전						
		//========================================
		protected override void OnClosing()
		{
			// The hook is removed and the browser destroyed only if the dialog reached
			// OnDefaultMeasured. The proxy is deleted and disposed whenever it is loaded, and
			// nulling it makes Dispose skip its own teardown.
			if (this.dlgLoaded)
			{
				// 창 핸들 후크 제거
				if (null != this.sourceHook && GetHandle() != IntPtr.Zero)
				{

					HwndSource.FromHwnd(GetHandle()).RemoveHook(this.sourceHook);
					this.sourceHook = null;
				}
				if (null != browserProxy && browserProxy.IsLoaded())
				{
					browserProxy.destroyBrowser(browserProxy.browserObj);
				}
			}
			if (null != browserProxy && browserProxy.IsLoaded())
			{
				browserProxy.Delete();
				browserProxy.Dispose();
				browserProxy = null;
			}
		}

		//========================================
		// 7.3.6		창이 닫힌 후				
		//========================================
		protected override void OnClosed()
		{
			base.OnClosed();
			Dispose();
		}
		//==================================================
		// 7.3.7	메시지 호출이 발생하면 실행				
		//==================================================
		private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Only the load-done message acts, and only with isAutoClosed set. The result is
			// always zero and handled stays false, so every message still gets normal processing.
			if (msg == (int)CefBrowserUiMessages.UIM_BROWSER_LOADING_DONE && this.isAutoClosed)
				OnBrowserClosed();

			return IntPtr.Zero;
		}

		/// <summary>
		/// Tears down in the same order as OnClosing: hook first, then the browser, then the proxy.
		/// The handle field is cleared along the way.
		/// </summary>
		private IntPtr OnBrowserClosed()
		{
			if (null != browserProxy && browserProxy.IsLoaded())
			{
				// 창 핸들 후크 제거
				if (null != sourceHook && handle != IntPtr.Zero)
				{
					HwndSource.FromHwnd(handle).RemoveHook(sourceHook);
					sourceHook = null;
				}

				handle = IntPtr.Zero;

				browserProxy.destroyBrowser(browserProxy.browserObj);

				if (null != browserProxy && browserProxy.IsLoaded())
				{
					browserProxy.Delete();
					browserProxy.Dispose();
					browserProxy = null;
				}
			}

			return new IntPtr(1); // 창이 닫히도록 설정
		}

		#region ==============================================================	
		//
		// 11	 OTHERS
		// 		  11 
		#endregion ==========================================================}
		private System.Windows.Rect GetBrowserViewRect()
		{
			// Example: a 400 by 300 window with a border of 1 on each side, a title bar height of
			// 30 and a title bar border of 1 above and below. The origin is (1, 1+30+2=33) and the
			// size is 398 by 300-2-30-2=266, before CoordinateUtil.DipRectToPixelRect is applied.
			DialogImpl dm = GetNativeImpl() as DialogImpl;
			double width = dm.ActualWidth - dlgBorderWidth;
			double height = dm.ActualHeight - dlgBorderHeight - heightOfTitleBar - borderHeightOfTitleBar;

			System.Windows.Point p = new System.Windows.Point(0, 0);

			p.X = dlgBorder.Left;
			p.Y = dlgBorder.Top + heightOfTitleBar + borderHeightOfTitleBar;
			return CoordinateUtil.DipRectToPixelRect(new System.Windows.Rect(p.X, p.Y, width, height));
		}
	}	// Class WebViewDlg
}
