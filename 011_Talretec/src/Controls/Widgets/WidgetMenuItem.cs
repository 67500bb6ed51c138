/*
 * Wraps any widget so it can sit in a submenu: the widget's native element becomes the header of
 * the wrapper's native item, and the widget's parent becomes the wrapper. Create builds the
 * wrapper and runs Init, which copies the widget's alignment, id, guid, mnemonic and automation
 * info. Most overridden properties read from the wrapped widget and write to it, some setters also
 * updating the base. Detach hands the widget back without disposing it, while Dispose disposes it
 * along with the native item.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets {
	/// <summary>
	/// Property setters do nothing once the widget has been detached.
	/// </summary>
	public class WidgetMenuItem : MenuItemBase {
		#region Fields
		private Native.WidgetMenuItemImpl impl;
		private bool disposed;
		#endregion
		#region Constructors
		private WidgetMenuItem(Engine engine) : base(engine) {
		}
		#endregion
		#region Properties
		/// <summary>
		/// Null after Detach or Dispose.
		/// </summary>
		public Widget Widget { get; set; }
		/// <summary>
		/// Reads the widget's id while one is wrapped; setting stores the value on the base and
		/// copies it to the widget.
		/// </summary>
		public override string Id {
			get {
				return ((Widget != null) ? Widget.Id : base.Id);
			}
			set {
				base.Id = value;

				if (Widget != null) {
					Widget.Id = Id;
				}
			}
		}
		public override bool IsEnabled {
			get {
				return Widget.IsEnabled;
			}
			set {
				if (Widget != null) {
					Widget.IsEnabled = value;
				}
			}
		}
		public override AttrType.Visibility Visibility {
			get {
				return Widget.Visibility;
			}
			set {
				if (Widget != null) {
					// The base visibility is written both before and after the widget's, so the
					// wrapper ends with the given value.
					base.Visibility = value;
					Widget.Visibility = value;
					base.Visibility = value;
				}
			}
		}
		public override double Width {
			get {
				return Widget.Width;
			}
			set {
				if (Widget != null) {
					base.Width = value;
					Widget.Width = value;
				}
			}
		}
		public override double Height {
			get {
				return Widget.Height;
			}
			set {
				if (Widget != null) {
					base.Height = value;
					Widget.Height = value;
				}
			}
		}
		public override double MinWidth {
			get {
				return Widget.MinWidth;
			}
			set {
				if (Widget != null) {
					Widget.MinWidth = value;
				}
			}
		}
		public override double MinHeight {
			get {
				return Widget.MinHeight;
			}
			set {
				if (Widget != null) {
					Widget.MinHeight = value;
				}
			}
		}
		public override AttrType.VertAlign VertAlign {
			get {
				return Widget.VertAlign;
			}
			set {
				if (Widget != null) {
					base.VertAlign = value;
					Widget.VertAlign = value;
				}
			}
		}
		public override AttrType.HorizAlign HorizAlign {
			get {
				return Widget.HorizAlign;
			}
			set {
				if (Widget != null) {
					base.HorizAlign = value;
					Widget.HorizAlign = value;
				}
			}
		}
		public override Thickness Margin {
			get {
				return Widget.Margin;
			}
			set {
				if (Widget != null) {
					Widget.Margin = value;
				}
			}
		}
		public override double FontSize {
			get {
				return Widget.FontSize;
			}
			set {
				if (Widget != null) {
					Widget.FontSize = value;
				}
			}
		}
		public override int TabIndex {
			set {
				if (Widget != null) {
					Widget.TabIndex = value;
				}
			}
		}
		public ContainerType ContainerType { get; set; }
		#endregion
		#region Methods
		/// <summary>
		/// The constructor is private, so this is the way to build one; it runs Init with the
		/// widget.
		/// </summary>
		public static WidgetMenuItem Create(Engine engine, Widget widget) {
			WidgetMenuItem item = new WidgetMenuItem(engine);
			item.Init(widget);

			return item;
		}
		private void Init(Widget widget) {
			base.Init();

			Widget = widget;
			Widget.Parent = this;

			GetImpl().HorizontalAlignment = widget.GetNativeImpl().HorizontalAlignment;
			GetImpl().VerticalAlignment = widget.GetNativeImpl().VerticalAlignment;

			Id = widget.Id;
			Guid = widget.Guid;
			Mnemonic = widget.Mnemonic;

			ContainerType = ContainerType.Submenu;

			// The widget's own native element is shown as the header of the wrapper's native item.
			GetImpl().Header = widget.GetNativeImpl();

			// Separators cannot take focus; every other wrapped widget can.
			if (widget is Separator) {
				GetImpl().Focusable = false;
			} else {
				GetImpl().Focusable = true;
			}

			// A linear panel whose first child is a button has layout rounding turned off.
			Panels.Linear linear = widget as Panels.Linear;
			if ((linear != null) && (linear.Count > 0) && (linear.Children[0] is Button)) {
				linear.GetNativeImpl().UseLayoutRounding = false;
			}

			AutomationInfo = Widget.AutomationInfo;
		}
		protected override void Dispose(bool disposing) {
			if (disposed) {
				return;
			}

			if (disposing) {
				if (Widget != null) {
					Widget.Dispose();
					Widget = null;
				}
				if (impl != null) {
					impl.Dispose();
					impl = null;
				}
			}

			base.Dispose(disposing);
			disposed = true;
		}
		public override bool IsShowMnemonic {
			get {
				return ((Widget != null) && Widget.IsShowMnemonic);
			}
		}
		public override void Focus() {
			if (Widget != null) {
				Widget.Focus();
			}
		}
		public override Foundation.Interface.ITalretecView Find(string id, bool descendant) {
			// The base lookup runs first with the id argument; the wrapped
			// widget is searched only when that lookup finds nothing.
			Foundation.Interface.ITalretecView view = base.Find(id, descendant);
			if (view != null) {
				return view;
			}

			if (Widget != null) {
				return Widget.Find(id, descendant);
			}

			return null;
		}
		/// <summary>
		/// Mnemonic activation goes to the wrapped widget; the base behavior runs only after
		/// detach.
		/// </summary>
		public override Manager.IMnemonicContainer DoMnemonic() {
			if (Widget != null) {
				return Widget.DoMnemonic();
			}

			return base.DoMnemonic();
		}
		/// <summary>
		/// Replaces the base update entirely: only the widget is updated.
		/// </summary>
		protected override void OnUpdate(int flag) {
			if (Widget != null) {
				Widget.Update(flag);
			}
		}
		protected override bool OnIsCommandEnabled() {
			return (((Widget != null) && Widget.IsCommandEnabled));
		}
		/// <summary>
		/// Clears bindings on the native item and unhooks the header so the widget can be placed
		/// elsewhere; the widget is not disposed.
		/// </summary>
		public Widget Detach() {
			Widget widget = Widget;

			BindingOperations.ClearAllBindings(GetNativeImpl());
			GetImpl().Header = null;
			ContainerType = ContainerType.None;

			Widget = null;

			return widget;
		}
		/// <summary>
		/// Gives the base the WidgetMenuItemImpl cached in this class's impl field.
		/// </summary>
		protected override Native.MenuItemBaseImpl GetMenuItemBaseImpl() {
			return GetImpl();
		}
		private Native.MenuItemBaseImpl GetImpl() {
			if (impl == null) {
				impl = new Native.WidgetMenuItemImpl();
			}
			return impl;
		}
		/// <summary>
		/// Sets only the wrapper's own visibility, leaving the wrapped widget as it is.
		/// </summary>
		public void SetVisibility(AttrType.Visibility visibility) {
			base.Visibility = visibility;
		}
		#endregion
	}
}
