/*
 * Wraps a WPF PasswordBox as a widget that takes part in the engine's commanding and context menu
 * system. The box is created lazily, and its PasswordChanged event is routed through OnCommanding.
 * OnCommanding runs the bound actor and the Commanding event only while no event lock is held, but
 * raises BindCommanding every time. The text editing interface is met with fixed selection values
 * and setters that do nothing. Only SelectAll and DoMnemonic reach the real PasswordBox selection.
 * Instances come from Create, which runs Init right after construction.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
	///////////////////////////////////////////////////////////////////////////
	/// <summary>암호 입력용 텍스트 박스</summary>
	public sealed class Password : Widget, ITalretecTextEditable, ITalretecCommanding, IContextMenuable
	{
		// Query
		private PasswordBox impl = null;
		private bool disposed = false;

		//---------------------------------------------------------------------
		public string Text
		{
			get { return GetImpl().Password; }
			set
			{
				// The lock covers any PasswordChanged raised during the assignment, so a
				// programmatic set skips the actor run and Commanding but still raises
				// BindCommanding.
				IsEventLock = true;
				GetImpl().Password = value;
				IsEventLock = false;
			}
		}

		//---------------------------------------------------------------------
		public bool Editable
		{
			// Maps to IsEnabled, so setting this to false disables the whole box, including focus
			// and input, not just typing.
			get { return GetImpl().IsEnabled; }
			set
			{
				GetImpl().IsEnabled = value;
			}
		}

		//---------------------------------------------------------------------
		public int MaxLength
		{
			get { return GetImpl().MaxLength; }
			set { GetImpl().MaxLength = value; }
		}

		//---------------------------------------------------------------------
		public Thickness Padding
		{
			get { return GetImpl().Padding; }
			set { GetImpl().Padding = value; }
		}

		//---------
		// Events
		//---------
		public event EventHandler Commanding;
		public event EventHandler BindCommanding;

		//---------
		// Command
		//---------
		object ITalretecCommanding.BindTag { get; set; }

		//---------------------------------------------------------------------
		public string SelectedText { get { return ""; } set { } }
		/// <summary>
		/// Selection positions and lengths report -1. SelectedText, IsEditable and IsNumeric ignore
		/// assignments, and Select and SetSelectedText do nothing.
		/// </summary>
		public int SelectionStart { get { return -1; } }
		public int SelectionLength { get { return -1; } }
		public bool IsEditable { get { return true; } set { } }
		public bool IsNumeric { get { return false; } set { } }
		public void Select(int start, int length) { }

		//---------------------------------------------------------------------
		public FrameworkElement GetNativeCommandTarget() { return GetImpl(); }

		//---------------------------------------------------------------------
		public void SetSelectedText(string text) { }

		//---------------------------------------------------------------------
		private void impl_PasswordChanged(object sender, RoutedEventArgs e)
		{
			OnCommanding(e);
		}

		//---------------------------------------------------------------------
		private void OnCommanding(RoutedEventArgs e)
		{
			// The actor runs only when a command reference is set and the change did not come from
			// the Text setter.
			if (!IsEventLock && CommandRef != null)
				Engine.ActorManager.Run(this, null);

			//---------------------------------
			if (BindCommanding != null)
				BindCommanding(this, e);

			//---------------------------------
			if (!IsEventLock)
			{
				if (Commanding != null)
					Commanding(this, e);
			}
		}

		//---------------------------------------------------------------------
		private Views.ContextMenu menu = null;

		//---------------------------------------------------------------------
		private void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			// The menu is fetched or built only when the menu is first opened, then switched to
			// the password style. Because menu is passed by ref, ChangeMenuMode may replace it.
			InitContextMenu(true);

			EditExt.Instance.ChangeMenuMode(this, ref menu, ContextMenuStyle.Password);
		}

		//---------------------------------------------------------------------
		private bool isInitMenu = false;

		//---------------------------------------------------------------------
		private PasswordBox GetImpl()
		{
			// Later calls return the cached box. Handlers are attached only on the call that
			// creates it.
			if (!Equals(null, impl))
				return impl;

			impl = new PasswordBox();

			// Context menu wiring happens only if menu is already non-null when the box is
			// created. Otherwise ContextMenuOpening is not subscribed.
			if (!Equals(null, menu))
			{
				menu.CommandTarget					= this;
				
				InitContextMenu(false);
				impl.ContextMenuOpening				+= impl_ContextMenuOpening;
			}

			impl.PasswordChanged += impl_PasswordChanged;
			impl.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(impl_GotKeyboardFocus);

			return impl;
		}

		void impl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Selects all text when focus arrives while Tab is held, with or without Shift, so
			// tabbing into the field highlights it; a mouse click does not.
			if (Keyboard.IsKeyDown(Key.Tab) || (Keyboard.IsKeyDown(Key.Tab) && Keyboard.Modifiers == ModifierKeys.Shift))
				(sender as PasswordBox).SelectAll();
		}

		//---------------------------------------------------------------------
		public void SelectAll()
		{
			GetImpl().Focus();
			GetImpl().SelectAll();
		}

		//---------------------------------------------------------------------
		private Password(Engine engine) : base(engine) { }

		//---------------------------------------------------------------------
		public static Password Create(Engine engine)
		{
			// The constructor is private, so this is the only way to get an instance, and Init
			// always runs before the caller sees it.
			Password widget = new Password(engine);
			widget.Init();

			return widget;
		}

		//---------------------------------------------------------------------
		protected override void Init()
		{
			base.Init();

			// impl is used directly here, so it must already exist by the time base.Init returns.
			// The style key is looked up exactly as written, and a missing key leaves Style null.
			ResourceDictionary rd = new ResourceDictionary();
			rd.Source = new Uri("/Talretec.Foundation.UI;component/Themes/Edit.xaml", UriKind.RelativeOrAbsolute);
			impl.Style = rd["PaswordBoxStyle"] as Style;

			if (Engine.FrameSite.CurrentFontFamily != null)
				impl.FontFamily = Engine.FrameSite.CurrentFontFamily;

			Editable	= true;
			// These casts throw if the skin dictionary lacks either key. Width starts equal to
			// MinWidth.
			MinWidth	= (double)Engine.SkinManager.Dic["Control.MinWidth"];
			Width		= (double)Engine.SkinManager.Dic["Control.MinWidth"];
			MinHeight	= (double)Engine.SkinManager.Dic["Control.MinHeight"];
		}

		//---------------------------------------------------------------------
		private void InitContextMenu(bool isOpen = false)
		{
			// When opening, the menu is built at most once and only if EditExt is started. If
			// EditExt is not started, menu becomes null and isInitMenu stays false, so the next
			// opening tries again.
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
			else if (Engine != null)
			{
				// The non-opening path always builds a fresh engine ContextMenu and assigns its
				// native menu to the box, replacing any earlier one.
				menu = new Talretec.Controls.Views.ContextMenu(Engine);
				impl.ContextMenu = (System.Windows.Controls.ContextMenu)menu.GetImpl();
			}
		}

		//---------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// Handlers are detached before impl is nulled, since UnregisterEvent only detaches
				// them while impl is still set.
				UnregisterEvent();

				if (this.menu != null)
				{
					this.menu.Dispose();
					this.menu = null;
				}

				((ITalretecCommanding)this).BindTag = null;
				this.SelectedText = null;

				if (this.impl != null)
				{
					// The native menu is detached from the box before the reference is dropped;
					// the box itself is not disposed here.
					this.impl.ContextMenu = null;
					this.impl = null;
				}
			}

			base.Dispose(disposing);
			disposed = true;
		}

		//---------------------------------------------------------------------
		private void UnregisterEvent()
		{
			if (this.impl != null)
			{
				impl.ContextMenuOpening				-= impl_ContextMenuOpening;
				impl.PasswordChanged				-= impl_PasswordChanged;
				impl.GotKeyboardFocus				-= impl_GotKeyboardFocus;
			}

			Commanding.Dispose();
			BindCommanding.Dispose();
		}

		//---------------------------------------------------------------------
		public override ITalretecView Find(string id, bool descendant) { return null; }	// 자식이 없음

		//---------------------------------------------------------------------
		/// <summary>Password 입력란에 포커스를 주고 내부 값을 모두 선택합니다.</summary>
		public override IMnemonicContainer DoMnemonic()
		{
			GetImpl().Focus();
			GetImpl().SelectAll();
			return base.DoMnemonic();
		}

		//---------------------------------------------------------------------
		public override FrameworkElement GetNativeImpl() { return GetImpl(); }
	}
}
