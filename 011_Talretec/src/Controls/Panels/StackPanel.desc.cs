/*
 * Defines the abstract base for container widgets: subclasses supply indexed access, Add, Count
 * and the child list. On that list the base builds focus, hit testing, the command-enabled check,
 * mnemonic lookup and item margins. Mnemonic items live in one lazily created collection, which is
 * rebuilt from Children on request and disposed with the panel. An item margin is pushed into
 * every current child, and into nested panels as their own item margin so it cascades further
 * down.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

using View = Talretec.Controls.Views.View;


namespace Talretec.Controls.Panels
{
	public abstract class Panel : Widgets.Widget, Foundation.Interface.ITalretecPanel, IMnemonicContainer
	{
		public abstract ITalretecWidget GetAt(int index);
		public abstract void Add(ITalretecWidget widget);
		public abstract int Count { get; }
		public abstract List<Widgets.Widget> Children { get; }

		private Thickness? itemMargin;
		public Thickness? ItemMargin
		{
			get
			{
				return this.itemMargin;
			}
			// Setting null stores null but leaves existing child margins as they are. A value is
			// applied to current children at once; subclasses apply it to later children through
			// ApplyItemMargin.
			set
			{
				this.itemMargin = value;
				if (this.Children != null && value.HasValue)
				{
					foreach (Widgets.Widget widget in this.Children)
					{
						ApplyItemMargin(widget);
					}
				}
			}
		}

		protected Panel(Engine engine)
			: base(engine)
		{
		}

		bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (this.disposed) return;

			if (disposing)
			{
				if (null != this.mnemonicItems)
				{
					this.mnemonicItems.Dispose();
					this.mnemonicItems = null;
				}
			}

			base.Dispose(disposing);
			this.disposed = true;
		}

		public override IMnemonicContainer DoMnemonic()
		{
			return this;
		}

		/// <summary>
		/// Focus goes to the first child that is not a separator. If every child is a separator,
		/// nothing receives focus.
		/// </summary>
		public override void Focus()
		{
			if (null == this.Children || this.Children.Count == 0)
				return;
			foreach (var widget in this.Children)
			{
				if (widget is Widgets.Separator)
					continue;
				widget.Focus();
				break;
			}
		}

		public override ITalretecWidget HitTest(Point screen)
		{
			if (null == this.Children)
			{
				return null;
			}
			if (Visibility != AttrType.Visibility.Visible)
				return null;
			// Children are tested in list order and the first non-null hit wins, so an earlier
			// child takes precedence where children overlap.
			foreach (var widget in this.Children)
			{
				ITalretecWidget result = widget.HitTest(screen);
				if (null != result)
					return result;
			}
			return null;
		}

		/// <summary>
		/// True as soon as any child reports enabled; an empty child list gives false.
		/// </summary>
		public override bool IsCommandEnabled
		{
			get
			{
				foreach (var widget in this.Children)
				{
					if (widget.IsCommandEnabled)
						return true;
				}
				return false;
			}
		}

		public MnemonicItems GetMnemonicItems()
		{
			return GetMnemonicItems(true);
		}

		MnemonicItems mnemonicItems;
		/// <summary>
		/// With reset false the cached collection comes back unchanged, possibly empty if it was
		/// never filled. With reset true it is cleared, refilled from Children and its mnemonics
		/// recomputed.
		/// </summary>
		public MnemonicItems GetMnemonicItems(bool reset)
		{
			if (null == this.mnemonicItems)
			{
				this.mnemonicItems = new MnemonicItems(false);
			}

			if (reset)
			{
				this.mnemonicItems.Clear();
				this.mnemonicItems.AddRange(this.Children);
				this.mnemonicItems.UpdateMnemonics(false);
			}
			return this.mnemonicItems;
		}

		protected void ApplyItemMargin(Widgets.Widget widget)
		{
			if (this.ItemMargin.HasValue)
			{
				// A nested panel receives the margin as its ItemMargin, not as its own Margin, and
				// its setter passes it on to its children.
				if (widget is Panel)
				{
					(widget as Panel).ItemMargin = this.ItemMargin.Value;
				}
				else
					widget.Margin = this.ItemMargin.Value;
			}
		}
	}
}
