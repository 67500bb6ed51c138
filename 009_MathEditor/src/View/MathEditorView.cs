using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Talretec.Controls.Native;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.View
{
    /// <summary>
    /// Interaction logic for MathEditorView.xaml
    /// </summary>
    public partial class MathEditorView : UserControl, IDisposable
    {
        /// <summary>
        /// Creating the host creates the native view, so this control must only be built after
        /// AppProxy.CreateFrame succeeds.
        /// </summary>
        MathEditorViewHost viewHost;

        public MathEditorView()
        {
            InitializeComponent();
            this.Loaded += MathEditorView_Loaded;

            viewHost = new MathEditorViewHost();
            if (viewHost != null)
            {
                PART_HostingView.Content = viewHost;
            }
        }

        /// <summary>
        /// Focus is set on Loaded because the host cannot take focus before it is in the visual
        /// tree.
        /// </summary>
        void MathEditorView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded 시점에 focus 설정
            if (viewHost != null)
            {
                // 처음 수식 기능에서 글꼴 이름 쓰기시 포커스 아웃 문제
                viewHost.Focus();
            }
        }

        #region Dispose
        private bool disposedValue = false;        // 중복 호출을 검사하기 위해서 사용됩니다.

        /// <summary>
        /// Guarded so that a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    viewHost.Dispose();
                }
                disposedValue = true;
            }
        }

        // 이 코드는 삭제 가능한 패턴을 올바르게 구현할 수 있도록 추가되었습니다.
        public void Dispose()
        {
            // 위의 Dispose(bool disposing)에 정리 코드를 입력합니다.
            Dispose(true);
        }
        #endregion
    }
}
