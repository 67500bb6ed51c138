/*
 * A top-level menu tab bound to a FrameWindow. The lazily built MainMenuItemImpl raises click,
 * key, focus, submenu, close and double-click events. The handlers here turn them into FrameWindow
 * calls, such as selecting or lowering a menu tab, or use them to leave mnemonic mode.
 * SetMenuBarInfo copies a Button's settings onto the item and supplies FrameWindowRef. Without
 * FrameWindowRef, the frame calls in DoMnemonic and in tool-box and close handling are skipped.
 * Dispose unhooks the handlers before disposing the impl.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
	public class MainMenuItem : MenuItemBase
	{
		private MainMenuItem(Engine engine) : base(engine) { }

		public static MainMenuItem Create(Engine engine)
		{
			MainMenuItem item = new MainMenuItem(engine);
			item.Init();
			return item;
		}

		MainMenuItemImpl impl;
		bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			// UnregisterEvent must run before impl is nulled, because it returns early when there
			// is no impl.
			if (disposing)
			{
				// 컨트롤 종속적인 Release
				this.UnregisterEvent();
				this.FrameWindowRef = null;
				if (impl != null)
				{
					impl.Dispose();
					impl = null;
				}
			}

			// 리소스 관리
			base.Dispose(disposing);
			this.disposed = true;
		}

		void UnregisterEvent()
		{
			if (impl == null)
				return;

			impl.RequestToolBoxChanged -= impl_RequestToolBoxChanged;
			impl.Closed -= impl_Closed;
			impl.KeyDown -= impl_KeyDown;
			impl.Clicked -= impl_Clicked;
			impl.LostKeyboardFocus -= impl_LostKeyboardFocus;
			impl.SubmenuOpened -= impl_SubmenuOpened;
			impl.MouseDoubleClick -= impl_MouseDoubleClick;
		}


		public FrameWindow FrameWindowRef { private get; set; }

		public MainMenuItemStyle ItemStyle
		{
			get { return this.GetImpl().ItemStyle; }
			set { this.GetImpl().ItemStyle = value; }
		}

		public string ToolBoxId
		{
			get { return this.GetImpl().ToolBoxId; }
			set { this.GetImpl().ToolBoxId = value; }
		}

		public override IMnemonicContainer DoMnemonic()
		{
			// AddinItem인 경우 SelectMenuTab은 별 기능이 없고 부모의 DoMnemonic을 이용해서 원래 Impl의 니모닉을 수행한다.
			this.Focus();
			// When the tool-box panel is collapsed and this item has a tool box, the mnemonic
			// selects this item's tab in the frame, and that result replaces the base behaviour.
			if (this.FrameWindowRef != null &&
				this.FrameWindowRef.ToolBoxPanel != null &&
				this.FrameWindowRef.ToolBoxPanel.Visibility == AttrType.Visibility.Collapsed &&
				!string.IsNullOrEmpty(this.ToolBoxId))
			{
				return this.FrameWindowRef.SelectMenuTab(this.Id, false, false); //Tab 수행 후 Ribbon났을때는 잠시 놔둔다.
			}
			return base.DoMnemonic();
		}

		public override MnemonicPopup GetMnemonicPopup()
		{
			MnemonicPopup popup = base.GetMnemonicPopup();

			// Offsets the popup by half the item's size, plus 10 downward. For an item 80 by 30
			// that is 40 across and 25 down.
			popup.HorizontalOffset = ActualWidth / 2;
			popup.VerticalOffset = (ActualHeight / 2) + 10;

			return popup;
		}

		protected override MenuItemBaseImpl GetMenuItemBaseImpl()
		{
			return this.GetImpl();
		}

		void impl_RequestToolBoxChanged(object sender, EventArgs e)
		{
			// Selects this item's tab and then lowers the menu tab. Both steps need a frame and a
			// non-empty Id.
			if (this.FrameWindowRef != null)
			{
				if (!string.IsNullOrEmpty(this.Id))
					this.FrameWindowRef.SelectMenuTab(this.Id, false, false);
			}
			if (this.FrameWindowRef != null)
			{
				if (!string.IsNullOrEmpty(this.Id))
					this.FrameWindowRef.MenuTabDown();
			}
		}

		void impl_Closed(object sender, EventArgs e)
		{
			if (this.FrameWindowRef != null)
			{
				// The frame is told which item closed through a one-element Id array.
				if (!string.IsNullOrEmpty(this.Id))
					this.FrameWindowRef.OnMainMenuItemClosed(new string[] { this.Id });
			}
		}

		MainMenuItemImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new MainMenuItemImpl();
				impl.RequestToolBoxChanged += impl_RequestToolBoxChanged;
				impl.Closed += impl_Closed;
				impl.KeyDown += impl_KeyDown;
				impl.Clicked += impl_Clicked;
				impl.LostKeyboardFocus += impl_LostKeyboardFocus;
				impl.SubmenuOpened += impl_SubmenuOpened;
				impl.MouseDoubleClick += impl_MouseDoubleClick;
			}

			return impl;
		}

		void impl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Only a double-click on the item's own PART_Content while no submenu is open reaches
			// the frame, and the event is then marked handled.
			if (this.IsSubmenuOpen ||
				!(e.Source is MainMenuItemImpl))
				return;

			System.Windows.FrameworkElement partContent = e.OriginalSource as System.Windows.FrameworkElement;
			if (partContent == null)
				return;

			if (partContent.Name == "PART_Content")
			{
				this.FrameWindowRef.MenuTabDoubleClick();
				e.Handled = true;
			}
		}

		void impl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;

			// In mnemonic mode, a key that maps to no mnemonic character ends the mode, clears
			// keyboard focus and consumes the key.
			if (!e.Handled && this.IsMnemonicMode() && MnemonicManager.ToMnemonicChar(e.Key) == null)
			{
				this.SetMnemonicMode(false);
				Keyboard.Focus(null);
				e.Handled = true;
			}
		}

		void impl_Clicked(object sender, EventArgs e)
		{
			// Outside mnemonic mode, a click releases the keyboard focus the item kept, unless a
			// submenu is open.
			if (!this.IsMnemonicMode() && this.GetImpl().IsKeyboardFocused && !this.IsSubmenuOpen)
				Keyboard.Focus(null);		// 이벤트 처리 후 맨 아래로 내려간다.
		}

		void impl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Mnemonic mode ends when focus goes nowhere, to the frame window's impl, or to a
			// hosted Win32 window.
			if (Keyboard.FocusedElement == null ||
				Keyboard.FocusedElement is FrameWindowImpl ||
				Keyboard.FocusedElement is System.Windows.Interop.HwndHost)
				this.SetMnemonicMode(false);
		}

		void impl_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			this.SetMnemonicMode(false);
		}

		/// <summary>
		/// MenuItemBar에 대한 메뉴아이템의 정보 설정
		/// </summary>
		/// <param name="button">정보를 가져올 버튼</param>
		/// <param name="frameWindowRef">프레임 윈도우 객체</param>
		/// <param name="itemStyle">메뉴항목 타입</param>
		/// <param name="toolBoxId">툴박스 아이디</param>
		public void SetMenuBarInfo(Button button, FrameWindow frameWindowRef, MainMenuItemStyle itemStyle, string toolBoxId)
		{
			// Copies the button's identity, layout, command and display settings onto this item.
			// ItemStyle and ToolBoxId are set through the impl, which is created here if needed.
			this.Id = button.Id;
			this.Guid = button.Guid;
			this.Mnemonic = button.Mnemonic;
			this.IsEnabled = button.IsEnabled;
			this.Visibility = button.Visibility;
			this.Width = button.Width;
			this.Height = button.Height;
			this.MinWidth = button.MinWidth;
			this.MinHeight = button.MinHeight;
			this.CommandRef = button.CommandRef;
			this.Updater = button.Updater;
			this.VertAlign = button.VertAlign;
			this.HorizAlign = button.HorizAlign;
			this.Margin = button.Margin;
			this.Desc = button.Desc;
			this.FontSize = button.FontSize;
			this.CompatItems = button.CompatItems;
			this.AutomationInfo = button.AutomationInfo;
			this.Caption = button.Caption;
			this.Image = button.Image;

			this.FrameWindowRef = frameWindowRef;

			this.ItemStyle = itemStyle;

			this.ToolBoxId = toolBoxId;
		}
	}
}
