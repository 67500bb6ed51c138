/*
 * Hosts a web browser as a workspace item. The browser is created through a proxy inside a helper
 * window made only for its handle. When the load-done message arrives, a WebView widget that wraps
 * the proxy is added to the item's grid. Initialization builds the grid, initializes the browser
 * utility and wires load, visibility and parent events. DrawBrowser runs on load, parent change
 * and location change, but loadedBrowser lets it create the browser only once. A hook on the
 * helper window dispatches browser messages, including external add-in commands and their
 * callbacks.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Talretec.Controls.Views
{
	public class WebViewWS : WorkspaceItem
	{
		protected Grid content;
		public string Url { get; set; }
		protected TalretecWebBrowserProxy browserProxy;
		protected bool loadedBrowser;
		protected Widgets.WebView webView;
		
		#region ───────────────────────────────
		//		생성자
		#endregion ──────────────────────────────
		public WebViewWS(Engine engine, string url)
			: base(engine)
		{
			Initialized += OnInitialized;
			this.Url = url;
		}

		public override bool IsUsable()
		{
			return true;
		}

		private void OnInitialized(object sender, EventArgs e)
		{
			if (null == content)
			{
				Panel = Grid.Create(this.Engine);
				Panel.Width = -2;
				Panel.Height = -2;
			}

			// The as-cast gives null when the panel is not a Grid, in which case content stays
			// null.
			content = Panel as Grid;

			#region 브라우져 초기화

			TalretecWebBrowserUtil.Init();
			#endregion 브라우져 초기화

			GetNativeImpl().Loaded += WebViewWS_Loaded;
			VisibilityChanged += WebViewWS_VisibilityChanged;
			ParentChanged += WebViewWS_ParentChanged;
		}

		public override void OnItemDisposing()
		{
			if (null != webView)
				webView.HideWindow();
		}

		/// <summary>
		/// While the workspace is floating, a size change only marks the web view as needing an
		/// update.
		/// </summary>
		public override void NotifySizeChanged()
		{
			base.NotifySizeChanged();

			if ((webView != null) && (this.Workspace != null) && this.Workspace.Floating)
				webView.IsNeedUpdate = true;
		}


		/// <summary>
		/// The page receives the visibility as the string true or false. When the item becomes
		/// visible in a workspace that is not floating, keyboard focus moves to the browser's
		/// window.
		/// </summary>
		void WebViewWS_VisibilityChanged(object sender, EventArgs e)
		{
			if(null != browserProxy && loadedBrowser)
			{
				browserProxy.sendBrowserMessage(browserProxy.browserObj, "VisibilityStatus", VisibilityStatus == AttrType.Visibility.Visible ? "true" : "false");

				if (AttrType.Visibility.Visible == VisibilityStatus && (this.Workspace != null && !this.Workspace.Floating))
				{
					// 인터넷검색에서 설정/도움말버튼을 눌러서 이동을 한 다음에 인터넷검색을 다시 눌렀을 때(메뉴를 한 번 더 한 시점)
					// 인터넷검색이 보이고 입력창에 바로 입력 할 수 있도록 하기위해서
					NativeMethods.SetFocus(browserProxy.getBrowserHandle(browserProxy.browserObj));
				}
			}
		}

		private void WebViewWS_ParentChanged(object sender, EventArgs e)
		{
			// The sender is unboxed as the new parent window handle, so an event raised with a
			// sender of any other type throws here.
			SetParent((IntPtr)sender);
			DrawBrowser();
		}
		private void SetParent(IntPtr parenthwnd)
		{
			// Reparenting happens only once the web view exists, which is after the load-done
			// message.
			if (null != browserProxy && browserProxy.IsLoaded() && parenthwnd != IntPtr.Zero && null != webView)
			{
				webView.SetParent(parenthwnd);
			}
		}

		IntPtr handle = IntPtr.Zero;
		System.Windows.Window window = null;
		HwndSourceHook sourceHook = null;
		private void WebViewWS_Loaded(object sender, EventArgs e)
		{     
			// Only the first Loaded event while no proxy exists leads to creation; later ones do
			// nothing.
			if(null == browserProxy)
				DrawBrowser();
		}

		public override bool OnBeforeShowVisibilityStatus()
		{
			return IsUsable();
		}

		public override void NotifyLocationChanged()
		{
			base.NotifyLocationChanged();
			if (null != this.Workspace)
				DrawBrowser();
		}

		/// <summary>
		/// Without a workspace nothing happens. The helper window, its hook and the proxy are each
		/// created only if missing. The browser starts with an empty rectangle at the current Url.
		/// If the proxy is not loaded, loadedBrowser stays false, so a later call tries again.
		/// </summary>
		private void DrawBrowser()
		{
			if (null == this.Workspace)
				return;
			String newUrl = Url;

			if (!loadedBrowser)
			{
				#region 브라우저 로드
				if (null == browserProxy)
					browserProxy = new TalretecWebBrowserProxy();

				if (null == window && handle == IntPtr.Zero)
				{
					window = new System.Windows.Window();
					// WindowInteropHelper.Handle stays zero until a native window exists;
					// EnsureHandle creates one without showing the window.
					handle = new System.Windows.Interop.WindowInteropHelper(window).Handle;
					if (IntPtr.Zero == handle)
					{
						handle = new System.Windows.Interop.WindowInteropHelper(window).EnsureHandle();
					}
				}

				// 창 핸들에 후크 후크 추가
				if (null == sourceHook && handle != IntPtr.Zero)
				{
					sourceHook = new HwndSourceHook(WindowProc);
					HwndSource.FromHwnd(handle).AddHook(sourceHook);
				}

				if (null != browserProxy && browserProxy.IsLoaded())
				{
					browserProxy.createBrowser(browserProxy.browserObj, handle, TalretecWebBrowserProxy.ToRECT(new System.Windows.Rect()), newUrl);
					browserProxy.setNeedSystemUIPopup(browserProxy.browserObj, true); // NeedSystemUIPopup
					
					loadedBrowser = true;
				}
				#endregion 브라우저 로드
			}
		}

		protected bool CheckInternetConnection()
		{
			bool checkState = false;

			// Only a state other than Fail and OK returns true. Fail additionally shows the
			// network-failure warning.
			EnableWebState state = HelpUtil.CheckEnableWeb(this.Engine, Url, "IDS_InternetCheck", "IDS_AppName");
			if (EnableWebState.Fail == state)
			{
				var message = this.Engine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED");
				this.Engine.Framework.WarningMessage(message, this.Engine.StringManager.AppName);
				checkState = false;
			}
			else if (EnableWebState.OK == state)
			{
				checkState = false;
			}
			else
			{
				checkState = true;
			}
			return checkState;
		}

		/// <summary>
		/// Every path returns zero and leaves handled false, so messages still reach normal
		/// processing; derived items can override this method.
		/// </summary>
		protected virtual IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Messages are ignored while the pane is hidden, except load done and closed, which
			// are handled whether or not the pane is visible.
			if (this.Visibility != AttrType.Visibility.Visible
				&& msg != (int)CefBrowserUiMessages.UIM_BROWSER_LOADING_DONE
				&& msg != (int)CefBrowserUiMessages.UIM_BROWSER_CLOSED)
				return IntPtr.Zero;

			switch ((int)msg)
			{
				case (int)CefBrowserUiMessages.UIM_BROWSER_LOADING_DONE:
					OnLoadEnd();
					break;
				case (int)CefBrowserUiMessages.UIM_EXTERNALADDIN_BROWSER_EXECUTE:
					{
						// lParam is read as a UTF-16 string holding JSON. After the command runs,
						// a CallBackName other than None is answered with OK. A payload without
						// CallBackName throws from the dictionary indexer.
						String externalAddInCommand = Marshal.PtrToStringUni(lParam);
						Engine.Framework.ExecuteCommand_ExternalAddin("Execute", externalAddInCommand);

						Dictionary<String, dynamic> addinData = JsonConvert.DeserializeObject<Dictionary<String, dynamic>>(externalAddInCommand);

						if (!addinData["CallBackName"].ToString().Equals("None"))
							SendMessage(addinData["CallBackName"].ToString(), "OK");
					}
					break;
				case (int)CefBrowserUiMessages.UIM_BROWSER_CLOSED:
					// Once the browser reports it has closed, the hook is removed and this method
					// receives no more messages from the helper window.
					if (null != sourceHook)
					{
						HwndSource.FromHwnd((IntPtr)handle).RemoveHook(sourceHook);
						sourceHook = null;
					}
					break;
				case (int)CefBrowserUiMessages.UIM_LOSE_FOCUS:
					// A zero wParam while the current frame is inactive deactivates that frame's
					// popup view.
					if (wParam == IntPtr.Zero)
					{
						if (Engine.FrameSite.CurrentFrame.IsActive == false)
							Engine.FrameSite.CurrentFrame.DeactivatePopupView();
					}
					break;
				case (int)CefBrowserUiMessages.UIM_SET_FOCUS:
					break;
				case (int)CefBrowserUiMessages.UIM_CALLBACK_UNDO:
					break;
			}
			return new IntPtr(0);
		}

		private void OnLoadEnd()
		{
			// 여기서 웹뷰 생성
			if (null != browserProxy && browserProxy.IsLoaded() && null == webView)
			{
				webView = Widgets.WebView.Create(this.Engine, Id, browserProxy);
				content.Add(webView);
			}

		}
		private void SendMessage(String callback, String msg)
		{
			browserProxy.sendBrowserMessage(browserProxy.browserObj, callback, msg);
		}

		bool disposed;
		/// <summary>
		/// Order matters here: the web view is disposed first, then the hook is removed, then the
		/// browser is destroyed, and only then is the proxy deleted and disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}

			if (disposing)
			{
				if (null != webView)
				{
					webView.Dispose();
				}

				if (null != browserProxy)
				{
					if (null != sourceHook && handle != IntPtr.Zero)
					{
						HwndSource.FromHwnd(handle).RemoveHook(sourceHook);
						sourceHook = null;
					}

					browserProxy.destroyBrowser(browserProxy.browserObj);

					browserProxy.Delete();
					browserProxy.Dispose();
					browserProxy = null;
				}

				this.Url = null;
				this.handle = IntPtr.Zero;
				this.window = null;
			}
			base.Dispose(disposing);
			this.disposed = true;
		}
	}
}
