/*
 * Links add-in code to a frame workspace item. The constructor keeps the add-in, the owner frame
 * id, the engine and the item, and subscribes to the item's Initialized and Updated events.
 * Initialized invokes OnInitialized once and then unsubscribes, while every Updated event invokes
 * OnUpdated. Dispose removes both handlers and clears the item, after which Find returns null.
 */
namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 워크스페이스 항목의 추상 베이스 클래스입니다.
    /// </summary>
    public abstract class TalretecWorkspaceItemBase : IDisposable
    {
        private bool isInitialized;
        private bool disposed;

        /// <summary>
        /// 워크스페이스 항목의 식별자를 나타냅니다.
        /// </summary>
        public abstract string Id { get; }

        /// <summary>
        /// Docking어플리케이션의 경우 Docking Balloon을 말한다.
        /// </summary>
        public string OwnerFrameId { get; private set; }

        /// <summary>
        /// ownerFrameId is not checked and may be null, while the other three arguments throw when
        /// null.
        /// </summary>
        public TalretecWorkspaceItemBase(TalretecAddinBase addinMain, string ownerFrameId, ITalretecWorkspaceItem owner, ITalretecFrameEngine engine)
        {
            if (addinMain == null || owner == null || engine == null)
                throw new ArgumentNullException("TalretecWorkspaceItemBase 생성 실패");

            AddinMain = addinMain;
            OwnerFrameId = ownerFrameId;
            OwnerWorkspaceItem = owner;
            FrameEngine = engine;
            OwnerWorkspaceItem.Initialized += new EventHandler(OwnerWorkspaceItem_Initialized);
            OwnerWorkspaceItem.Updated += new EventHandler(OwnerWorkspaceItem_Updated);
        }

        protected TalretecAddinBase AddinMain { get; private set; }
        protected ITalretecFrameEngine FrameEngine { get; private set; }

        private ITalretecWorkspaceItem OwnerWorkspaceItem { get; set; }

        /// <summary>
        /// [파라메터 disposing => true] 관리되는 모든 자원을 해지합니다.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls no-ops.
            if (disposed)
                return;

            if (disposing)
            {
                if (OwnerWorkspaceItem != null)
                {
                    OwnerWorkspaceItem.Initialized -= OwnerWorkspaceItem_Initialized;
                    OwnerWorkspaceItem.Updated -= OwnerWorkspaceItem_Updated;
                    // Clearing the reference makes Find return null from here on.
                    OwnerWorkspaceItem = null;
                }
            }
            disposed = true;
        }

        private void OwnerWorkspaceItem_Initialized(object sender, System.EventArgs e)
        {
            // On the first call only, a throwing OnInitialized is swallowed, the flag is still set
            // and the handler unsubscribes, so initialization is never retried.
            if (!isInitialized)
            {
                try
                {
                    OnInitialized();
                }
                catch { }

                isInitialized = true;
                OwnerWorkspaceItem.Initialized -= OwnerWorkspaceItem_Initialized;
            }
        }

        private void OwnerWorkspaceItem_Updated(object sender, EventArgs e)
        {
            // Unlike initialization, this handler stays subscribed and runs OnUpdated on every
            // Updated event. Exceptions are discarded rather than reaching the code that raised
            // the event.
            try
            {
                OnUpdated();
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnInitialized()
        {
        }


        protected virtual void OnUpdated() { }

        /// <summary>
        /// 워크스페이스 항목으로부터 식별자를 통해 컨트롤/위젯을 찾습니다.
        /// </summary>
        /// <param name="id">식별자를 지정합니다.</param>
        /// <returns>컨트롤/위젯을 반환합니다.</returns>
        protected ITalretecView Find(string id)
        {
            // Descendants are searched as well, since the second argument is true.
            if (OwnerWorkspaceItem!=null)
                return OwnerWorkspaceItem.Find(id, true);
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
