// Stand-in for the engine's clipboard history (TalretecOfficeModule): it keeps what passes through the system clipboard.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalretecOfficeModule
{
    /// <summary>
    /// The clipboard history behind the clipboard task pane. Each look at the history first takes
    /// in what the system clipboard holds, when it differs from the newest entry; opening an entry
    /// puts it back on the system clipboard, from where the paste actions take it.
    /// </summary>
    public sealed class ClipboardManagerProxy
    {
        private static readonly ClipboardManagerProxy Instance = new ClipboardManagerProxy();

        private readonly List<DataObject> items = new List<DataObject>();

        private ClipboardManagerProxy()
        {
        }

        public static ClipboardManagerProxy GetInstance()
        {
            return Instance;
        }

        public int GetItemCount()
        {
            TakeSystemClipboard();
            return items.Count;
        }

        /// <summary>
        /// Puts entry <paramref name="index"/> on the system clipboard; false when there is none.
        /// </summary>
        public bool OpenItem(int index)
        {
            TakeSystemClipboard();
            if (index < 0 || index >= items.Count)
            {
                return false;
            }
            Clipboard.SetDataObject(items[index], true);
            return true;
        }

        public void DeleteItem(int index)
        {
            if (index >= 0 && index < items.Count)
            {
                items.RemoveAt(index);
            }
        }

        public void DeleteAllItems()
        {
            items.Clear();
        }

        /// <summary>
        /// Copies the system clipboard's contents into a new first entry, unless they are the same
        /// as the current first entry.
        /// </summary>
        private void TakeSystemClipboard()
        {
            IDataObject current = Clipboard.GetDataObject();
            if (current == null)
            {
                return;
            }
            string[] formats = current.GetFormats(false);
            if (formats == null || formats.Length == 0)
            {
                return;
            }
            DataObject copy = new DataObject();
            foreach (string format in formats)
            {
                object data = current.GetData(format, false);
                if (data != null)
                {
                    copy.SetData(format, false, data);
                }
            }
            if (items.Count > 0 && SameContent(items[0], copy))
            {
                return;
            }
            items.Insert(0, copy);
        }

        private static bool SameContent(DataObject a, DataObject b)
        {
            string[] fa = a.GetFormats(false);
            string[] fb = b.GetFormats(false);
            if (fa.Length != fb.Length)
            {
                return false;
            }
            for (int i = 0; i < fa.Length; i++)
            {
                if (fa[i] != fb[i] || !Equals(a.GetData(fa[i], false), b.GetData(fb[i], false)))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
