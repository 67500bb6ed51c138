/*
 * Connects the paste smart tag's control interface to a view taken from the current frame's layout
 * manager. SetData stores the paste option and two flags, and forwards them at once if a view is
 * held. Each Show and Update looks the view up again by style. Show pushes the stored data before
 * showing, and Hide acts on the last view found. Destroy calls Dispose, which only drops the view
 * reference.
 */
using HslAppModule;
using Hsl.Layout;
using System;
using System.Windows;
using Hsl.View;

namespace Hsl
{
	public class HslSmartTag : IDisposable, IHslSmartTagCtrlCli
	{
		private int PasteOption { get; set; }
		private bool IsContainText { get; set; }
		private bool IsSupportImage { get; set; }
		/// <summary>
		/// Replaced by every Show and Update and null until the first of them; a style whose view
		/// is not a smart tag view sets it to null, and Hide then does nothing.
		/// </summary>
		private IHslSmartTagView m_View;

		#region IDisposable 멤버
		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				m_View = null;
			}

			disposed = true;
		}
		#endregion

		#region IHslSmartTagCtrlCli 멤버
		/// <summary>
		/// No setup is needed; the view is found when Show is called.
		/// </summary>
		public void Create()
		{
		}

		public void Destroy()
		{
			Dispose();
		}

		public void SetData(int pasteOption, bool isContainText, bool isSupportImage)
		{
			PasteOption = pasteOption;
			IsContainText = isContainText;
			IsSupportImage = isSupportImage;

			if (m_View != null)
			{
				m_View.SetSmartTagData(PasteOption, IsContainText, IsSupportImage);
			}
		}

		public void Show(int viewStyle, int left, int top, int width, int height, bool isRTLView)
		{
			var layoutMgr = HslApp.Instance.Current.LayoutManager;
			if (layoutMgr == null)
			{
				return;
			}

			m_View = layoutMgr.GetView(viewStyle) as IHslSmartTagView;
			if (m_View != null)
			{
				m_View.SetSmartTagData(PasteOption, IsContainText, IsSupportImage);
				var rect = new Rect(left, top, width, height);
				m_View.Show(rect);
			}
		}

		public void Show(int viewStyle, int pageIndex, bool isRTLView)
		{
			var layoutMgr = HslApp.Instance.Current.LayoutManager;
			if (layoutMgr == null)
			{
				return;
			}

			m_View = layoutMgr.GetView(viewStyle) as IHslSmartTagView;
			if (m_View != null)
			{
				m_View.SetSmartTagData(PasteOption, IsContainText, IsSupportImage);
				m_View.Show(pageIndex);
			}
		}

		/// <summary>
		/// Update does not resend the paste data; the view keeps what SetData or the last Show gave
		/// it.
		/// </summary>
		public void Update(int viewStyle, int left, int top, int width, int height)
		{
			var layoutMgr = HslApp.Instance.Current.LayoutManager;
			if (layoutMgr == null)
			{
				return;
			}

			m_View = layoutMgr.GetView(viewStyle) as IHslSmartTagView;
			if (m_View != null)
			{
				var rect = new Rect(left, top, width, height);
				m_View.Update(rect);
			}
		}

		public void Update(int viewStyle, int pageIndex)
		{
			var layoutMgr = HslApp.Instance.Current.LayoutManager;
			if (layoutMgr == null)
			{
				return;
			}

			m_View = layoutMgr.GetView(viewStyle) as IHslSmartTagView;
			if (m_View != null)
			{
				m_View.Update(pageIndex);
			}
		}

		public void Hide()
		{
			if (m_View != null)
			{
				m_View.Hide();
			}
		}
		#endregion
	}
}
