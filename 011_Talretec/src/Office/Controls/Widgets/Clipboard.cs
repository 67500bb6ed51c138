using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// The clipboard workspace's list of the items the office clipboard keeps (newest first). The
    /// program registers it with the engine as the clipboard's site, which refreshes it; the paste
    /// and delete actors act on SelectedIndex.
    /// </summary>
    public class Clipboard : Widget, IClipboardSiteCli
    {
        private ListBox impl;

        public Clipboard(Talretec.Controls.Engine engine)
            : base(engine)
        {
            Init();
        }

        /// <summary>
        /// The selected item's position in the office clipboard, or -1.
        /// </summary>
        public int SelectedIndex
        {
            get { return GetImpl().SelectedIndex; }
            set { GetImpl().SelectedIndex = value; }
        }

        /// <summary>
        /// Lists the office clipboard's items again, keeping the selection where it can.
        /// </summary>
        private void Refresh()
        {
            ListBox list = GetImpl();
            int selected = list.SelectedIndex;
            list.Items.Clear();
            int count = ClipboardManagerProxy.GetInstance().GetItemCount();
            for (int i = 0; i < count; ++i)
            {
                list.Items.Add(string.Format("{0}", i + 1));
            }
            list.SelectedIndex = selected < count ? selected : count - 1;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private ListBox GetImpl()
        {
            if (impl == null)
            {
                impl = new ListBox();
                Refresh();
            }

            return impl;
        }
    }
}
