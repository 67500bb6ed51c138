/*
 * Presents a lazily created RichEditImpl as a rich-text widget that document code and editing
 * extensions drive through several interfaces. Nearly every member forwards to GetImpl. Its first
 * call creates the impl, builds a context menu and attaches eight impl event handlers. Those
 * handlers re-raise impl events as this widget's own events, with the widget as sender, unless
 * IsEventLock is set. Setting Text or the IDocumentable Document holds that lock, so the impl
 * events those assignments cause are not re-raised. Context menus and hot keys are routed to
 * EditExt.Instance, and Dispose detaches the handlers and releases the menu and the impl.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;  
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Widgets
{
	/// <summary>
	/// 리치 텍스트 위젯
	/// </summary>
	public sealed class RichEdit : 
        Widget, 
        IDocumentEditable, 
        IDocumentable,
        IContextMenuable,
        ITalretecTextEditable,
		ITalretecTextable,
        ITalretecCommanding
	{
		#region Properties
		public string Caption
		{
			get { return GetImpl().Caption; }
			set { GetImpl().Caption = value; }
		}
		public System.Windows.Documents.FlowDocument Document
		{
			get
			{
				return GetImpl().Document;
			}
			set 
			{
				// The same document is stored as both the current document and the origin document
				// in the impl.
				GetImpl().Document = value;
                GetImpl().OriginDocument = value;
			}
		}

		public bool IsFocused
		{
			get { return GetImpl().IsFocused; }
		}
		public string Text
		{
			get
			{
				return GetImpl().Text;
			}
			set
			{
				// The lock keeps impl_TextChanged and the other handlers from re-raising events
				// caused by this assignment.
				IsEventLock = true;

				// In single-line mode, the CRLF pairs of Environment.NewLine are replaced first
				// and then lone LFs, so "a\r\nb" becomes "a b" rather than "a  b".
				if (IsAcceptsReturn == false)
				{//멀티라인이 아니면 개행문자를 제거하여 줌
					string newValue = value.Replace(Environment.NewLine, " ");
					newValue = newValue.Replace("\n", " ");
					GetImpl().Text = newValue;
				}
				else
				{
					GetImpl().Text = value;
				}
					

				IsEventLock = false;
			}
		}	
		public string Selection
		{
			get
			{
				return GetImpl().Selection.Text;
			}
			set
			{
				
			
				// Newlines are flattened exactly as in the Text setter, but no event lock is
				// taken, so TextChanged can reach subscribers.
				if (IsAcceptsReturn == false) //멀티라인이 아니면 개행문자를 제거하여 줌
				{
					string newValue = value.Replace(Environment.NewLine, " ");
					newValue = newValue.Replace("\n", " ");
					GetImpl().Selection.Text = newValue;
				}
				else
				{
					GetImpl().Selection.Text = value;
				}
		
			}
		}

		public bool SelectionBold
		{
			set
			{
				// An empty selection leaves formatting unchanged. The same rule applies to the
				// italic, underline and colour setters below.
				if (GetImpl().Selection.Text == "")
					return;

				if(value == true)
					GetImpl().Selection.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Bold);
				else
					GetImpl().Selection.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Normal);
			}
		}

		public bool SelectionItalic
		{
			set
			{
				if (GetImpl().Selection.Text == "")
					return;
				
				if (value == true)
					GetImpl().Selection.ApplyPropertyValue(TextElement.FontStyleProperty, FontStyles.Italic);
				else
					GetImpl().Selection.ApplyPropertyValue(TextElement.FontStyleProperty, FontStyles.Normal);
			}
		}

		public bool SelectionUnderline
		{
			set
			{
				if (GetImpl().Selection.Text == "") 
					return;

				// Setting false writes null to TextDecorations, which removes every decoration on
				// the selection, not only underline.
				if (value == true)
					GetImpl().Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, TextDecorations.Underline);
				else
					GetImpl().Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, null);
			}
		}

		public SolidColorBrush SelectionColor
		{
			set
			{
				if (GetImpl().Selection.Text == "")
					return;
				
				GetImpl().Selection.ApplyPropertyValue(TextElement.ForegroundProperty, value);
			}
		}


		/// <summary>
		/// The getter returns true only for Visible. Disabled and any other value, such as Auto or
		/// Hidden, give false. The setter writes only Visible or Disabled.
		/// </summary>
		public bool HorizontalScrollBarVisibility
		{
			get
			{
				if (GetImpl().HorizontalScrollBarVisibility == ScrollBarVisibility.Visible)
				{
					return true;
				}
				else if (GetImpl().HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled)
				{
					return false;
				}
				else
				{
					return false;
				}
			}
			set
			{
				if (value == true)
				{
					GetImpl().HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
				}
				else if (value == false)
				{
					GetImpl().HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
				}
			}
		}

		/// <summary>
		/// Uses the same mapping as the horizontal property: only Visible reads as true.
		/// </summary>
		public bool VerticalScrollBarVisibility
		{
			get
			{
				if (GetImpl().VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
				{
					return true;
				}
				else if (GetImpl().VerticalScrollBarVisibility == ScrollBarVisibility.Disabled)
				{
					return false;
				}
				else
				{
					return false;
				}
			}
			set
			{
				if (value == true)
				{
					GetImpl().VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
				}
				else if (value == false)
				{
					GetImpl().VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
				}
			}
		}
		public bool IsAcceptsReturn
		{
			get
			{
				return GetImpl().IsAcceptsReturn;
			}
			set
			{
				GetImpl().IsAcceptsReturn = value;
			}
		}



		public double ? DefaultWidth
		{
			set
			{
				GetImpl().DefaultWidth = value;
			}
		}

		public double ? DefaultHeight
		{
			set
			{
				GetImpl().DefaultHeight = value;
			}
		}

		public FontFamily FontFamily
		{
			get { return GetImpl().FontFamily; }
			set { GetImpl().FontFamily = value; }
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
            }
        }

		public System.Windows.Media.Color Background
		{
            get
            {
                // The cast assumes the impl's Background is a SolidColorBrush, which is what the
                // setter stores.
                return ((System.Windows.Media.SolidColorBrush)GetImpl().Background).Color;
            }
			set
			{
				GetImpl().Background = new System.Windows.Media.SolidColorBrush(value);
			}
		}

        /// <summary>
        /// 컨트롤러의 border를 가져오거나 설정합니다. null이 0이면, border를 없앱니다.
        /// </summary>
        public bool? BorderVisibility
        {
            get
            {
                return GetImpl().BorderVisibility;
            }
            set
            {
                GetImpl().BorderVisibility = value;
            }
        }

        #region 문서 위젯 제어용
        /// <summary>
        /// 문서 위젯에서 호출하는 프로퍼티로 사용안함.
        /// false시 context 메뉴 및 hot key를 block합니다.
        /// 문서에 이런 속성이 있는 RichEdit가 들어가면, 문서 위젯에서 해당 RichEdit의이 프로퍼티를 제어합니다.
        /// 문서위젯 이하 richedit는 모두 새로운 이벤트 탬플릿을 가진 richedit을 사용해야 합니다.
        /// </summary>
        public bool IsDocumentEnabled
        {
            get
            {
                return this.GetImpl().IsDocumentEnabled;
            }
            set
            {
                this.GetImpl().IsDocumentEnabled = value;
            }
        }
        #endregion

        /// <summary>
        /// 상용 한글의 기호문자 richedit임을 마크합니다.
        /// </summary>
        public bool IsSymbolRichEdit
        {
            get { return this.GetImpl().IsSymbolRichEdit; }
            set { this.GetImpl().IsSymbolRichEdit = value; }
        }
		#endregion
		
		#region Members
		private RichEditImpl impl;
		#endregion
		
		#region Events

		/// <summary>
		/// Commanding is suppressed while IsEventLock is set. BindCommanding is raised regardless
		/// of the lock (see OnCommanding).
		/// </summary>
		public event EventHandler Commanding;
		public event EventHandler BindCommanding;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the RichEdit class
		/// </summary>
		private RichEdit(Engine engine)
			: base(engine)
		{
		}


		/// <summary>
		/// 인스턴스 생성.
		/// </summary>
		/// <returns>인스턴스</returns>
		public static RichEdit Create(Engine engine)
		{
			RichEdit widget = new RichEdit(engine);
			widget.Init();
			return widget;
		}

		/// <summary>
		/// Initializes the current instance
		/// </summary>
		protected override void Init()
		{
			base.Init();
  
			// This goes through GetImpl, so the impl and its context menu are created during Init.
			IsEditable = true;
			// The skin dictionary must contain Control.MinWidth and Control.MinHeight as boxed
			// doubles, or these casts throw.
			MinWidth = (double)Engine.SkinManager.Dic["Control.MinWidth"];
			Width = (double)Engine.SkinManager.Dic["Control.MinWidth"];
			MinHeight = (double)Engine.SkinManager.Dic["Control.MinHeight"];
		}

		#endregion

		#region Dispose pattern
		bool disposed = false;

		/// <summary>
		/// Only one call to base.Dispose(bool) at the end of each overiding.
		/// It means that you don't write like this: {{ base.Dispose(disposing); return;}}
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposed) return;

			if (disposing)
			{
				// Runs before impl is cleared, because it reads impl to detach the handlers.
				UnregisterEvent();

                ((IDocumentEditable)this).BindTag = null;                
                if (menu != null)
                {
                    // This menu was created by InitContextMenu, either directly or through
                    // EditExt.
                    menu.Dispose();
                    menu = null;
                }

                ((IDocumentEditable)this).BindTag = null;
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
				impl.ContextMenuOpening -= impl_ContextMenuOpening;
				impl.HotKeyRun -= impl_HotKeyRun;
				impl.Commanding -= impl_Commanding;
				impl.TextChanged -= impl_TextChanged;
				impl.GotFocus -= impl_GotFocus;
				impl.LostFocus -= impl_LostFocus;
				impl.PreviewKeyDown -= impl_PreviewKeyDown;
				impl.PreviewKeyUp -= impl_PreviewKeyUp;
			}

			this.Commanding.Dispose();
			this.BindCommanding.Dispose();
			this.TextChanged.Dispose();
			this.GotFocus.Dispose();
			this.LostFocus.Dispose();
			this.PreviewKeyUped.Dispose();
			this.PreviewKeyDowned.Dispose();
		}
		#endregion

		#region Public Implement - ITalretecView
		public override ITalretecView  Find(string id, bool descendant)
		{
			return null;
		}

		#endregion




		#region Main impl
		/// <summary>
		/// 실제 System.Window.xxx 위젯 얻기
		/// </summary>
		/// <returns></returns>
        public override System.Windows.FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}		

		/// <summary>
		/// 단축키
		/// </summary>
		/// <returns></returns>
		public override IMnemonicContainer DoMnemonic() 
		{
			// The text is focused and fully selected before the base class returns the mnemonic
			// container.
			GetImpl().Focus();
			GetImpl().SelectAll();
		
			return base.DoMnemonic(); // MnemonicContainer 반환
		}
		#endregion

		#region Public Implement - IDocumentEditable
		/// <summary>
		/// Document Model
		/// </summary>
		System.Windows.Documents.FlowDocument IDocumentable.Document
		{
			get	{ return Document;	}
			set
			{
				// Document assignments made through the interface are locked, so events they cause
				// in the impl are not re-raised.
				IsEventLock = true;

				Document = value;

				IsEventLock = false;
			}
		}

		/// <summary>
		/// An explicit auto-property with its own backing field, separate from the
		/// ITalretecCommanding.BindTag value.
		/// </summary>
		object IDocumentEditable.BindTag
		{
			set;get;
		}


        public string SelectedText
		{
			get
			{
				return GetImpl().Selection.Text;
			}
			set 
			{
				GetImpl().Selection.Text = value;
			}
		}

        public int SelectionStart
        {
            get
            {
                return GetImpl().SelectionStart;
            }
        }

        public int SelectionLength
        {
            get
            {                
                // Computed as end minus start, so a plain caret gives 0.
                return GetImpl().SelectionEnd - GetImpl().SelectionStart;
            }
        }

        public int MaxLength
        {
            get
            {
                // Always 0. No length limit is reported.
                return 0;
            }
        }

        public bool IsEditable
        {
            get
            {
                return !(GetImpl().IsReadOnly);
            }
            set
            {
                GetImpl().IsReadOnly = !value;
            }
		}

        /// <summary>
        /// Always false, and assignments are ignored. impl_HotKeyRun still checks it alongside
        /// IsEditable.
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        object ITalretecCommanding.BindTag
        {
            get;
            set;
		}

        public System.Windows.FrameworkElement GetNativeCommandTarget()
        {
            return GetImpl();
        }


        public event System.Windows.Controls.TextChangedEventHandler TextChanged;
        public event System.Windows.RoutedEventHandler GotFocus;
        public event System.Windows.RoutedEventHandler LostFocus;
        public event System.Windows.Input.KeyEventHandler PreviewKeyUped;
        public event System.Windows.Input.KeyEventHandler PreviewKeyDowned;


        /// <summary>
        /// Writes the selection directly, with no newline flattening and no event lock, like the
        /// SelectedText setter.
        /// </summary>
        public void SetSelectedText(string text)
        {
            this.GetImpl().Selection.Text = text;
        }
			#endregion 
			
		#region Implement
			/// <summary>
			/// Order: the actor runs when unlocked and CommandRef is set. Then BindCommanding fires
			/// even while locked. Finally Commanding fires only when unlocked.
			/// </summary>
			private void OnCommanding(EventArgs e)
			{
                if (!IsEventLock && CommandRef != null)
                {
					Engine.ActorManager.Run(this, null);
				}
				if (BindCommanding != null)
				{
					BindCommanding(this, e);
				}
                if (!IsEventLock && Commanding != null)
                {
					Commanding(this, e);
				}
			}

			void impl_Commanding(object sender, EventArgs e)
			{
				OnCommanding(e);
			}

			void impl_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
			{
                if (!IsEventLock && TextChanged != null)
                {
					TextChanged(this, e);
				}
			}
			void impl_GotFocus(object sender, RoutedEventArgs e)
			{
                if (!IsEventLock && GotFocus != null)
                {
					GotFocus(this, e);
				}
			}
			void impl_LostFocus(object sender, RoutedEventArgs e)
			{
                if (!IsEventLock && LostFocus != null)
                {
					LostFocus(this, e);
				}
			}
			void impl_PreviewKeyUp(object sender, KeyEventArgs e)
			{
                if (!IsEventLock && PreviewKeyUped != null)
                {
					PreviewKeyUped(this, e);
				}
			}

			void impl_PreviewKeyDown(object sender, KeyEventArgs e)
			{				
                if (!IsEventLock && PreviewKeyDowned != null)
				{
					PreviewKeyDowned(this, e);
				}
			}


			/// <summary>
			/// Lets EditExt build its menu on the first opening, then switches the menu to the
			/// symbol or general style according to IsSymbolRichEdit. The field is passed by ref,
			/// so the call can replace the menu.
			/// </summary>
			void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
			{
				InitContextMenu(true);
             
				EditExt.Instance.ChangeMenuMode(this,ref menu, IsSymbolRichEdit ? ContextMenuStyle.Symbol : ContextMenuStyle.General);
			}

			/// <summary>
			/// HotKey, ContextMenu 떄문에 Editext와 연계 필요.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			void impl_HotKeyRun(object sender, EditExtEventArgs e)
			{
				// Hot keys are ignored on a read-only edit. Event types other than the four
				// dialogs below are ignored as well.
				if (IsEditable == false || IsNumeric == true)
					return;

				switch (e.EventType)
				{
					case EditExtEventType.SymbolDlg:
						EditExt.Instance.DoSymbolDlg(this);
						break;
					case EditExtEventType.HanjaDlg:
						EditExt.Instance.DoHanjaDlg(this, false);
						break;
					case EditExtEventType.HanjaBusuDlg:
						EditExt.Instance.DoHanjaBusuDlg(this);
						break;
					case EditExtEventType.HanjaMeanDlg:
						EditExt.Instance.DoHanjaMeanDlg(this);
						break;
				}
			}

			private RichEditImpl GetImpl()
			{
				if (impl == null)
				{
					impl = new RichEditImpl();
					// Engine is assigned and impl is stored before InitContextMenu, because that
					// method writes impl.ContextMenu.
					impl.Engine = Engine;
                    InitContextMenu();
                    impl.ContextMenuOpening += new ContextMenuEventHandler(impl_ContextMenuOpening);
					impl.HotKeyRun += new EventHandler<EditExtEventArgs>(impl_HotKeyRun);
					impl.Commanding += new EventHandler(impl_Commanding);
					impl.TextChanged += new TextChangedEventHandler(impl_TextChanged);
					impl.GotFocus += new RoutedEventHandler(impl_GotFocus);
					impl.LostFocus += new RoutedEventHandler(impl_LostFocus);
					impl.PreviewKeyDown += new KeyEventHandler(impl_PreviewKeyDown);
					impl.PreviewKeyUp += new KeyEventHandler(impl_PreviewKeyUp);
				}

				return impl;
			}

			public void SelectAll()
			{
				// Focus is given first, so the selection is made in the focused control.
				GetImpl().Focus();
				GetImpl().SelectAll();
			}

            public void ScrollToHome()
            {
                GetImpl().ScrollToHome();
            }

            public void ScrollToEnd()
            {
                GetImpl().ScrollToEnd();
            }

            public void Select(int start, int length)
            {
                this.GetImpl().Select(start, length);
            }
            /// <summary>
            /// Called with false from GetImpl: if Engine is set, it creates a Views.ContextMenu and
            /// installs its native menu on the impl. Called with true when a menu opens: until one
            /// call succeeds, it asks a started EditExt to create the menu from the current one and
            /// points that menu's CommandTarget at this widget. If EditExt is not started, menu
            /// becomes null and isInitMenu stays false, so the next opening tries again.
            /// </summary>
            private void InitContextMenu(bool isOpen = false)
            {
                if (isOpen)
                {
                    if (isInitMenu == false)
                    {
                        menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(menu) : null;
                        if (menu != null)
                        {
                            menu.CommandTarget = this;
                            isInitMenu = true;
                        }
                    }
                }
                else
                {
                    if (this.Engine != null)
                    {
                        menu = new Views.ContextMenu(Engine);
                        impl.ContextMenu = menu.GetImpl();
                    }
                }
            }
        private Views.ContextMenu menu;
        /// <summary>
        /// Becomes true once EditExt has supplied a menu. After that, later openings reuse it.
        /// </summary>
        private bool isInitMenu;
        #endregion

        /// <summary>
        /// 글자 목록을 지정해서 넣어줍니다.(list)
        /// </summary>
        /// <param name="fontFamily"></param>
        /// <param name="text"></param>        
        public void Add(FontFamily fontFamily, string text)
        {
            // Forwards the font family and text to the impl's Add.
            this.GetImpl().Add(fontFamily, text);
        }
    }
}
