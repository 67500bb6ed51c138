using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// Creates the context menus the office programs register by id, each bound to the engine
    /// it was made for.
    /// </summary>
    public class ContextMenuFactory : IContextMenuFactory
    {
        private readonly Talretec.Controls.Engine engine;

        public ContextMenuFactory(Talretec.Controls.Engine engine)
        {
            this.engine = engine;
        }

        public ContextMenu Create(string id)
        {
            return new ContextMenu(engine);
        }
    }
}
