/*
 * Wraps a frame-supplied dialog for add-in code. The constructor stores the add-in, the engine and
 * the owner dialog, and subscribes to the dialog's Initialized event. The first Initialized event
 * runs the OnInitialized hook once and then unsubscribes. Show, ShowDialog, Close, Hide and Find
 * forward to the owner dialog. Once Dispose has cleared the owner dialog, these calls do nothing
 * or return null.
 */
namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 프레임워크 대화상자의 추상 베이스 클래스입니다.
    /// </summary>
    public abstract class TalretecDialogBase : IDisposable
    {
        /// <summary>
        /// Set after the first Initialized event, so OnInitialized runs at most once even if the
        /// event fires again.
        /// </summary>
        private bool isInitialized;
        private bool disposed;

        /// <summary>
        /// 대화상자의 식별자를 나타냅니다.
        /// </summary>
        public abstract string Id { get; }

        public TalretecDialogBase(TalretecAddinBase addinMain, ITalretecDialog owner, ITalretecFrameEngine engine)
        {
            // All three references are required, and the check throws before any event is
            // subscribed.
            if (addinMain == null || owner == null || engine == null)
                throw new ArgumentNullException("TalretecDialogBase 생성 실패");

            AddinMain = addinMain;
            OwnerDialog = owner;
            FrameEngine = engine;
            OwnerDialog.Initialized += new EventHandler(Dialog_Initialized);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// [파라메터 disposing => true] 관리되는 모든 자원을 해지합니다.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeat Dispose calls return here, so the handler is removed only once.
            if (disposed)
                return;

            if (disposing)
            {
                if (OwnerDialog != null)
                {
                    // Removing the handler drops the dialog's reference to this object. Clearing
                    // OwnerDialog turns the forwarding methods into no-ops.
                    OwnerDialog.Initialized -= Dialog_Initialized;
                    OwnerDialog = null;
                }
            }
            disposed = true;
        }

        private void Dialog_Initialized(object sender, EventArgs e)
        {
            if (!isInitialized)
            {
                // Exceptions from the subclass hook are discarded, and the dialog still counts as
                // initialized, so the hook is not retried.
                try
                {
                    OnInitialized();
                }
                catch { }

                isInitialized = true;
                OwnerDialog.Initialized -= Dialog_Initialized;
            }
        }

        protected TalretecAddinBase AddinMain { get; private set; }
        protected ITalretecFrameEngine FrameEngine { get; private set; }
        private ITalretecDialog OwnerDialog { get; set; }

        protected virtual void OnInitialized()
        {
        }

        /// <summary>
        /// 대화상자로부터 식별자를 통해 컨트롤/위젯을 찾습니다.
        /// </summary>
        /// <param name="id">식별자를 지정합니다.</param>
        /// <returns>컨트롤/위젯을 반환합니다.</returns>
        protected ITalretecView Find(string id)
        {
            if (OwnerDialog!=null)
                return OwnerDialog.Find(id, true);
            return null;
        }

        /// <summary>
        /// 대화상자를 표시합니다.
        /// </summary>
        public void Show()
        {
            if (OwnerDialog != null)
                OwnerDialog.Show();
        }

        /// <summary>
        /// 대화상자를 모달로 표시합니다.
        /// </summary>
        /// <returns>대화상자의 결과를 반환합니다.</returns>
        public bool? ShowDialog()
        {
            if (OwnerDialog != null)
                return OwnerDialog.ShowDialog();
            // A null result here means the dialog was disposed, which is distinct from a false
            // dialog result.
            return null;
        }

        /// <summary>
        /// 대화상자를 닫습니다.
        /// </summary>
        public void Close()
        {
            if (OwnerDialog != null)
                OwnerDialog.Close();
        }

        /// <summary>
        /// 대화상자를 감춥니다.
        /// </summary>
        public void Hide()
        {
            if (OwnerDialog != null)
                OwnerDialog.Hide();
        }
    }
}
