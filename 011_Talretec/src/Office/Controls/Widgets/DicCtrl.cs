using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Native;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// Dictionary search result of the dictionary workspace: read-only rich text the user can
    /// select and copy, a dictionary list for its combo, and a context menu request
    /// (ExecuteContextMenu) the program answers with the result's menu.
    /// </summary>
    public class DicCtrl : Widget
    {
        private RichTextBox impl;

        public DicManager DicManager { get; private set; }

        /// <summary>
        /// Raised when the user asks for the result's context menu.
        /// </summary>
        public event EventHandler ExecuteContextMenu;

        public DicCtrl(Talretec.Controls.Engine engine)
            : base(engine)
        {
            DicManager = new DicManager();
            Init();
        }

        /// <summary>
        /// The text selected in the result.
        /// </summary>
        public TextSelection Selection
        {
            get { return GetImpl().Selection; }
        }

        /// <summary>
        /// Fills a combo with the installed dictionaries and selects the first.
        /// </summary>
        public void InitDicListCombo(Combo combo)
        {
            if (combo == null)
            {
                return;
            }

            combo.Clear();
            var dictionaries = DicManager.GetDicList();
            if (dictionaries == null)
            {
                return;
            }

            foreach (string name in dictionaries)
            {
                combo.Add(new Talretec.Controls.Data(name));
            }
            combo.SelectedIndex = 0;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private RichTextBox GetImpl()
        {
            if (impl == null)
            {
                impl = new RichTextBox { IsReadOnly = true, IsDocumentEnabled = true };
                impl.ContextMenuOpening += (sender, e) =>
                {
                    e.Handled = true;
                    ExecuteContextMenu?.Invoke(this, EventArgs.Empty);
                };
            }

            return impl;
        }
    }
}
