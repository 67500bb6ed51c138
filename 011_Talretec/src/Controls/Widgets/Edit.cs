/*
 * Wraps a lazily created EditImpl text box in the Widget API; most properties read or write the
 * native control obtained through GetImpl, and the first GetImpl call also hooks its events.
 * Setters that change text, hint, selection, focus or drag-drop raise IsEventLock around the
 * write, so the forwarded handlers hold back the public TextChanged, GotFocus, KeyDown and similar
 * events caused by program writes. Native text changes pass through impl_TextChanged, which trims
 * input beyond MaxLength, re-raises events and refreshes the CompatManager tooltip. Commanding
 * runs ActorManager when CommandRef is set. SearchEdit builds on this to drive a ListView: typing
 * selects the first matching row, and arrow and Tab keys move the list's selection or focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using ContextMenu = Talretec.Controls.Views.ContextMenu;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 단일행 편집 컨트롤
    /// </summary>
    public class Edit : Widget, ITalretecEdit, IContextMenuable
    {
		/// <summary>
		/// Single-line MaxLength. Multiline compares MaxLength against it to tell whether MaxLength
		/// still holds this default before raising it.
		/// </summary>
		private int defaultLength = 256;
		/// <summary>
		/// Created on the first GetImpl call and released in Dispose.
		/// </summary>
		private EditImpl impl;
		/// <summary>
		/// Built on the first context-menu opening once EditExt is started, and disposed with this
		/// control.
		/// </summary>
		private ContextMenu menu;

		public string Caption
		{
			get { return GetImpl().Caption; }
			set { GetImpl().Caption = value; }
		}

		/// <summary>
		/// The public Text setter already locks and unlocks IsEventLock; this wrapper sets the lock
		/// again around it.
		/// </summary>
		string ITalretecTextable.Text
		{
			get { return Text; }
			set
			{
				IsEventLock = true;
				Text = value;
				IsEventLock = false;;
			}
		}

		public string Text
		{
			get { return GetImpl().Text; }
			// When not Multiline, Environment.NewLine and then bare "\n" become spaces, so
			// "a\r\nb" becomes "a b" on Windows. Then, if MaxLength is positive, the text is cut,
			// so with MaxLength 5 "abcdefg" becomes "abcde". A null value skips both steps.
			set
			{
				// While locked, impl_TextChanged neither trims nor raises TextChanged for this
				// write, but InnerTextChanged and BindCommanding still fire.
				IsEventLock = true;

				var inputText = value;
				if (value != null && !Multiline)
				{
					inputText = value.Replace(Environment.NewLine, " ");
					inputText = inputText.Replace("\n", " ");
				}

				if ((value != null) && (0 < MaxLength) && (MaxLength < inputText.Length))
					inputText = inputText.Substring(0, MaxLength);

				GetImpl().Text = inputText;
				GetImpl().OriginText = inputText;

				IsEventLock = false;
			}
		}

		public ContainerType ContainerType
		{
			get { return GetImpl().ContainerType; }
			set { GetImpl().ContainerType = value; }
		}

		public string HintText
		{
			get { return GetImpl().EmptyText; }
			set
			{
				IsEventLock = true;
				GetImpl().EmptyText = value;
				IsEventLock = false;
			}
		}

        /// <summary>
        /// 멀티행 지원 여부 설정/확인
        /// </summary>
        /// <remarks>
        /// MaxLength의 기본 256, Multiline를 설정시 MaxLength가 256일때만 50,000으로 설정하고
        /// 미설정시 MaxLength를 256으로 설정
        /// 미설정시 Height 속성의 설정 확인후 없으면 기본 높이(SkinManager)로 설정
        /// </remarks>
        public bool Multiline
		{
			get { return GetImpl().TextWrapping == TextWrapping.Wrap; }
			// Turning it on raises MaxLength to 50000 only if it is still 256, so a custom 100
			// stays 100. Turning it off always resets MaxLength to 256, discarding a custom value.
			// The getter reads TextWrapping, not AcceptsReturn.
			set
			{
				if (value)
				{
					GetImpl().AcceptsReturn = true;
					if (this.MaxLength == defaultLength)
						MaxLength = 50000;
				}
				else
				{
					GetImpl().AcceptsReturn = false;
					MaxLength = defaultLength;
					// Double.Equals treats NaN as equal to NaN, whereas == would be false, so this
					// detects a Height that was never set and applies the skin minimum.
					if (Height.Equals(Double.NaN))
						Height = (double)Engine.SkinManager.Dic["Control.MinHeight"];
				}

				GetImpl().TextWrapping = (value == true) ? TextWrapping.Wrap : TextWrapping.NoWrap;
			}
		}

		public bool IsEditable
		{
			get { return !GetImpl().IsReadOnly; }
			set { GetImpl().IsReadOnly = !value; }
		}

        /// <summary>
        /// 문자열 최대길이
        /// </summary>
		public int MaxLength
		{
			get
			{
				return GetImpl().MaxLength;
			}
			set
			{
				// Zero or less turns off trimming, because both the Text setter and
				// CheckTextMaxLength require 0 < MaxLength.
				GetImpl().MaxLength = value;
			}
		}

		public string SelectedText
		{
			get { return GetImpl().SelectedText; }
			set
			{
				// Replacing the selection changes the text, so the lock keeps the native
				// TextChanged from being trimmed or raised publicly. SetSelectedText writes
				// without the lock.
				IsEventLock = true;
				GetImpl().SelectedText = value;
				IsEventLock = false;
			}
		}

		public int SelectionLength
		{
			get { return GetImpl().SelectionLength; }
		}

		public int SelectionStart
		{
			get { return GetImpl().SelectionStart; }
		}

		public bool IsFocused
		{
			get { return GetImpl().IsFocused; }
		}

		/// <summary>
		/// 숫자만 입력 가능한지 확인/설정
		/// </summary>
		public bool IsNumeric
		{
			get { return GetImpl().IsNumeric; }
			set { GetImpl().IsNumeric = value; }
		}

		public bool IsAlphanumeric
		{
			get { return GetImpl().IsAlphanumeric; }
			set { GetImpl().IsAlphanumeric = value; }
		}

		public TextAlignment TextAlign
		{
			get { return GetImpl().TextAlignment; }
			set { GetImpl().TextAlignment = value; }
		}

		public bool Focusable
		{
			get { return GetImpl().Focusable; }
			set
			{
				IsEventLock = true;
				GetImpl().Focusable = value;
				IsEventLock = false;
			}
		}

		public int CaretIndex
		{
			get { return GetImpl().CaretIndex; }
			set { GetImpl().CaretIndex = value; }
		}

		/// <summary>
		/// Passed to EditExt.ChangeMenuMode every time the context menu opens; Init sets Normal.
		/// </summary>
		public ContextMenuStyle MenuStyle { get; set; }

		public double? DefaultWidth
		{
			set { GetImpl().DefaultWidth = value; }
		}

		public bool AllowDragDrop
		{
			get { return GetImpl().AllowDragDrop; }
			set
			{
				IsEventLock = true;
				GetImpl().AllowDragDrop = value;
				IsEventLock = false;
			}
		}

		public int CurrentLineIndex
		{
			get { return GetImpl().CurrentLineIndex; }
		}

		public int CurrentColIndex
		{
			get { return GetImpl().CurrentColIndex; }
		}

		public Thickness Padding
		{
			get
			{
				return GetImpl().Padding;
			}
			set
			{
				GetImpl().Padding = value;
				return;
			}
		}

		/// <summary>
		/// Protected so that instances come from Create, which runs Init after construction.
		/// </summary>
		protected Edit(Engine engine) : base(engine)
		{
		}

		public static Edit Create(Engine engine)
		{
			Edit view = new Edit(engine);
			view.Init();

			return view;
		}

		/// <summary>
		/// Multiline = false runs last. It sets MaxLength to 256, turns off AcceptsReturn, selects
		/// NoWrap and, if Height is unset, applies the skin minimum height.
		/// </summary>
		protected override void Init()
		{
			base.Init();

			this.IsEditable = true;
			this.MenuStyle = ContextMenuStyle.Normal;
			this.MinWidth = (double)Engine.SkinManager.Dic["Control.MinWidth"];
			this.Width = (double)Engine.SkinManager.Dic["Control.MinWidth"];
			Multiline = false;
		}

		#region " IDispose 멤버 "

		private bool disposed;

		/// <summary>
		/// 자원해제
		/// </summary>
		/// <param name="disposing">명시적 호출에 의한 해제인지 여부</param>
		protected override void Dispose(bool disposing)
		{
			// A repeated Dispose call does nothing once the flag is set.
			if (this.disposed)
				return;

			if (disposing)
			{
				// Handlers are removed while impl still exists, because UnregisterEvent reads it.
				// The menu is disposed before impl.
				UnregisterEvent();

				((ITalretecCommanding)this).BindTag = null;

				if (this.menu != null)
				{
					this.menu.Dispose();
					this.menu = null;
				}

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

		#region " 델리게이트 선언 "

		public event System.EventHandler Commanding;
		public event System.EventHandler BindCommanding;
		public event TextChangedEventHandler TextChanged;
		public event TextChangedEventHandler InnerTextChanged;
		public event RoutedEventHandler GotFocus;
		public event RoutedEventHandler LostFocus;
		public event KeyEventHandler KeyDown;
		public event KeyEventHandler PreviewKeyDown;
		public event RoutedEventHandler SelectionChanged;
		public event TextCompositionEventHandler PreviewTextInput;

		/// <summary>
		/// Removing with a new delegate instance works because delegates compare equal by target
		/// and method.
		/// </summary>
		private void UnregisterEvent()
		{
			if (this.impl != null)
			{
				this.impl.ContextMenuOpening -= new ContextMenuEventHandler(impl_ContextMenuOpening);
				this.impl.HotKeyRun -= impl_HotKeyRun;
				this.impl.Commanding -= new System.EventHandler(impl_Commanding);
				this.impl.TextChanged -= new TextChangedEventHandler(impl_TextChanged);
				this.impl.GotFocus -= new RoutedEventHandler(impl_GotFocus);
				this.impl.LostFocus -= new RoutedEventHandler(impl_LostFocus);
				this.impl.KeyDown -= new KeyEventHandler(impl_KeyDown);
				this.impl.PreviewKeyDown -= new KeyEventHandler(impl_PreviewKeyDown);
				this.impl.PreviewTextInput -= new TextCompositionEventHandler(impl_PreviewTextInput);
				this.impl.SelectionChanged -= new RoutedEventHandler(impl_SelectionChanged);
			}

			Commanding.Dispose();
			BindCommanding.Dispose();
			TextChanged.Dispose();
			InnerTextChanged.Dispose();
			GotFocus.Dispose();
			LostFocus.Dispose();
			KeyDown.Dispose();
			PreviewKeyDown.Dispose();
			PreviewTextInput.Dispose();
			SelectionChanged.Dispose();
		}
		#endregion

		#region " Method Override "

		/// <summary>
		/// 특정 컨트롤 찾기
        /// </summary>
        /// <remarks>편집 컨트롤은 컨테이너 타입이 아님</remarks>
		/// <param name="id">검색할 아이디 문자열</param>
		/// <returns>아이디에 해당하는 뷰</returns>
		public override ITalretecView Find(string id, bool descendant)
		{
			return null;
		}

		/// <summary>
		/// 네이티브 컨트롤 가져오기
		/// </summary>
		/// <returns>현재 뷰에 해당하는 네이티브 컨트롤</returns>
		public override System.Windows.FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		/// <summary>
		/// Focuses the native box and selects all of its text immediately, bypassing the Loaded
		/// deferral in SelectAll, before the base mnemonic handling runs.
		/// </summary>
		public override IMnemonicContainer DoMnemonic()
		{
			GetImpl().Focus();
			GetImpl().SelectAll();

			return base.DoMnemonic();
		}

        #endregion

        #region " Internal Implements "

        /// <summary>
        /// Forwards to the protected BindTag property; Dispose clears it through this interface.
        /// </summary>
        object ITalretecCommanding.BindTag
        {
            get { return BindTag; }
            set { BindTag = value; }
        }
        protected object BindTag { get; set; }

        /// <summary>
        /// Lets outside code raise BindCommanding with its own sender; IsEventLock does not gate
        /// it.
        /// </summary>
        public void OnBindCommanding(object sender, System.EventArgs e)
        {
            BindCommanding?.Invoke(sender, e);
        }

        #endregion

        #region " 이벤트 핸들러 "

        /// <summary>
        /// Order: the max-length check runs first and only for unlocked input, then
        /// InnerTextChanged always fires, TextChanged fires only when unlocked, BindCommanding
        /// always fires, and the compat state is refreshed last. A trim in CheckTextMaxLength
        /// writes Text, which re-enters this handler under the lock.
        /// </summary>
        private void impl_TextChanged(object sender, TextChangedEventArgs e)
        {
			if (!IsEventLock)
				CheckTextMaxLength(e);

			InnerTextChanged?.Invoke(this, e);

			if (!IsEventLock)
                TextChanged?.Invoke(this, e);

            BindCommanding?.Invoke(this, e);

			// With CompatItems set, compatibility is reapplied and the tooltip is opened or closed
			// according to VisibleCompatToolTip.
			if (CompatItems != null)
			{
				Engine.CompatManager.SetCompatibility(this, CompatItems);

				if (VisibleCompatToolTip)
					Engine.CompatManager.OpenToolTip(this, CompatItems, true);
				else
					Engine.CompatManager.CloseToolTip(this, CompatItems, true);
			}
		}

		/// <summary>
		/// The compat refresh runs even when the lock suppresses GotFocus.
		/// </summary>
		private void impl_GotFocus(object sender, RoutedEventArgs e)
		{
            if (!IsEventLock)
                GotFocus?.Invoke(this, e);

            if (this.CompatItems != null)
			{
				this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

				if (this.VisibleCompatToolTip)
					this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
				else
					this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true);
			}
		}

		/// <summary>
		/// The tooltip closes with false here, unlike the true passed in the other handlers, before
		/// LostFocus is raised.
		/// </summary>
		private void impl_LostFocus(object sender, RoutedEventArgs e)
		{
			if (this.CompatItems != null)
				this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, false);

            if (!this.IsEventLock)
                this.LostFocus?.Invoke(this, e);
		}

		private void impl_KeyDown(object sender, KeyEventArgs e)
		{
			if (!this.IsEventLock)
                this.KeyDown?.Invoke(this, e);
		}

        /// <summary>
        /// Creates the menu on first need, then lets ChangeMenuMode adjust it for MenuStyle; the
        /// menu is passed by ref, so ChangeMenuMode may replace it.
        /// </summary>
        void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			InitContextMenu(true);
			EditExt.Instance.ChangeMenuMode(this, ref this.menu, this.MenuStyle);
		}

		/// <summary>
		/// Hotkeys do nothing on a read-only or numeric edit. Event types not listed in the switch
		/// are ignored.
		/// </summary>
		void impl_HotKeyRun(object sender, EditExtEventArgs e)
		{
            if (!IsEditable || IsNumeric)
                return;

            switch (e.EventType)
            {
                case EditExtEventType.SymbolDlg:
                    EditExt.Instance.DoSymbolDlg(this);
                    break;
                case EditExtEventType.HanjaDlg:
                    EditExt.Instance.DoHanjaDlg(this);
                    break;
                case EditExtEventType.HanjaBusuDlg:
                    EditExt.Instance.DoHanjaBusuDlg(this);
                    break;
                case EditExtEventType.HanjaMeanDlg:
                    EditExt.Instance.DoHanjaMeanDlg(this);
                    break;
            }
		}


		private void impl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
            if (!this.IsEventLock)
                this.PreviewKeyDown?.Invoke(this, e);
		}

        private void impl_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!IsEventLock)                
                PreviewTextInput?.Invoke(this, e);
        }
        
		/// <summary>
		/// Unlike the other forwarded events, IsEventLock does not gate this one, so program-driven
		/// selection changes still raise it.
		/// </summary>
		private void impl_SelectionChanged(object sender, RoutedEventArgs e)
		{
			if (this.SelectionChanged != null)
				this.SelectionChanged(this, e);
		}
		
		void impl_Commanding(object sender, System.EventArgs e)
		{
			OnCommanding(e);
		}
		
		/// <summary>
		/// ActorManager runs only when unlocked and CommandRef is set, with the running source type
		/// taken from ContainerType first. BindCommanding then fires regardless of the lock,
		/// Commanding only when unlocked, and the compat state is refreshed last.
		/// </summary>
		void OnCommanding(EventArgs e)
		{
			// 잠금상태가 아니고 참조 커맨드가 지정되어 있으면
			if (!IsEventLock && this.CommandRef != null)			
			{
				// 커맨드 명령 수행 
                Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                Engine.ActorManager.Run(this, null);
            }

            BindCommanding?.Invoke(this, e);

            if (!IsEventLock)
                Commanding?.Invoke(this, e);

            if (CompatItems != null)
			{
				Engine.CompatManager.SetCompatibility(this, CompatItems);

				if (VisibleCompatToolTip)
					Engine.CompatManager.OpenToolTip(this, CompatItems, true);
				else
					Engine.CompatManager.CloseToolTip(this, CompatItems, true);
			}
		}

		/// <summary>
		/// Runs when the native box loads. SelectAll now sees IsLoaded as true and selects at once,
		/// then the handler detaches itself so later Loaded events leave the selection alone.
		/// </summary>
		private void delay_SelectAll_Handler(object sender, RoutedEventArgs e)
		{
			SelectAll();
			GetImpl().Loaded -= delay_SelectAll_Handler;
		}
		#endregion

		#region " 외부 구현 메소드 "

		/// <summary>
		/// The event hooks are inside the null branch, so each handler is attached once per
		/// EditImpl instance. InitContextMenu() must follow the assignment, because it uses
		/// this.impl.
		/// </summary>
		protected EditImpl GetImpl()
		{
			if (this.impl == null)
			{
				this.impl = new EditImpl();
				InitContextMenu();

				this.impl.ContextMenuOpening += new ContextMenuEventHandler(impl_ContextMenuOpening);
				this.impl.HotKeyRun += impl_HotKeyRun;
				this.impl.Commanding += new System.EventHandler(impl_Commanding);
				this.impl.TextChanged += new TextChangedEventHandler(impl_TextChanged);
				this.impl.GotFocus += new RoutedEventHandler(impl_GotFocus);
				this.impl.LostFocus += new RoutedEventHandler(impl_LostFocus);
				this.impl.KeyDown += new KeyEventHandler(impl_KeyDown);
				this.impl.PreviewKeyDown += new KeyEventHandler(impl_PreviewKeyDown);
                this.impl.PreviewTextInput += new TextCompositionEventHandler(impl_PreviewTextInput);
                this.impl.SelectionChanged += new RoutedEventHandler(impl_SelectionChanged);
				this.impl.Loaded -= delay_SelectAll_Handler;
			}
			return this.impl;
		}

        public void Select(int start, int length)
        {
            // Focus comes first so the selection appears in the focused box.
            GetImpl().Focus();
            GetImpl().Select(start, length);
        }

		public System.Windows.FrameworkElement GetNativeCommandTarget()
    	{
    		return GetImpl();
    	}

		public void SetSelectedText(string text)
		{
			// Written without IsEventLock, so the resulting text change runs the max-length check
			// and raises TextChanged.
			this.GetImpl().SelectedText = text;
		}

		public void SelectAll()
		{
			// Before the native box is loaded, selection is deferred to delay_SelectAll_Handler.
			if (!this.GetImpl().IsLoaded)
				this.GetImpl().Loaded += delay_SelectAll_Handler;
			else
			{
				this.GetImpl().Focus();
				this.GetImpl().SelectAll();
            }
		}

		#endregion

		/// <summary>
		/// Returns true when the text fits or MaxLength is zero or less. When it is too long, it
		/// returns false and, if the caret is before the end, removes the character at CaretIndex:
		/// with MaxLength 5, "abcdef" and the caret at 2 become "abdef". The Text assignment
		/// changes the caret, so the saved index is restored through the dispatcher. With the caret
		/// at the end, nothing is removed here.
		/// </summary>
		protected bool CheckTextMaxLength(TextChangedEventArgs e)
		{
			//입력값이 MaxLength를 초과하면
			if (0 < this.MaxLength && this.MaxLength < this.Text.Length)
			{
				//내용제거(내용이 있을 때)
				if (0 < this.Text.Length)
				{
					//마지막 캐릭터 포지션 ex)123456ㄹㅇㅁㅇㄹ -> 123456 입력되고 캐릭터 포지션은 6
					var tempCaretIndex = this.CaretIndex;

					//캐릭터 포지션 예외처리
					if (this.CaretIndex < Text.Length)
					{
						this.Text = this.Text.Remove(this.CaretIndex, 1);

						//ex)123456ㄹ 상태에서 Text = this.Text.Remove(this.CaretIndex, 1); Text엔 ㄹ까지 제거가 됬지만 캐릭터 포지션은 7이다.				
						Application.Current.Dispatcher.BeginInvoke((Action)delegate
						{
							this.CaretIndex = tempCaretIndex;
							e.Handled = true;
						}, System.Windows.Threading.DispatcherPriority.Send);
					}
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// 상황별 메뉴를 초기화한다.
		/// WPF는 Rigth Click(Context)의 이벤트가 따로 없어서 ContextMenu가 Open될때 이벤트를 발생시킨다.
		/// </summary>
		private void InitContextMenu(bool isOpen = false)
		{
			// With isOpen false (from GetImpl), a fresh ContextMenu is installed on impl when
			// Engine exists. With isOpen true (on opening), this.menu is built from impl's menu
			// only if it is still null and EditExt is started, and CommandTarget routes its
			// commands to this Edit. If EditExt is not started, menu stays null and the next
			// opening tries again.
			if (isOpen)
			{
				if (this.menu == null)
				{
					this.menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(this.impl.GetContextMenu()) : null;
					if (this.menu != null)
					{
						this.menu.CommandTarget = this;
						return;
					}
				}
			}
			else
			{
				if (this.Engine != null)
				{
					this.impl.SetContextMenu(new ContextMenu(this.Engine));
				}
			}
		}
	}

	public class SearchEdit : Edit
	{
		private ListView listControlRef = null;
		//리스트 이미플 두면 WPF의 ListView 인스턴스를 메모리에 잡고 있어서 Dispose() 해제가 안되서 메모릭 릭이 발생함
		private ListViewImpl listImplRef = null;

		/// <summary>
		/// Set after a completed IME setup so SyncWithTalretecIME does the work once per instance.
		/// </summary>
		private bool isInitIME = false;

		private bool disposed;

		/// <summary>
		/// TextChanged is hooked on the native box, so it runs for program writes as well. KeyDown
		/// and PreviewKeyDown are hooked on this Edit's public events, which the base class holds
		/// back while IsEventLock is set.
		/// </summary>
		public SearchEdit(Engine engine, ListView listView) : base(engine)
		{
			this.listControlRef = listView;
			this.listImplRef = (ListViewImpl)listView.GetNativeImpl();

			this.GetImpl().TextChanged += new TextChangedEventHandler(SearchEdit_TextChanged);
			this.GetImpl().GotKeyboardFocus += new KeyboardFocusChangedEventHandler(SearchEdit_GotKeyboardFocus);
			this.KeyDown += new KeyEventHandler(SearchEdit_KeyDown);
			this.PreviewKeyDown += new KeyEventHandler(SearchEdit_PreviewKeyDown);

			this.HintText = engine.StringManager.GetString("IDS_SEARCH_TEXT");
		}

		#region " IDispose 멤버 "

		/// <summary>
		/// Keeps its own disposed flag. listImplRef is cleared before base.Dispose releases impl,
		/// so the key handlers and the deferred scroll return early afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
				return;

			if (disposing)
			{
				UnregisterEvent();

				this.listImplRef = null;

			}

			base.Dispose(disposing);
			this.disposed = true;
		}

		#endregion

		/// <summary>
		/// Private and separate from the base UnregisterEvent; each Dispose level calls its own.
		/// </summary>
		private void UnregisterEvent()
		{
			if (this.GetImpl() != null)
			{
				this.GetImpl().TextChanged -= new TextChangedEventHandler(SearchEdit_TextChanged);
				this.GetImpl().GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(SearchEdit_GotKeyboardFocus);
			}

			this.PreviewKeyDown -= new KeyEventHandler(SearchEdit_PreviewKeyDown);
			this.KeyDown -= new KeyEventHandler(SearchEdit_KeyDown);

		}

		/// <summary>
		/// Up moves the selection one row up only when it is above row 0 (3 becomes 2); Down adds
		/// one. Handled stops the text box from also acting on the key.
		/// </summary>
		void SearchEdit_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (this.listImplRef == null)
				return;

			if (e.Key == Key.Up && 0 < this.listImplRef.SelectedIndex)
			{
                this.listImplRef.SelectedIndex--;
				this.listImplRef.ScrollToSelectedItem();
				e.Handled = true;
			}
			else if (e.Key == Key.Down)
			{
                this.listImplRef.SelectedIndex++;
				this.listImplRef.ScrollToSelectedItem();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Tab without Shift moves focus into the list items; with Shift alone, the default tab
		/// order applies.
		/// </summary>
		void SearchEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (this.listImplRef == null)
				return;
			
			if (e.Key == Key.Tab)
			{
				if(Keyboard.Modifiers != ModifierKeys.Shift)
				{
					this.listImplRef.SetItemFocus();
					e.Handled = true;
				}
			}
		}

		void SearchEdit_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
		}

		/// <summary>
		/// Empty text returns and leaves the current selection. Otherwise rows are scanned from
		/// index 0 and the first match is selected at once. Scrolling is queued at Input priority,
		/// and the callback checks listImplRef again because Dispose may clear it in between.
		/// </summary>
		void SearchEdit_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(this.Text))
				return;

			int findIndex = -1;

			// The first row whose first column matches the typed prefix wins; that column is
			// converted to string.
			for (int i = 0; i < this.listImplRef.DataTable.Rows.Count; i++)
			{
				if (EditExt.Instance.IsTypingPrefix(Convert.ToString(this.listImplRef.DataTable.Rows[i][0]), this.Text))
				{
					findIndex = i;
					break;
				}
			}

			if (findIndex != -1 && this.listImplRef != null)
			{
                this.listImplRef.SelectedIndex = findIndex;
				Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(delegate ()
				{
                    if (this.listImplRef != null)
						this.listImplRef.ScrollToSelectedItem();
				}));
			}
		}

		/// <summary>
		/// A null element or a completed setup returns at once. A himLang of zero or less does
		/// nothing and leaves isInitIME false, so a later call tries again. The value 1024 sets the
		/// current conversion mode to Symbol and returns without setting the flag. An unknown
		/// culture returns the same way.
		/// </summary>
		public void SyncWithTalretecIME(System.Windows.DependencyObject element)
		{
			if (element == null)
				return;

			if (this.isInitIME)
				return;

			int himLang = EditExt.Instance.GetHimLang();


			if (0 < himLang)
			{
				//설정된 데이터베이스로 IME 초기화
				System.Globalization.CultureInfo culture = null;

				if (himLang == 1024)
				{
					System.Windows.Input.InputMethod.Current.ImeConversionMode = System.Windows.Input.ImeConversionModeValues.Symbol;
					return;
				}
				else
				{
					try
					{
						culture = new System.Globalization.CultureInfo(himLang);
					}
					catch(System.Globalization.CultureNotFoundException)
					{
						return;
					}
		
					// ko-KR prefers Native conversion, en-US Alphanumeric, and any other culture
					// DoNotCare. The element then gets that input language with the IME enabled
					// and on.
					if (culture.Name == "ko-KR")
					{
						System.Windows.Input.InputMethod.SetPreferredImeConversionMode(element, System.Windows.Input.ImeConversionModeValues.Native);
					}
					else if (culture.Name == "en-US")
					{
						System.Windows.Input.InputMethod.SetPreferredImeConversionMode(element, System.Windows.Input.ImeConversionModeValues.Alphanumeric);
					}
					else
					{
						System.Windows.Input.InputMethod.SetPreferredImeConversionMode(element, System.Windows.Input.ImeConversionModeValues.DoNotCare);
					}
				}

				System.Windows.Input.InputLanguageManager.SetInputLanguage(element, culture);
				System.Windows.Input.InputMethod.SetIsInputMethodEnabled(element, true);
				System.Windows.Input.InputMethod.SetPreferredImeState(element, System.Windows.Input.InputMethodState.On);

				this.isInitIME = true;
			}
		}
	}
}
