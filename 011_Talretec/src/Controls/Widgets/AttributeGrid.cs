/*
 * Wraps a lazily created AttributeGridImpl as a Widget. Every property and list operation goes to
 * the impl that GetImpl returns, and on first use GetImpl builds it and subscribes to its four
 * events. Those events are relayed to this widget's own events. A selection change also launches a
 * Done_Click command through the engine's ActorManager when a command is bound. Calls that change
 * selection or items set IsEventLock around the forwarded call, so changes made from code stay
 * silent. Dispose unsubscribes and disposes the impl.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
	public sealed class AttributeGrid : Widget
	{
		public string Caption
		{
			get { return GetImpl().Caption; }
			set { GetImpl().Caption = value; }
		}

		public bool IsGroup
		{
			get { return GetImpl().IsGroup; }
			set { GetImpl().IsGroup = value; }
		}

		public bool Sort
		{
			get { return GetImpl().Sort; }
			set { GetImpl().Sort = value; }
		}

		public int SelectedIndex
		{
			get { return GetImpl().SelectedIndex; }
			set
			{
				// The lock keeps this selection change from reaching Commanding, PropertyChanged
				// or the ActorManager. It is cleared right after, so only this call is muted.
				IsEventLock = true;
				GetImpl().SelectedIndex = value;
				IsEventLock = false;
			}
		}
		public AttrItem SelectedItem
		{
			get { return (AttrItem)GetImpl().SelectedItem; }
			set
			{
				IsEventLock = true;
				GetImpl().SelectedItem = value;
				IsEventLock = false;
			}
		}

		public ContainerType ContainerType
		{
			get { return GetImpl().ContainerType; }
			set { GetImpl().ContainerType = value; }
		}

		/// <summary>
		/// Write-only; the value goes straight to the impl, null included.
		/// </summary>
		public double? DefaultWidth
		{
			set { GetImpl().DefaultWidth = value; }
		}
		public double? DefaultHeight
		{
			set { GetImpl().DefaultHeight = value; }
		}

		public event EventHandler Commanding;
		public event PropertyChangedEventHandler PropertyChanged;
		public event RoutedEventHandler DlgRunnerClicked;
		public event KeyEventHandler KeyDown;

		private AttributeGrid(Engine engine) : base(engine) { }

		public static AttributeGrid Create(Engine engine)
		{
			AttributeGrid widget = new AttributeGrid(engine);
			widget.Init();
			return widget;
		}

		private AttributeGridImpl impl;
		private bool disposed;
		/// <summary>
		/// Runs once, since disposed makes later calls return at once. Events are unhooked before
		/// the impl is disposed and the field cleared, because UnregisterEvent only detaches from a
		/// non-null impl.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// 컨트롤 종속적인 Release
				this.UnregisterEvent();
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

		private void UnregisterEvent()
		{
			if(impl != null)
			{
				impl.PropertyChanged -= impl_PropertyChanged;
				impl.Commanding -= impl_Commanding;
				impl.DlgRunnerClicked -= impl_DlgRunnerClicked;
				impl.ItemKeyDown -= impl_ItemKeyDown;
			}
			KeyDown.Dispose();
			Commanding.Dispose();
			PropertyChanged.Dispose();
			DlgRunnerClicked.Dispose();
		}

		/// <summary>
		/// Matches only this widget's own Id; descendant is not consulted, and null is returned
		/// when the Id differs.
		/// </summary>
		public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
		{
			if (this.Id == id)
				return this;

			return null;
		}

		public override FrameworkElement GetNativeImpl()
		{
			return this.GetImpl();
		}

		/// <summary>
		/// Creates the impl on the first call and wires its events exactly once. Any property above
		/// can be that first caller, so the impl exists as soon as any member is touched.
		/// </summary>
		public AttributeGridImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new AttributeGridImpl(this.Engine, this);
				impl.PropertyChanged += impl_PropertyChanged;
				impl.Commanding += impl_Commanding;
				impl.DlgRunnerClicked += impl_DlgRunnerClicked;
				impl.ItemKeyDown += impl_ItemKeyDown;
			}

			return impl;
		}

		/// <summary>
		/// This relay runs even while IsEventLock is set, unlike the other three relays.
		/// </summary>
		private void impl_ItemKeyDown(object sender, KeyEventArgs e)
		{
			if (KeyDown != null)
				KeyDown(sender, e);
		}

		private void impl_DlgRunnerClicked(object sender, RoutedEventArgs e)
		{
			if (!IsEventLock && DlgRunnerClicked != null)
				DlgRunnerClicked(sender, e);
		}

		private void impl_Commanding(object sender, SelectedCellsChangedEventArgs e)
		{
			if (!IsEventLock)
			{
				if (this.CommandRef != null)
				{
					RunEventArgs args = new RunEventArgs(this.Engine, this, CommandType.Done_Click, null);
					// AddedCells holds the newly selected cells, and each one is boxed into
					// AddedDatas so the command receives them. With no added cells the command
					// still runs, just without added data.
					if(e.AddedCells != null && e.AddedCells.Count > 0)
					{
						args.CommandType = CommandType.Done_Click;
						foreach(DataGridCellInfo item in e.AddedCells)
						{
							Object cell = item;
							args.AddedDatas.Add(cell);
						}
					}
					this.Engine.ActorManager.Run(args);
				}
				EventHandler handler = Commanding;
				if (handler != null)
					handler(this, e);
			}
		}

		private void impl_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!IsEventLock && this.PropertyChanged != null)
				this.PropertyChanged(sender, e);
		}

		/// <summary>
		/// 그리드가 비어 있는 경우 텍스트를 표시
		/// </summary>
		/// <param name="text">표시 할 텍스트</param>
		public void SetNoList(string text)
		{
			GetImpl().NoListText = text;
		}

		/// <summary>
		/// 지정된 인덱스에 속성 항목을 삽입
		/// </summary>
		/// <param name="index">목록 색인</param>
		/// <param name="item">속성 항목</param>
		public void InsertItem(int index, AttrItem item)
		{
			IsEventLock = true;
			GetImpl().InsertItem(index, item);
			IsEventLock = false;
		}

		/// <summary>
		/// 속성 항목을 맨 뒤에 추가
		/// </summary>
		/// <param name="item">속성 항목</param>
		public void AddItem(AttrItem item)
		{
			IsEventLock = true;
			GetImpl().AddItem(item);
			IsEventLock = false;
		}

		/// <summary>
		/// 속성 항목 모두 삭제
		/// </summary>
		public void Clear()
		{
			IsEventLock = true;
			GetImpl().Clear();
			IsEventLock = false;
		}
	}
}
