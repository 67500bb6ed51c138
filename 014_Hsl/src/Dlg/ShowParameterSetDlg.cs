/*
 * Base class for slide show parameter dialogs, whose Init sets the active show view's window
 * handle as the owner of the dialog's native window through WindowInteropHelper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Interop;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// HSlide에서 시각화(슬라이드쇼) ParameterSetDlg의 기반 클래스
    /// </summary>
    internal class ShowParameterSetDlg : ParameterSetDlg
    {
        public ShowParameterSetDlg(Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath)
        {
        }

        public void Init()
        {
            HslFrame frame = HslApp.Instance.Current;
            DialogImpl dlgImpl = this.GetNativeImpl() as DialogImpl;
            IntPtr hWndShowFrameLayout = frame.FrameProxy.GetActiveShowView();

            // A zero handle means no show view is active, and the dialog's owner is left
            // unchanged.
            if (hWndShowFrameLayout != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(dlgImpl);
                helper.Owner = hWndShowFrameLayout;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
        }
    }
}
